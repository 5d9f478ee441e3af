using UnityEngine;

/// <summary>
/// Follows the player horizontally only and keeps the view edges inside limitMinX..limitMaxX.
/// </summary>
public class CameraManager : MonoBehaviour
{
    GameObject target;

    public float limitMinX;
    public float limitMaxX;
    float cameraHalfWidth;

    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.Find("Player");
        // Half the visible width in world units for an orthographic camera, e.g. aspect 16/9 and
        // size 5 give about 8.9.
        cameraHalfWidth = Camera.main.aspect * Camera.main.orthographicSize;
    }

    // Update is called after all items are updated
    void LateUpdate()
    {
        Vector3 playerPos = target.transform.position;
        // Clamps the camera centre so the edges stay inside the limits; this requires limitMaxX -
        // limitMinX of at least twice the half width.
        transform.position = new Vector3(Mathf.Clamp(playerPos.x, limitMinX + cameraHalfWidth, limitMaxX - cameraHalfWidth), transform.position.y, transform.position.z);
    }
}
