/*
 * A component whose trajectory-points method has an empty body.
 */
using UnityEngine;

public class JumpTrajectory : MonoBehaviour
{
    public void SetTrajectoryPoints()
    {
    }
}
