/*
 * Holds game-wide values and lazily cached scene lookups; each getter searches again once its
 * cached object is null, which in Unity also covers a destroyed object.
 */
using UnityEngine;

public static class Constant {
  public static float ScoreX = 4;
  public static int toDel = 10000000;
  public static string toK = "\u200AK";

  public static string CurrentPlanet;

  public static string CurrentRocket;

  private static Camera _getMainCamera;
  public static Camera GetMainCamera {
    get {
      if (_getMainCamera == null) {
        _getMainCamera = Camera.main;
      }
      return _getMainCamera;
    }
  }

  private static CameraManager _getCameraManager;
  public static CameraManager GetCameraManager {
    get {
      if (_getCameraManager == null) {
        _getCameraManager = GameObject.FindObjectOfType<CameraManager> ();
      }
      return _getCameraManager;
    }
  }

  private static GameObject _eventSystem;
  public static GameObject EventSystem {
    get {
      if (_eventSystem == null) {
        _eventSystem = GameObject.Find ("EventSystem");
      }
      return _eventSystem;
    }
  }

  /// <summary>
  /// Above 10,000,000 the caller's value is divided by 1000 and a hair-space K suffix is returned,
  /// so 12,345,678 becomes 12,345; exactly 10,000,000 stays whole.
  /// </summary>
  public static void SetToK (this ref long count, out string symbol) {
    if (count > toDel) {
      count = count / 1000;
      symbol = Constant.toK;
    } else {
      symbol = string.Empty;
    }
  }
}
