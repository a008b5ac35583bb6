/*
 * Drives an animator's playback speed from the acceleration bar during flight. Start freezes the
 * animator and works out a top speed from speed-upgrade progress. Launch swaps the icon with a
 * fade and hooks the per-frame update. That update follows the slider until Boom, then stops the
 * animator.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HeightIndicatorController : MonoBehaviour
{
	[SerializeField]
	private Image Icon;

	[SerializeField]
	private Animator MainAnimator;

	[SerializeField]
	private Sprite SpritesIcon;

	private Slider _accelSlider;

	private float _max;

	private void Start()
	{
		MainAnimator.speed = 0f;
		_accelSlider = MonoSingleton<AccelBarControlle>.Single.Bar;
		MonoSingleton<MainObject>.Single.LaunchBeganAction += LaunchBegun;
		int level = SaveManager.GetSpeedUpdate();
		// Example: speed level 20, old level 10 and wipe 1 give 20 − (10 − 4) = 14, so process is
		// 15 / 50 = 0.3 and _max = 1.1 + 0.09 = 1.19. The cap keeps _max at or below 1.4.
		level -= SaveManager.GetOldSpeedUpdate() - 4 * SaveManager.GetCurrentWipe();
		float process = (level + 1f) / 50f;
		if (process > 1f)
		{
			process = 1f;
		}
		_max = 1.1f + 0.3f * process;
	}

	private void OnDisable()
	{
		UpdateManager.UpdateThis -= UpdateThis;
	}

	private void LaunchBegun()
	{
		DOTween.Sequence().Append(Icon.DOFade(0f, 0.15f)).AppendCallback(delegate
		{
			Icon.sprite = SpritesIcon;
			Icon.SetNativeSize();
		})
			.Append(Icon.DOFade(1f, 0.15f));
		// Unhooks after the first launch so the sprite swap happens once. UpdateThis stays hooked
		// until OnDisable.
		MonoSingleton<MainObject>.Single.LaunchBeganAction -= LaunchBegun;
		UpdateManager.UpdateThis += UpdateThis;
	}

	private void UpdateThis()
	{
		if (!MonoSingleton<MainObject>.Single.Boom)
		{
			MainAnimator.speed = EasingFunction.EaseInQuad(0f, _max, _max * _accelSlider.value);
		}
		else
		{
			MainAnimator.speed = 0f;
		}
	}
}
