/*
 * Turns mouse, keyboard and an on-screen navigation control into a bounded camera pose and applies
 * it to the main camera. The pose lives in game.vars (position, height 0..1, yaw, pitch), so other
 * code can read or change it between frames. OnUpdate runs a small state machine: the button press
 * picks translation or rotation by where it lands on the round control, and the drag continues
 * until the button is released. RenderGUI draws that control, a zoom slider and a reset button,
 * and ApplyCameraSettings writes the stored pose to the camera transform. SetCameraLimits should
 * run before the first apply, because until then every limit and the field of view are zero.
 */
using System;
using UnityEngine;

public class FestplatzNavigation : MonoBehaviour
{
    /// <summary>
    /// Pitch in degrees for the build phase, at the lowest (height 0) and highest (height 1) camera
    /// position. The pitch is interpolated between them in OnUpdate.
    /// </summary>
    public const float CAM_X_ANGLE_MIN_HEIGHT_AUFBAU = 15;
    public const float CAM_X_ANGLE_MAX_HEIGHT_AUFBAU = 80;

    public const float CAM_X_ANGLE_MIN_HEIGHT_WIESEN = 10;
    public const float CAM_X_ANGLE_MAX_HEIGHT_WIESEN = 45;

    /// <summary>
    /// Limits per axis for the translation speed, in world units per second, since speeds are later
    /// multiplied by Time.deltaTime.
    /// </summary>
    private const float CAM_SPEED_MIN = -200;
    private const float CAM_SPEED_MAX = 200;
    private const float CAM_KEYBOARD_MOVE_SPEED = 100;
    private const float CAM_KEYBOARD_ROTATION_SPEED = 70;
    /// <summary>
    /// Width in GUI units of the left and right screen strips where a resting mouse turns the
    /// camera, compared against the mouse position after it is converted to GUI space.
    /// </summary>
    private const float CAM_MOUSE_ROTATION_BORDER = 5;
    private const float CAM_MOUSE_ROTATION_SPEED = 100;

    public Game game;
    public Camera mainCamera;
    public bool screenBordersEnabled;
    public Texture textureNavigationNormal;
    public Texture textureNavigationPushed;
    public Texture textureNavigationOverlayNormal;
    public Texture textureNavigationOverlayPushed;
    public Rect rectNavigation;
    public Rect rectSliderZoom;
    public Rect rectButtonReset;
    public bool inputEnabled = true;

    /// <summary>
    /// Tracks the current drag between frames; RenderGUI also uses it to pick the pushed or normal
    /// textures.
    /// </summary>
    private State navigationState;
    /// <summary>
    /// Mouse angles around the control centre in degrees, clockwise from straight up: right is 90,
    /// below is 180, left is 270. The previous frame's value is kept in rotationAngle1 so each
    /// frame adds only the change.
    /// </summary>
    private float rotationAngle1;
    private float rotationAngle2;
    private float camFov;
    private float camPositionMinX;
    private float camPositionMaxX;
    private float camPositionMinZ;
    private float camPositionMaxZ;
    private float camPositionMinY;
    private float camPositionMaxY;
    private float camViewAngleMinHeight;
    private float camViewAngleMaxHeight;

    /// <summary>
    /// Only the two listed modes change the limits; any other value keeps the previous ones.
    /// </summary>
    public void SetCameraLimits(Game.ViewMode viewMode)
    {
        switch (viewMode)
        {
            case Game.ViewMode.Aufbauphase:
                camFov = 45;
                camPositionMinX = -170f;
                camPositionMaxX = 200f;
                camPositionMinY = 50f;
                camPositionMaxY = 450f;
                camPositionMinZ = -380f;
                camPositionMaxZ = 380f;
                camViewAngleMinHeight = CAM_X_ANGLE_MIN_HEIGHT_AUFBAU;
                camViewAngleMaxHeight = CAM_X_ANGLE_MAX_HEIGHT_AUFBAU;
                break;
            case Game.ViewMode.Wiesenphase:
                camFov = 40;
                camPositionMinX = -170f;
                camPositionMaxX = 170f;
                camPositionMinY = 35f;
                camPositionMaxY = 240f;
                camPositionMinZ = -380f;
                camPositionMaxZ = 380f;
                camViewAngleMinHeight = CAM_X_ANGLE_MIN_HEIGHT_WIESEN;
                camViewAngleMaxHeight = CAM_X_ANGLE_MAX_HEIGHT_WIESEN;
                break;

        }

    }

    /// <summary>
    /// With no selected slot (index -1) the camera goes to the origin at yaw 0. Otherwise it is
    /// placed 80 units along the slot's right and forward axes, and the yaw comes from the slot
    /// axes rounded to -1, 0 or 1. Example: forward (-1,0,0) with right (0,0,1) gives 135.
    /// Orientations that match none of the four cases fall back to 180 or 0, depending on which
    /// side of z = 0 the camera ends up.
    /// </summary>
    public void ResetCamera()
    {
        Vector3 pos = Vector3.zero;
        float angleY = 0;

        int idx = game.vars.stellplatzIndex;
        if (idx != -1)
        {
            Transform t = game.vars.stellplaetzeZelte[idx].transform;
            pos = t.position;
            pos += 80 * t.right;
            pos += 80 * t.forward;

            int playerForwardX = Mathf.RoundToInt(t.forward.x);
            int playerForwardZ = Mathf.RoundToInt(t.forward.z);
            int playerRightX = Mathf.RoundToInt(t.right.x);
            int playerRightZ = Mathf.RoundToInt(t.right.z);

            if (playerForwardX == -1 && playerRightZ == 1)
                angleY = 135;
            else if (playerForwardX == 1 && playerRightZ == -1)
                angleY = 315;
            else if (playerForwardZ == 1 && playerRightX == 1)
                angleY = 225;
            else if (playerForwardZ == -1 && playerRightX == -1)
                angleY = 45;
            else if (pos.z > 0)
                angleY = 180;
            else
                angleY = 0;
            pos.y = 0;
        }

        // Resetting always drops to the lowest height, so with build-phase limits the camera is
        // placed at y = 50.
        game.vars.cameraHeight = 0;
        game.vars.cameraPosition.x = pos.x;
        game.vars.cameraPosition.y = camPositionMinY + game.vars.cameraHeight * (camPositionMaxY - camPositionMinY);
        game.vars.cameraPosition.z = pos.z;
        game.vars.cameraAngleY = angleY;
        // The pitch is chosen from game.state and not from the limits stored by SetCameraLimits.
        if (game.state == Game.State.Wiesenphase)
            game.vars.cameraAngleX = CAM_X_ANGLE_MIN_HEIGHT_WIESEN;
        else
            game.vars.cameraAngleX = CAM_X_ANGLE_MIN_HEIGHT_AUFBAU;

        ApplyCameraSettings();
    }

    public void OnInit()
    {

    }

    public void OnActivate()
    {
        rotationAngle1 = 0.0f;
        rotationAngle2 = 0.0f;
        navigationState = State.Default;
    }

    public void OnUpdate()
    {
        // Disabling input also ends any drag in progress, so the control is drawn unpushed. The
        // camera is not re-applied in that frame.
        if (!inputEnabled)
        {
            navigationState = State.Default;
            return;
        }

        // A positive wheel value lowers the height, which zooms in. A held plus or minus key
        // replaces the wheel value, so holding it for one second covers the whole 0..1 range.
        float wheel = Input.GetAxis("Mouse ScrollWheel");
        if (Input.GetKey(KeyCode.KeypadPlus) || Input.GetKey(KeyCode.Plus))
            wheel = 1f * Time.deltaTime;
        if (Input.GetKey(KeyCode.KeypadMinus) || Input.GetKey(KeyCode.Minus))
            wheel = -1f * Time.deltaTime;

        game.vars.cameraHeight -= wheel;
        game.vars.cameraHeight = Mathf.Clamp01(game.vars.cameraHeight);

        // Input.mousePosition is in screen pixels with its origin at the bottom. Undoing
        // GUI.matrix and flipping y gives the same top-left GUI space the control rects use.
        Vector3 v = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Matrix4x4 matrix = GUI.matrix;
        Vector3 posMouse = matrix.inverse.MultiplyPoint3x4(v);
        posMouse.y = Game.GUI_HEIGHT - posMouse.y;

        bool isPushed = Input.GetMouseButton(0);
        switch (navigationState)
        {
            case State.Default:
                {
                    // The distance from the control centre chooses the mode: inside radius 94
                    // moves the camera, the ring from 94 to 120 rotates it, and the rect corners
                    // beyond 120 do nothing.
                    if (isPushed && rectNavigation.Contains(posMouse))
                    {
                        float dx = posMouse.x - (rectNavigation.x + 0.5f * rectNavigation.width);
                        float dy = posMouse.y - (rectNavigation.y + 0.5f * rectNavigation.height);
                        float l = Mathf.Sqrt(dx * dx + dy * dy);
                        if (l < 94)
                        {
                            navigationState = State.Translation;
                        }
                        else if (l >= 94 && l <= 120)
                        {
                            navigationState = State.RotationStart;
                        }
                    }

                    // Keyboard and screen-border input are handled only when no drag started this
                    // frame.
                    if (navigationState == State.Default)
                    {
                        float sx = CAM_KEYBOARD_MOVE_SPEED * Input.GetAxis("Horizontal");
                        // The vertical axis is negated and later subtracted, so pressing forward
                        // moves the camera along its view direction.
                        float sy = CAM_KEYBOARD_MOVE_SPEED * -(Input.GetAxis("Vertical"));

                        if (sx != 0 || sy != 0)
                        {
                            sx = Mathf.Clamp(sx, CAM_SPEED_MIN, CAM_SPEED_MAX);
                            sy = Mathf.Clamp(sy, CAM_SPEED_MIN, CAM_SPEED_MAX);
                            // Right and forward are flattened to the ground plane and normalized,
                            // so movement stays horizontal and its speed does not depend on pitch.
                            Vector3 r = mainCamera.transform.right;
                            Vector3 r2 = new Vector3(r.x, 0, mainCamera.transform.right.z);
                            Vector3 rn = r2.normalized;
                            Vector3 f = mainCamera.transform.forward;
                            Vector3 f2 = new Vector3(f.x, 0, mainCamera.transform.forward.z);
                            Vector3 fn = f2.normalized;

                            game.vars.cameraPosition += sx * Time.deltaTime * rn;
                            game.vars.cameraPosition -= sy * Time.deltaTime * fn;
                            game.vars.cameraPosition.x = Mathf.Clamp(game.vars.cameraPosition.x, camPositionMinX, camPositionMaxX);
                            game.vars.cameraPosition.z = Mathf.Clamp(game.vars.cameraPosition.z, camPositionMinZ, camPositionMaxZ);
                        }

                        bool rotated = false;
                        float rotation = Input.GetAxis("Rotation");
                        if (rotation != 0)
                        {
                            game.vars.cameraAngleY += CAM_KEYBOARD_ROTATION_SPEED * rotation * Time.deltaTime;
                            game.vars.cameraAngleY %= 360.0f;

                            rotated = true;
                        }

                        // Pitch follows height. Example: with meadow limits 10 and 45, a height of
                        // 0.5 gives 27.5 degrees.
                        game.vars.cameraAngleX = Mathf.Lerp(camViewAngleMinHeight, camViewAngleMaxHeight, game.vars.cameraHeight);

                        // Border rotation is skipped in frames where the keyboard already rotated,
                        // so the two never add up.
                        if (screenBordersEnabled && !rotated)
                        {
                            if (posMouse.x < CAM_MOUSE_ROTATION_BORDER)
                            {
                                game.vars.cameraAngleY -= CAM_MOUSE_ROTATION_SPEED * Time.deltaTime;
                            }
                            else if (posMouse.x > Game.GUI_WIDTH - CAM_MOUSE_ROTATION_BORDER)
                            {
                                game.vars.cameraAngleY += CAM_MOUSE_ROTATION_SPEED * Time.deltaTime;
                            }
                        }

                    }
                }
                break;
            case State.Translation:
                {
                    if (!isPushed)
                    {
                        navigationState = State.Default;
                    }
                    else
                    {
                        // The offset of the mouse from the centre acts as a velocity. Example: 50
                        // GUI units to the right moves the camera 50 units per second along its
                        // flattened right axis. Each axis is capped at 200.
                        float dx = posMouse.x - (rectNavigation.x + 0.5f * rectNavigation.width);
                        float dy = posMouse.y - (rectNavigation.y + 0.5f * rectNavigation.height);
                        float l = dx * dx + dy * dy;
                        float ln = l <= float.Epsilon ? 0 : Mathf.Sqrt(l);

                        // A mouse exactly at the centre produces no movement.
                        if (ln > 0)
                        {
                            dx = Mathf.Clamp(dx, CAM_SPEED_MIN, CAM_SPEED_MAX);
                            dy = Mathf.Clamp(dy, CAM_SPEED_MIN, CAM_SPEED_MAX);
                            Vector3 r = mainCamera.transform.right;
                            Vector3 r2 = new Vector3(r.x, 0, mainCamera.transform.right.z);
                            Vector3 rn = r2.normalized;
                            Vector3 f = mainCamera.transform.forward;
                            Vector3 f2 = new Vector3(f.x, 0, mainCamera.transform.forward.z);
                            Vector3 fn = f2.normalized;

                            game.vars.cameraPosition += dx * Time.deltaTime * rn;
                            // Below the centre (positive dy in GUI space) moves the camera
                            // backward.
                            game.vars.cameraPosition -= dy * Time.deltaTime * fn;
                            game.vars.cameraPosition.x = Mathf.Clamp(game.vars.cameraPosition.x, camPositionMinX, camPositionMaxX);
                            game.vars.cameraPosition.z = Mathf.Clamp(game.vars.cameraPosition.z, camPositionMinZ, camPositionMaxZ);
                        }
                    }
                }
                break;
            case State.RotationStart:
                {
                    // Only the starting angle is recorded in this frame, so the first rotation
                    // frame produces no jump.
                    float dx = posMouse.x - (rectNavigation.x + 0.5f * rectNavigation.width);
                    float dy = posMouse.y - (rectNavigation.y + 0.5f * rectNavigation.height);

                    Vector2 dist = new Vector2(dx, dy);
                    Vector2 distNorm = dist.normalized;
                    Vector2 vecY = new Vector2(0, -1);

                    rotationAngle1 = Vector2.Angle(distNorm, vecY);
                    if (dx < 0)
                        rotationAngle1 = 360 - rotationAngle1;
                    navigationState = State.Rotation;
                }
                break;
            case State.Rotation:
                {
                    if (!isPushed)
                    {
                        navigationState = State.Default;
                    }
                    else
                    {
                        float dx = posMouse.x - (rectNavigation.x + 0.5f * rectNavigation.width);
                        float dy = posMouse.y - (rectNavigation.y + 0.5f * rectNavigation.height);

                        Vector2 dist = new Vector2(dx, dy);
                        Vector2 distNorm = dist.normalized;
                        Vector2 vecY = new Vector2(0, -1);

                        rotationAngle2 = Vector2.Angle(distNorm, vecY);
                        if (dx < 0)
                            rotationAngle2 = 360 - rotationAngle2;

                        // When the drag crosses the top, the change is about ±340 (for example 350
                        // to 10 gives -340). Modulo 360 that is the same as the small 20-degree
                        // step, so the view does not jump.
                        float rotationDelta = rotationAngle2 - rotationAngle1;

                        game.vars.cameraAngleY += rotationDelta;
                        // The remainder keeps the stored yaw between -360 and 360.
                        game.vars.cameraAngleY %= 360.0f;
                        rotationAngle1 = rotationAngle2;
                    }
                }
                break;
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            ResetCamera();
        }

        // Runs every frame so that height changes from wheel, keys or the slider take effect even
        // without a drag.
        ApplyCameraSettings();
    }

    public void RenderGUI()
    {
        game.SetupGUIMatrix();
        // The slider writes the height directly. Its top end is 0, the lowest camera position.
        game.vars.cameraHeight = GUI.VerticalSlider(rectSliderZoom, game.vars.cameraHeight, 0, 1);        
        switch (navigationState)
        {
            case State.Default:
                GUI.DrawTexture(rectNavigation, textureNavigationNormal);
                GUI.DrawTexture(rectNavigation, textureNavigationOverlayNormal);
                break;
            case State.Translation:
                GUI.DrawTexture(rectNavigation, textureNavigationPushed);
                GUI.DrawTexture(rectNavigation, textureNavigationOverlayNormal);
                break;
            case State.RotationStart:
            case State.Rotation:
                GUI.DrawTexture(rectNavigation, textureNavigationNormal);
                GUI.DrawTexture(rectNavigation, textureNavigationOverlayPushed);
                break;
        }

        // The reset button has no text; its look comes entirely from the named skin style.
        if (GUI.Button(rectButtonReset, string.Empty, game.guiSkin.FindStyle("button_ansicht_zentrieren")))
        {
            game.PlaySfx(game.sfxButton);
            ResetCamera();
            ApplyCameraSettings();
        }
    }

    /// <summary>
    /// The stored y is ignored and rebuilt from cameraHeight, so height is the only vertical
    /// control. Yaw turns around the world up axis and pitch around the turned right axis. Position
    /// is clamped again here because other code can write cameraPosition.
    /// </summary>
    private void ApplyCameraSettings()
    {
        Vector3 pos = game.vars.cameraPosition;
        Quaternion rotation = Quaternion.AngleAxis(game.vars.cameraAngleY, Vector3.up) * Quaternion.AngleAxis(game.vars.cameraAngleX, Vector3.right);
        pos.y = camPositionMinY + game.vars.cameraHeight * (camPositionMaxY - camPositionMinY);
        pos.x = Mathf.Clamp(pos.x, camPositionMinX, camPositionMaxX);
        pos.y = Mathf.Clamp(pos.y, camPositionMinY, camPositionMaxY);
        pos.z = Mathf.Clamp(pos.z, camPositionMinZ, camPositionMaxZ);

        mainCamera.transform.localPosition = pos;
        mainCamera.transform.localRotation = rotation;
        mainCamera.fov = camFov;
    }

    /// <summary>
    /// RotationStart lasts exactly one frame before it becomes Rotation.
    /// </summary>
    private enum State
    {
        Default,
        Translation,
        RotationStart,
        Rotation
    }
}
