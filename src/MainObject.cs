using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The launch and the flight. The first touch in the menu launches, unless a window is in front; a
/// finger on the screen raises the throttle and lifting it lowers the throttle. The rocket climbs
/// while there is fuel; the engine heats with the throttle and explodes at the top of its bar. Out
/// of fuel the rocket slows under gravity, the parachute opens at the top of the climb and the
/// results window shows.
/// </summary>
public class MainObject : MonoSingleton<MainObject>
{
    /// <summary>
    /// Throttle change per second with a finger on the screen, and without one.
    /// </summary>
    private const float Acceleration = 1f;
    private const float Decceleration = 0.8f;
    /// <summary>
    /// The heat rates of GetTemp are per frame at 60 frames a second.
    /// </summary>
    private const float HeatFrames = 60f;
    /// <summary>
    /// Fuel burnt per second at idle; full throttle burns twice as much.
    /// </summary>
    private const float FuelBurn = 1f;
    /// <summary>
    /// Share of the speed that the engine gives at idle.
    /// </summary>
    private const float IdleThrust = 0.25f;
    private const float ParachuteSpeed = 2f;
    /// <summary>
    /// Seconds that the explosion shows before the results window.
    /// </summary>
    private const float BoomShowTime = 1.5f;

    [NonSerialized] public float CurrentHeight;
    [NonSerialized] public float CurrentFuel;
    [NonSerialized] public float TotalFuel;
    [NonSerialized] public bool Boom;
    [NonSerialized] public bool GameOver;
    [NonSerialized] public bool isStart;
    [NonSerialized] public bool inMenu = true;
    [NonSerialized] public SkinBox Skin;

    public event Action LaunchBeganAction;

    /// <summary>
    /// The throttle: one bar with AccelBarControlle's.
    /// </summary>
    public Slider Accelerator => MonoSingleton<AccelBarControlle>.Single.Bar;

    private float _speed;
    private float _heatPlus;
    private float _heatMinus;
    private bool _touch;
    private bool _recordPassed;
    private bool _atTop;

    private void Awake()
    {
        SaveManager.SetStartSetting();
        inMenu = true;
        isStart = false;
        ControlManager.IsTouch += OnTouch;
        UpdateManager.UpdateThis += UpdateThis;
    }

    private void Start()
    {
        MonoSingleton<ControlManager>.Single.Enable = true;
    }

    protected override void OnDestroy()
    {
        ControlManager.IsTouch -= OnTouch;
        UpdateManager.UpdateThis -= UpdateThis;
        base.OnDestroy();
    }

    /// <summary>
    /// Reads the upgrades: speed and fuel without the levels that a reset took away, and the heat
    /// rates. The tank is full before launch.
    /// </summary>
    public void RefreshUpgrade()
    {
        var upgrades = MonoSingleton<UpgradeManager>.Single;
        upgrades.GetSpeed(out _speed);
        upgrades.GetFuel(out TotalFuel);
        upgrades.GetTemp(out _heatPlus, out _heatMinus);
        if (!isStart)
        {
            CurrentFuel = TotalFuel;
        }
    }

    private void OnTouch(Vector2 position)
    {
        _touch = true;
        if (inMenu && !WindowInFront())
        {
            Launch();
        }
    }

    /// <summary>
    /// An open window's panel takes the touch: settings, the offline income and the rocket and
    /// planet lists, which hold the reset window.
    /// </summary>
    private static bool WindowInFront() =>
        MonoSingleton<SettingWindowController>.Single.gameObject.activeSelf ||
        MonoSingleton<OfflineWindow>.Single.IsOpen ||
        FindObjectsOfType<SkinWindowOpen>().Any(window => window.IsOpen);

    private void Launch()
    {
        inMenu = false;
        isStart = true;
        MonoSingleton<UICounts>.Single.ChangeUI();
        LaunchBeganAction?.Invoke();
        Skin.FireRocket.SetActive(true);
    }

    private void UpdateThis()
    {
        bool touch = _touch || Input.touchCount > 0;
        _touch = false;
        if (!isStart || GameOver || Boom)
        {
            return;
        }

        float dt = Time.deltaTime;
        Slider throttle = Accelerator;
        Slider heat = RocketBarController.InitSingle.BarTemp;
        Rigidbody2D body = Skin.RigidbodyRocket;
        bool engineOn = CurrentFuel > 0;

        if (touch && engineOn)
            throttle.value += Acceleration * OutsideParameters.AccelerationMultiplier * dt;
        else
            throttle.value -= Decceleration * OutsideParameters.DeccelerationMultiplier * dt;

        heat.value += (_heatPlus * throttle.value - _heatMinus * (1f - throttle.value)) * HeatFrames * dt;

        if (engineOn)
        {
            body.velocity = new Vector2(0f, _speed * (IdleThrust + (1f - IdleThrust) * throttle.value));
            CurrentFuel -= FuelBurn * (1f + throttle.value) * dt;
            if (CurrentFuel <= 0)
            {
                // Out of fuel: the flame goes out and gravity slows the rocket.
                CurrentFuel = 0;
                Skin.FireRocket.SetActive(false);
                body.gravityScale = 1f;
            }
        }
        else if (body.velocity.y <= 0 && !_atTop)
        {
            _atTop = true;
            Invoke(nameof(OpenParachute), OutsideParameters.TimeToOpenParachute);
        }

        CurrentHeight = Skin.HeightTracker.position.y;
        if (!_recordPassed && CurrentHeight > SaveManager.GetCurrentRecord())
        {
            _recordPassed = true;
            MonoSingleton<RecordController>.Single.CheckNewLine();
        }

        if (heat.value >= heat.maxValue)
        {
            Explode();
        }
    }

    private void Explode()
    {
        Boom = true;
        Skin.BoomFireParticle.Play();
        Skin.FireRocket.SetActive(false);
        Skin.RigidbodyRocket.velocity = Vector2.zero;
        Skin.RigidbodyRocket.gravityScale = 0f;
        MonoSingleton<SoundController>.Single.PlaySound(Sounds.BoomRocket);
        HapticController.UseHaptic(HapticList.ImpactHeavy);
        Invoke(nameof(EndFlight), BoomShowTime);
    }

    private void OpenParachute()
    {
        Skin.Parachute.SetActive(true);
        Skin.RigidbodyRocket.gravityScale = 0f;
        Skin.RigidbodyRocket.velocity = new Vector2(0f, -ParachuteSpeed);
        EndFlight();
    }

    private void EndFlight()
    {
        GameOver = true;
        MonoSingleton<ControlManager>.Single.Enable = false;
        MonoSingleton<FinalWindow>.Single.ShowWindow();
    }
}
