using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SteamController : MonoBehaviour
{
    [SerializeField] private ParticleSystem SteamParticle;
    [SerializeField] private Gradient SteamColor;

    private ParticleSystem.MainModule _main;
    private ParticleSystem.EmissionModule _emission;

    private Slider _temperatureSlider;

    private float _speed;
    private float _countParticle;

    private float _startSizeUp, _startSizeDown;
    private float _startLifeTimeUp, _startLifeTimeDown;
    private float _startSpeedSimulated;

    private ParticleSystem.MinMaxCurve _lifeTime, _size;

    private float _minimumTemp;

    private bool _soundOn;
    private bool _on;
    
    private void Start()
    {
        MonoSingleton<MainObject>.Single.LaunchBeganAction += LaunchBegun;

        _minimumTemp = OutsideParameters.SteamEffects;

        _lifeTime = new ParticleSystem.MinMaxCurve(0, 0);
        _size = new ParticleSystem.MinMaxCurve(0, 0);

        _main = SteamParticle.main;
        _emission = SteamParticle.emission;

        _countParticle = _emission.rateOverTime.constant;

        _startSizeUp = _main.startSize.constantMin;
        _startSizeDown = _main.startSize.constantMax;

        _startLifeTimeUp = _main.startLifetime.constantMin;
        _startLifeTimeDown = _main.startLifetime.constantMax;

        _startSpeedSimulated = _main.simulationSpeed;

        int calculat = SaveManager.GetSpeedUpdate();
        calculat -= SaveManager.GetOldSpeedUpdate() - (4 * SaveManager.GetCurrentWipe());
        float process = (calculat + 1f) / 50f;
        if (process > 1f) { process = 1f; }

        _speed = 1.1f * process;

        MonoSingleton<SoundController>.Single.SteamSoundSource.volume = 0f;

        process = (calculat + 1f) / 20f;
        if (process > 1f) { process = 1f; }
        _minimumTemp += 0.1f * process;
    }

    private void OnDestroy()
    {
        UpdateManager.UpdateThis -= UpdateThis;
    }

    private void LaunchBegun()
    {
        _soundOn = PlayerPrefs.GetInt("SoundOn") == 1;
        ChangeSteam(0);

        SteamParticle.gameObject.SetActive(true);

        MonoSingleton<MainObject>.Single.LaunchBeganAction -= LaunchBegun;

        _temperatureSlider = RocketBarController.InitSingle.BarTemp;
        UpdateManager.UpdateThis += UpdateThis;
    }

    private void UpdateThis()
    {
        if (_temperatureSlider.value >= _minimumTemp && !MonoSingleton<MainObject>.Single.Boom)
        {
            ChangeSteam(_temperatureSlider.value);

            if(!_on && _soundOn)
            {
                _on = true;
                MonoSingleton<SoundController>.Single.SteamSoundSource.Play();
            }
        }
        else if(_soundOn && _on && MonoSingleton<SoundController>.Single.SteamSoundSource.volume <= 0.05f)
        {
            _on = false;
            MonoSingleton<SoundController>.Single.SteamSoundSource.Stop();
        }

        if (_on && _soundOn)
        {
            float process = (_temperatureSlider.value - _minimumTemp) / (1.65f - _minimumTemp);
            MonoSingleton<SoundController>.Single.SteamSoundSource.volume = Mathf.Lerp(MonoSingleton<SoundController>.Single.SteamSoundSource.volume, 
                                                                                        process, Time.deltaTime * 3);
        }

        if (MonoSingleton<MainObject>.Single.Boom && SteamParticle.gameObject.activeSelf)
        {
            if (_soundOn)
            {
                MonoSingleton<SoundController>.Single.SteamSoundSource.Stop();
            }

            SteamParticle.gameObject.SetActive(false);
        }
    }

    private void ChangeSteam(float value)
    {
        float process = (value - _minimumTemp) / (0.8f - _minimumTemp);

        process = process > 1 ? 1 : process;
        float convert = 1f - process;
        
        _main.simulationSpeed = _startSpeedSimulated + (_speed * process);

        _emission.rateOverTime = _countParticle - ((_countParticle / 2f) * convert);

        _size.constantMin = _startSizeUp - (_startSizeUp * convert);
        _size.constantMax = _startSizeDown - (_startSizeDown * convert);

        _main.startSize = _size;

        _lifeTime.constantMin = _startLifeTimeUp - (_startLifeTimeUp * convert);
        _lifeTime.constantMax = _startLifeTimeDown - (_startLifeTimeDown * convert);

        _main.startLifetime = _lifeTime;
    }
}
