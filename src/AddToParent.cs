using UnityEngine;

/// <summary>
/// Runs in edit mode too.
/// </summary>
[ExecuteInEditMode]
public class AddToParent : MonoBehaviour
{
}
