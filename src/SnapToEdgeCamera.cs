/*
 * Each frame, pins the object's world x to the left or right edge of the main orthographic
 * camera's view, inset by LeftOffset. It can also shift its local y and scale it as
 * orthographicSize changes. Start records the starting size and local y as references and
 * subscribes to UpdateManager's update event, and OnDestroy unsubscribes.
 */
using UnityEngine;

//---------------------------------------------
public class SnapToEdgeCamera : MonoBehaviour {
    //---------------------------------------------
    [SerializeField] private bool isLeft = true;
    [SerializeField] private bool isScale= true;
    [SerializeField] private float LeftOffset;
    [SerializeField] private bool isConstantY;
    //---------------------------------------------
    private Vector3 _pos;
    //---------------------------------------------
    private float _startCameraPercent;
    private float _startCamera;
    private float _startY;

    //---------------------------------------------
    //--------------------MonoB--------------------
    //---------------------------------------------
    private void Start() {
        UpdateManager.UpdateThis += UpdateThis;
        // Dividing by 1000 here and multiplying by 0.001 later gives a scale of size / startSize.
        // It starts at 1, and doubling orthographicSize doubles it.
        _startCameraPercent = Constant.GetMainCamera.orthographicSize / 1000f;
        _startCamera = Constant.GetMainCamera.orthographicSize;
        _startY = transform.localPosition.y;
    }

    private void OnDestroy() {
        UpdateManager.UpdateThis -= UpdateThis;
    }
    //---------------------------------------------
    //------------------Methods--------------------
    //---------------------------------------------
    private void UpdateThis() {
        // With orthographicSize 5 and aspect 1.6, the view is 10 high and 16 wide, so a left snap
        // sets x to -8 + LeftOffset. The edges are measured from world x 0; the camera's own x is
        // not added.
        float height = 2.0f * Constant.GetMainCamera.orthographicSize;
        float width = height * Constant.GetMainCamera.aspect;
        _pos = transform.position;
        if(isLeft) {
            _pos.x = -width / 2f + LeftOffset;
        } else {
            _pos.x = width / 2f - LeftOffset;
        }
        transform.position = _pos;
        if(isConstantY) {
            _pos = transform.localPosition;
            // Local y drops by as much as orthographicSize has grown since Start: start size 5,
            // now 7, start y 2 give 0.
            _pos.y = _startY - (Constant.GetMainCamera.orthographicSize - _startCamera);
            transform.localPosition = _pos;
        }

        // Once MainObject reports GameOver, scaling stops and the last scale stays.
        if(!MainObject.Single.GameOver && isScale) {
            float p = Constant.GetMainCamera.orthographicSize / _startCameraPercent;
            transform.localScale = new Vector3(0.001f * p, 0.001f * p, 1);
        }
    }
}
