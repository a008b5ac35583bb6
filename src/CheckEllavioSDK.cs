/*
 * Keeps one persistent object named "bootstrap" alive across scene loads. CheckOnScreen spawns it
 * from a Resources prefab, and the static flag stops that spawn from repeating.
 */
using UnityEngine;

public class CheckEllavioSDK : MonoBehaviour
{
    public static bool _onScene;

    private void Awake()
    {
        gameObject.name = "bootstrap";
        DontDestroyOnLoad(gameObject);
    }

    public static void CheckOnScreen()
    {
        // Only CheckOnScreen sets the flag, so an instance placed in a scene by other means does
        // not set it.
        if (!_onScene)
        {
            var load = Resources.Load<GameObject>("Prefabs/Source/bootstrap");
            Instantiate(load, Vector3.zero, Quaternion.identity);
            _onScene = true;
        }
    }
}
