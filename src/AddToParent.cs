/*
 * An empty component, flagged so its callbacks also run in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AddToParent : MonoBehaviour
{
}
