/*
 * Sizes the orthographic main camera for the screen and keeps it following the player's skin each
 * update. It also tints a shared background material from two gradients by current height. Awake
 * sets the size, schedules the colour refresh every 0.05 s, and extends the top height by 750 per
 * wipe. It then picks the gradient pair for the saved planet skin and subscribes the follow step
 * to UpdateManager. OnDestroy undoes the subscription.
 */
using System;
using UnityEngine;
using KWGameSettings;

[Serializable]
public class BackGradients
{
    public Gradient ColorGradientUp;
    public Gradient ColorGradientDown;
}

public class CameraManager : MonoSingleton<CameraManager>
{
    [NonSerialized] public float _cameraZoomDefault = 8f;

    [SerializeField] private BackGradients[] BackColorGradients;
    [SerializeField] private Material ColorGradientMaterial;
    /// <summary>
    /// Holds the computed default orthographic size, shared statically so other code can read it.
    /// </summary>
    [NonSerialized] public static float StandartCamera;

    private Gradient _currentGradientUp;
    private Gradient _currentGradientDown;
    private float MinHeight = 20f;
    private float MaxHeight = 2500f;
    private Vector3 _pos;

    /// <summary>
    /// Adds 750 height units per wipe: with wipe 2, MaxHeight grows from 2500 to 4000.
    /// </summary>
    public static int GetHeightConstant => 750 * SaveManager.GetCurrentWipe();

    public bool Enable = true;

    private void Awake()
    {
        SetCameraSize();
        InvokeRepeating(nameof(SetColor), 0f, 0.05f);
        MaxHeight += GetHeightConstant;
        // Invoke callbacks run later in the update loop, not during Awake. The gradients picked
        // here are therefore in place before SetColor first evaluates them.
        SetNewGradient();


        UpdateManager.UpdateThis += UpdateThis;
    }

    protected override void OnDestroy()
    {
        // Writes the first gradient pair's starting colours back to the shared material, so it is
        // not left on the last height's colours.
        ColorGradientMaterial.SetColor("_Color", BackColorGradients[0].ColorGradientUp.Evaluate(0));
        ColorGradientMaterial.SetColor("_Color2", BackColorGradients[0].ColorGradientDown.Evaluate(0));
        UpdateManager.UpdateThis -= UpdateThis;
        base.OnDestroy();
    }

    public void SetNewGradient()
    {
        // The saved planet skin index selects the gradient pair. It must be within
        // BackColorGradients' length.
        _currentGradientUp = BackColorGradients[PlayerPrefs.GetInt("NumSkinPlanet", 0)].ColorGradientUp;
        _currentGradientDown = BackColorGradients[PlayerPrefs.GetInt("NumSkinPlanet", 0)].ColorGradientDown;
    }

    private void SetCameraSize()
    {
        var screenSafeArea = Screen.safeArea;

        // On screens with a safe-area offset, the size scales inversely with aspect from 8. Aspect
        // 0.5625 gives 8, and aspect 0.45 gives 10.
        if (screenSafeArea.x > 0 || screenSafeArea.y > 0)
        {
            var coof = 0.5625f / Constant.GetMainCamera.aspect;
            Constant.GetMainCamera.orthographicSize = _cameraZoomDefault * coof;
            StandartCamera = _cameraZoomDefault * coof;
        }
        else
        {
            // Otherwise t maps aspect onto a clamped 0..1 range. Aspect 0.5620624 or wider gives t
            // = 0 and zoom 8.5, while aspect 0.3943 or narrower gives t = 1 and zoom 11.8.
            var t = (Constant.GetMainCamera.aspect - 0.5620624f) / -0.16776708f;
            t = t < 0 ? 0 : t;
            t = t > 1 ? 1 : t;
            var zoom = 8.5f + 3.3f * t;
            StandartCamera = zoom;
            Constant.GetMainCamera.orthographicSize = StandartCamera;
        }
    }

    private void SetColor()
    {
        // Normalises the height between MinHeight and MaxHeight. With no wipe, height 1260 gives
        // (1260 - 20) / 2480 = 0.5.
        var heightProcent = (MonoSingleton<MainObject>.Single.CurrentHeight - MinHeight) / (MaxHeight - MinHeight);
        ColorGradientMaterial.SetColor("_Color", _currentGradientUp.Evaluate(heightProcent));
        ColorGradientMaterial.SetColor("_Color2", _currentGradientDown.Evaluate(heightProcent));
    }

    private void UpdateThis()
    {
        if (Enable)
        {
            _pos = MonoSingleton<MainObject>.Single.Skin.transform.position;
            _pos.z = -170f;
            // Subtracting -6.3 places the camera 6.3 units above the skin.
            _pos.y -= -6.3f;
            Constant.GetMainCamera.transform.position = _pos;
        }
    }
}
