/*
 * On Start, hides the assigned trajectory object, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class JumpSelectionCheck : MonoBehaviour
{
    [ReadOnly] [SerializeField] private JumpTrajectory Trajectory;

    private void Start()
    {
        Trajectory.gameObject.SetActive(false);
    }
}
