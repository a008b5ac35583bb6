/*
 * Turns raw input into static events for the rest of the game. It runs from
 * UpdateManager.UpdateThis rather than its own Update, and while Enable is false it only clears
 * the stored press position. When it is enabled, a touch that began, a left mouse click or the up
 * arrow raises IsTouch with the current mouse position. EventSwipeOnScreen raises IsSwipe only
 * when the direction differs from the last one, until a reset to tap lets the same direction fire
 * again.
 */
using UnityEngine;

public class ControlManager : MonoSingleton<ControlManager> {
	ControlManager () {}

	#region Action delegates
	public static event System.Action<ControlAction> IsSwipe;
	public static event System.Action<Vector2> IsTouch;
	#endregion

  public bool Enable = false;

  private Vector2 firstPressPos;
  private Vector2 secondPressPos;
  private Vector2 currentSwipe;

  private float SensetiveSwipe = 120f;
  private float SensetiveSwipeDelta = 450f;

  private Vector2 _delta;

  private ControlAction _lastSwipe = ControlAction.tap;
  private Vector2 _normalSwipe;

  void Awake () {
    UpdateManager.UpdateThis += UpdateThis;
  }

  /// <summary>
  /// Unsubscribes from the update loop and clears the static events, which would otherwise outlive
  /// this object and keep old subscribers referenced after a scene change.
  /// </summary>
  protected override void OnDestroy () {
    UpdateManager.UpdateThis -= UpdateThis;
    IsSwipe = null;
    IsTouch = null;
    base.OnDestroy ();
  }

  private void UpdateThis () {
    if (!Enable) {
      firstPressPos = Vector2.zero;
      return;
    }
    // The mouse position is used for touches too, since Unity by default mirrors the first touch
    // into mouse input; for the up arrow it is simply wherever the pointer is.
    if ((Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) || Input.GetMouseButtonDown (0) || Input.GetKeyDown (KeyCode.UpArrow)) {
      EventTapToScreen (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
    }
  }

  private void KeyControl () {
    if (Input.GetKeyDown (KeyCode.UpArrow)) {
      EventSwipeOnScreen (ControlAction.upSwipe);
    } else if (Input.GetKeyDown (KeyCode.DownArrow)) {
      EventSwipeOnScreen (ControlAction.downSwipe);
    } else if (Input.GetKeyDown (KeyCode.LeftArrow)) {
      EventSwipeOnScreen (ControlAction.leftSwipe);
    } else if (Input.GetKeyDown (KeyCode.RightArrow)) {
      EventSwipeOnScreen (ControlAction.rightSwipe);
    }
    _lastSwipe = ControlAction.tap;
  }

  private void TouchSwipe () {
    Touch t = Input.GetTouch (0);
    if (t.phase == TouchPhase.Began) {
      ReloadFirstPressPos ();
    }
    if (t.phase == TouchPhase.Moved) {
      _delta = t.deltaPosition / t.deltaTime;
      secondPressPos = new Vector2 (t.position.x, t.position.y);
      SwipeCheck (_delta);
    }
    if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
      _lastSwipe = ControlAction.tap;
    }
  }

  private void SwipeCheck (Vector2 delta) {
    // A zero start position means none is recorded, so no swipe is judged.
    if (firstPressPos == Vector2.zero) {
      return;
    }
    currentSwipe = new Vector2 (secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
    _normalSwipe = new Vector2 (currentSwipe.x, currentSwipe.y);
    _normalSwipe.Normalize ();
    // A direction counts once the distance passes 120 px or the speed passes 450 px/s on that
    // axis, and only if the normalized sideways part stays within ±0.5 (within 30 degrees of the
    // axis). For example, a drag of (30, 150) normalizes to x ≈ 0.196 and fires upSwipe.
    if (currentSwipe.y > SensetiveSwipe || delta.y > SensetiveSwipeDelta) {
      if (_normalSwipe.x > -0.5f && _normalSwipe.x < 0.5f) {
        ReloadFirstPressPos ();
        EventSwipeOnScreen (ControlAction.upSwipe);
        return;
      }
    }
    if (currentSwipe.y < -SensetiveSwipe || delta.y < -SensetiveSwipeDelta) {
      if (_normalSwipe.x > -0.5f && _normalSwipe.x < 0.5f) {
        ReloadFirstPressPos ();
        EventSwipeOnScreen (ControlAction.downSwipe);
        return;
      }
    }
    if (currentSwipe.x < -SensetiveSwipe || delta.x < -SensetiveSwipeDelta) {
      if (_normalSwipe.y > -0.5f && _normalSwipe.y < 0.5f) {
        ReloadFirstPressPos ();
        EventSwipeOnScreen (ControlAction.leftSwipe);
        return;
      }
    }
    if (currentSwipe.x > SensetiveSwipe || delta.x > SensetiveSwipeDelta) {
      if (_normalSwipe.y > -0.5f && _normalSwipe.y < 0.5f) {
        ReloadFirstPressPos ();
        EventSwipeOnScreen (ControlAction.rightSwipe);
      }
    }
  }

  private void ReloadFirstPressPos () {
    firstPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
  }

  public void ResetControl () {
    ReloadFirstPressPos ();
  }

  /// <summary>
  /// Event when tap to screen
  /// </summary>
  /// <param name="position">Position.</param>
  private void EventTapToScreen (Vector2 position) {
    if (!Enable) {
      return;
    }
    SafetyAction.SafeInvoke (IsTouch, position);
  }

  /// <summary>
  /// Event when swipe on screen.
  /// </summary>
  private void EventSwipeOnScreen (ControlAction action) {
    if (!Enable) {
      return;
    }
    if (_lastSwipe != action) {
      SafetyAction.SafeInvoke (IsSwipe, action);
    }
    _lastSwipe = action;
  }
}
