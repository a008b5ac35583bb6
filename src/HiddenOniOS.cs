using UnityEngine;

public class HiddenOniOS : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
    }
}
