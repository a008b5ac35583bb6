/*
 * Moves parallax layers each frame by a fraction of how far the main camera has travelled from
 * where it was first seen. ParallaxLayer instances add themselves to the static Layers list while
 * enabled. ParallaxController listens to UpdateManager's late-update event and reads the camera
 * position. When that position has changed since its last run, it puts every enabled layer back at
 * the layer's own starting position, shifted by the camera offset times the layer's xRatio and
 * yRatio. A zero Vector3 marks "not yet recorded" for both the controller's and the layers'
 * starting positions.
 */
using System.Collections.Generic;
using UnityEngine;

//-------------------------------------------------
public class ParallaxController : MonoSingleton<ParallaxController> {
    //-------------------------------------------------
    private bool _isUpdate = false;
    //-------------------------------------------------
    public bool Enable = true;
    //-------------------------------------------------
    private Transform _followObject;
    //-------------------------------------------------
    private Vector3 _parallaxPos;
    private Vector3 _deltaPosition;
    private Vector3 _lastPosition = Vector3.zero;
    private Vector3 _initialPosition = Vector3.zero;
    //-------------------------------------------------
    private Vector3 _vector;
    private ParallaxLayer _layer;

    //------------------------------------------------
    //---------------------MonoB----------------------
    //------------------------------------------------
    private void Start() {
        // _isUpdate keeps the handler from being added or removed twice, so OnDestroy only
        // unsubscribes what Start subscribed.
        if(!_isUpdate) {
            UpdateManager.LateUpdateThis += LateUpdateThis;
            _isUpdate = true;
        }
        _followObject = Constant.GetMainCamera.gameObject.transform;
    }

    protected override void OnDestroy() {
        if(_isUpdate) {
            UpdateManager.LateUpdateThis -= LateUpdateThis;
            _isUpdate = false;
        }
        base.OnDestroy();
    }

    //------------------------------------------------
    //---------------------Methods--------------------
    //------------------------------------------------
    private void LateUpdateThis() {
        TransformParalaxPositions();
    }

    private void TransformParalaxPositions() {
        if(Enable) {
            _parallaxPos = _followObject.position;
            // Vector3.zero means no reference has been taken yet, so while the camera sits exactly
            // at the origin the reference is taken again on the next frame.
            if(_initialPosition == Vector3.zero) {
                _initialPosition = _parallaxPos;
            }
            // Frames where the camera has not moved since the last placement skip all layer work.
            if(_lastPosition != _parallaxPos) {
                // This is the offset from the reference to the camera: reference x 2 and camera x
                // 12 give -10. Its z is copied from the reference and not used below.
                _deltaPosition = new Vector3(_initialPosition.x - _parallaxPos.x,
                    _initialPosition.y - _parallaxPos.y, _initialPosition.z);
                for(int i=0; i<ParallaxLayer.Layers.Count; i++) {
                    _layer = ParallaxLayer.Layers[i];
                    if(_layer.Enable) {
                        _vector = _layer.InitialPosition;
                        Vector3 delta = _deltaPosition;
                        if(_layer.LocalDelta) {
                            // This layer's own offset; the shared delta is kept for the others.
                            delta = new Vector3(_vector.x - _parallaxPos.x,
                                _vector.y - _parallaxPos.y, _vector.z);
                        }
                        // Each layer moves by its ratio times the camera's travel. With initial x
                        // 5, delta -10 and xRatio 0.5, x becomes 10, so the layer trails at half
                        // speed. A ratio of 1 keeps the layer fixed on screen and 0 keeps it fixed
                        // in the world. z stays at the layer's initial z.
                        _vector.x -= (delta.x * _layer.xRatio);
                        _vector.y -= (delta.y * _layer.yRatio);
                        _layer.transform.position = _vector;
                    }
                }
                _lastPosition = _parallaxPos;
            }
        }
    }
}
public class ParallaxLayer : MonoBehaviour {
    /// <summary>
    /// The value is captured lazily on first read while still zero. The controller reads it before
    /// it first writes transform.position, so it holds the layer's placed position.
    /// </summary>
    public Vector3 InitialPosition {
        get {
            if(_initialPosition == Vector3.zero) {
                _initialPosition = transform.position;
            }
            return _initialPosition;
        } set { _initialPosition = value; }
    }
    //-------------------------------------------------
    [SerializeField] public bool LocalDelta = false;
    //-------------------------------------------------
    [SerializeField] public bool Enable = true;
    //-------------------------------------------------
    [SerializeField] public float xRatio;
    [SerializeField] public float yRatio;
    //-------------------------------------------------
    private Vector3 _initialPosition = Vector3.zero;
    //-------------------------------------------------
    public static List<ParallaxLayer> Layers;

    //-------------------------------------------------
    //-------------------------MonoB-------------------
    //-------------------------------------------------
    private void Awake() {
        // Awake runs before OnEnable on the same object, so the shared list exists before the
        // first layer adds itself.
        if(Layers == null) {
            Layers = new List<ParallaxLayer>();
        }
    }

    private void OnEnable() {
        // The Contains check keeps each layer in the list once across repeated enables. OnDisable
        // removes it, so the controller stops moving it.
        if(!Layers.Contains(this)) {
            Layers.Add(this);
        }
    }

    private void OnDisable() {
        if(Layers.Contains(this)) {
            Layers.Remove(this);
        }
    }
}
