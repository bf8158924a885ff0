/*
 * Keeps this camera's viewport framed on the screen area between two world transforms, as seen by
 * a source camera, every frame in play and edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;
    
    Camera mCam;
 
    void Start ()
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
            // Screen origin is bottom-left, so br.y is the bottom: tl (100,500) and br (300,200)
            // on 1000x1000 give rect (0.1, 0.2, 0.2, 0.3).
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
            float size = fullSize * rect.height;
            
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
