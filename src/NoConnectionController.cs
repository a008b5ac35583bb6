using UnityEngine;

/// <summary>
/// The no-connection notice; it closes itself after a few seconds.
/// </summary>
public class NoConnectionController : MonoSingleton<NoConnectionController>
{
    private const float ShowTime = 2f;

    [SerializeField] private GameObject Window;

    public void OpenWindow()
    {
        Window.SetActive(true);
        CancelInvoke();
        Invoke(nameof(CloseWindow), ShowTime);
    }

    private void CloseWindow()
    {
        Window.SetActive(false);
    }
}
