using UnityEngine;

public class FallFon : MonoBehaviour
{
    [SerializeField] private ParticleSystem Particle;

    private ParticleSystem.MainModule _main;
    private ParticleSystem.TrailModule _trail;

    private Color _color;
    private float _minus;
    private float _speed;

    private void Start()
    {
        _color = Color.white;

        _main = Particle.main;
        _trail = Particle.trails;

        int calculat = SaveManager.GetSpeedUpdate();
        calculat -= SaveManager.GetOldSpeedUpdate() - (4 * SaveManager.GetCurrentWipe());
        float process = (calculat + 1f) / 50f;
        if (process > 1f) { process = 1f; }

        _speed = 1.3f + (2.2f * process);
        _minus = 0.25f - (0.2f * process);

        UpdateManager.UpdateThis += UpdateThis;
    }

    private void OnDestroy()
    {
        UpdateManager.UpdateThis -= UpdateThis;
    }

    private void UpdateThis()
    {
        if (!Particle.gameObject.activeSelf)
            Particle.gameObject.SetActive(true);

        _color.a = MonoSingleton<MainObject>.Single.Accelerator.value - _minus;
                
        if(_color.a > 0.65f)
        {
            _color.a = 0.65f;
        }

        _trail.colorOverTrail = _color;

        float speed = 0.4f + (_speed * MonoSingleton<MainObject>.Single.Accelerator.value);
        _main.simulationSpeed = speed > _speed ? _speed : speed;
    }
}
