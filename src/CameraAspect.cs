using UnityEngine;

/// Letterboxes or pillarboxes the camera so that the rendered view
/// keeps the target aspect ratio regardless of the screen size.
public class CameraAspect : MonoBehaviour
{
    public  float targetWidth = 16.0f;
    public  float targetHeight = 9.0f;
    private float targetAspect;

    void Start()
    {
        // Computed once at start; changing target width or height later has no effect.
        targetAspect = targetWidth / targetHeight;
    }

    void LateUpdate()
    {
        // Get the current aspect of the device
        float currentAspect = (float)Screen.width / (float)Screen.height;

        // Determine the current target ratio
        float ratio = currentAspect / targetAspect;

        // Get the camera's rect values
        Rect newRect = camera.rect;

        // Compare the current and target aspect ratios and scale accordingly
        if (ratio < 1.0f)
        {
            // The target is taller than it should be
            newRect.x = 0.0f;
            // A narrower screen keeps full width and centres a shorter view. Example: a 4:3 screen
            // against 16:9 gives ratio 0.75, a height of 0.75 and bars of 0.125 above and below.
            newRect.y = (1.0f - ratio) / 2.0f;
            newRect.width = 1.0f;
            newRect.height = ratio;
        }
        else
        {
            // The target is wider than it should be
            float inverseRatio = 1.0f / ratio;
            // A wider screen keeps full height and centres a narrower view; a ratio of exactly 1
            // fills the screen.
            newRect.x = (1.0f - inverseRatio) / 2.0f;
            newRect.y = 0.0f;
            newRect.width = inverseRatio;
            newRect.height = 1.0f;
        }

        // Update the camera rect
        camera.rect = newRect;
    }
}
