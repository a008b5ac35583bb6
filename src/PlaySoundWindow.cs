/*
 * Plays the button sound at volume 0.7 through SoundController unless Mute is set, while
 * PlayRandomSoundOn has an empty body.
 */
using UnityEngine;

//--------------------------------------
public class PlaySoundWindow : MonoBehaviour {
    //--------------------------------------
    [SerializeField] private bool Mute;

    //--------------------------------------
    public void PlaySoundOn() {
        if(!Mute) {
            SoundController.Single.PlaySound(Sounds.Button, 0.7f, false);
        }
    }
    public void PlayRandomSoundOn() {
    }
}
