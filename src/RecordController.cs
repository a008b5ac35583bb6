/*
 * Tracks the height record and places a record-line marker at it. Start puts the marker at the
 * saved record. SetRecord saves a higher record, updates the UI and may flag a newly reachable
 * rocket skin. CheckNewLine animates the marker up to the current height with haptics, sound and
 * fireworks when that height passes the saved record. Both methods do nothing once MainObject
 * reports Boom.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class RecordController : MonoSingleton<RecordController>
{
    [SerializeField] private Transform ToMove;
    [SerializeField] private GameObject[] FireWork;
    private float _current;

    private void Start()
    {
        _current = SaveManager.GetCurrentRecord();
        // A record of 0 leaves the marker where it was placed in the scene.
        if (_current > 0)
        {
            var local = transform.position;
            local.y = _current;
            local.x = 0;
            transform.position = local;
        }
    }

    public static void SetRecord(float record)
    {
        if (MonoSingleton<MainObject>.Single.Boom)
        {
            return;
        }
        var current = SaveManager.GetCurrentRecord();
        if (record > current)
        {
            MonoSingleton<UICounts>.Single.SetRecordPoint(record);
            SaveManager.SetCurrentRecord(record);

            // The bounds check avoids reading past PercentHeight when the last skin is already
            // open.
            if (SkinOpen.CurrentOpen + 1 < SkinOpen.PercentHeight.Length)
            {
                // The unlock height is a percentage of MaxHeight plus the saved old height. If
                // those are ints, MaxHeight 10000 at 20% with old height 0 gives 10000 / 100 * 20
                // = 2000.
                var nextRocket = SkinOpen.MaxHeight / 100 *
                                 SkinOpen.PercentHeight[SkinOpen.CurrentOpen + 1] +
                                 (int) SaveManager.GetOldHeight();
                if (nextRocket <= record)
                {
                    // Increments a counter of newly available rocket skins. GetInt defaults to 0
                    // when the key is missing.
                    PlayerPrefs.SetInt("NewSkins-Rocket", PlayerPrefs.GetInt("NewSkins-Rocket") + 1);
                }
            }
        }
    }

    public bool CheckNewLine()
    {
        if (MonoSingleton<MainObject>.Single.Boom)
        {
            return false;
        }
        var current = MonoSingleton<MainObject>.Single.CurrentHeight;
        var record = SaveManager.GetCurrentRecord();
        if (current > record)
        {
            // The marker slides 345 units left in 0.175 s. While it is off to the side, it moves
            // to the new height, then it slides back in 0.35 s.
            var dist = ToMove.localPosition.x;
            var time = 0.175f;
            DOTween.Sequence()
                .Append(ToMove.DOLocalMoveX(dist - 345, time))
                .AppendCallback(() =>
                {
                    var newPosition = transform.position;
                    newPosition.y = current;
                    transform.position = newPosition;
                })
                .Append(ToMove.DOLocalMoveX(dist, 0.35f));

            // Effects begin at 0.375 s, once the marker has jumped. The three fireworks follow 0.1
            // s and 0.05 s apart, so FireWork needs at least three entries.
            DOTween.Sequence()
                .AppendInterval(time + 0.2f)
                .AppendCallback(() =>
                {
                    HapticController.UseHaptic(HapticList.ImpactMedium);
                    MonoSingleton<SoundController>.Single.PlaySound(Sounds.NewRecord, 0.6f);
                    FireWork[0].SetActive(true);
                })
                .AppendInterval(0.1f)
                .AppendCallback(() => { FireWork[1].SetActive(true); })
                .AppendInterval(0.05f)
                .AppendCallback(() => { FireWork[2].SetActive(true); })
                ;
            return true;
        }
        return false;
    }
}
