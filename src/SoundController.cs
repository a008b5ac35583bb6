using UnityEngine;

/// <summary>
/// Plays the game's sounds, one clip a Sounds value, while PlayerPrefs "SoundOn" is 1.
/// </summary>
public class SoundController : MonoSingleton<SoundController>
{
    [SerializeField] private AudioSource Source;
    [SerializeField] public AudioSource SteamSoundSource;
    /// <summary>
    /// In the order of the Sounds enum.
    /// </summary>
    [SerializeField] private AudioClip[] Clips;

    private bool _soundOn;

    private void Awake()
    {
        RefreshSetting();
    }

    public void RefreshSetting()
    {
        _soundOn = PlayerPrefs.GetInt("SoundOn") == 1;
        Source.mute = !_soundOn;
        SteamSoundSource.mute = !_soundOn;
    }

    /// <summary>
    /// A one-shot sound plays over whatever is playing; otherwise it replaces the source's clip.
    /// </summary>
    public void PlaySound(Sounds sound, float volume = 1f, bool oneShot = true)
    {
        if (!_soundOn)
            return;
        if (oneShot)
        {
            Source.PlayOneShot(Clips[(int)sound], volume);
        }
        else
        {
            Source.Stop();
            Source.clip = Clips[(int)sound];
            Source.volume = volume;
            Source.Play();
        }
    }
}
