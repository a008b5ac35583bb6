using System;
using UnityEngine;

/// <summary>
/// One Update and LateUpdate for the whole scene: scripts subscribe to UpdateThis and
/// LateUpdateThis instead of having their own.
/// </summary>
public class UpdateManager : MonoBehaviour
{
    public static event Action UpdateThis;
    public static event Action LateUpdateThis;

    private void Update()
    {
        UpdateThis?.Invoke();
    }

    private void LateUpdate()
    {
        LateUpdateThis?.Invoke();
    }
}
