/*
 * Sets the orthographic camera size from the screen's aspect when the singleton initialises.
 */
using UnityEngine;

public class CameraController : Core.Utils.MonoSingleton<CameraController> {

    protected override void Init() {
        Camera cam = GetComponent<Camera>();
        // This is height over width. For example, 2340x1080 gives about 2.17, which is above 1.8,
        // so the size becomes 8. At 1.4 or below, the scene's size is kept.
        float aspect = (float)Screen.height / Screen.width;
        if (aspect > 1.8f) {
            cam.orthographicSize = 8;
        } else if (aspect > 1.4f) {
            cam.orthographicSize = 6.6f;
        }
    }
}
