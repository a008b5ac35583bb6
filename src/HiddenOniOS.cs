using UnityEngine;

/// <summary>
/// Start has an empty body.
/// </summary>
public class HiddenOniOS : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
    }
}
