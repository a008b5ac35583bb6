using UnityEngine;

/// <summary>
/// SetTrajectoryPoints does nothing as shown.
/// </summary>
public class JumpTrajectory : MonoBehaviour
{
    public void SetTrajectoryPoints()
    {
    }
}
