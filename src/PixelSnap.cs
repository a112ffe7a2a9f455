using UnityEngine;

/// <summary>
/// Moves the sprite onto the asset pixel grid just before each camera draws it and puts it back
/// right after, so game logic never sees the snapped position.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class PixelSnap : MonoBehaviour {

    /** This object's sprite. */
    private Sprite sprite;

    /** This object's actual position before snapping. */
    private Vector3 actualPosition;

    /** \c True if the actual position should be restored. */
    private bool shouldRestorePosition = false;


    #region Methods

    /**
     * Read the component's sprite to properly snap it.
     */
    void Start () {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer != null) {
            // Read once here. A sprite assigned to the renderer later still uses this sprite's
            // pivot fraction.
            this.sprite = spriteRenderer.sprite;
        } else {
            this.sprite = null;
        }
    }

    /**
     * Temporarily snap the sprite before rendering.
     */
    void OnWillRenderObject () {
        Camera currentCamera = Camera.current;

        // The editor's internal camera should not be affected.
        if (!currentCamera) {
            return;
        }

        PixelPerfectCamera attachedPixelViewSettings = 
            currentCamera.GetComponent<PixelPerfectCamera>();
        bool retroSnap = (attachedPixelViewSettings == null) ? false : attachedPixelViewSettings.retroSnap;

        if (!retroSnap) {
            return;
        }

        // Set before moving, so OnRenderObject restores only objects that were actually snapped.
        this.shouldRestorePosition = true;
        this.actualPosition = transform.position;
        // Screen pixels per world unit. A 1080-pixel-high view with orthographic size 5 gives 108.
        float unitsToPixels = currentCamera.pixelHeight / (2f * currentCamera.orthographicSize);
        float zoom = 1f / unitsToPixels;

        // Get this object's position relative to the camera.
        Vector2 cameraPosition = currentCamera.transform.position.xy();
        Vector2 newPosition = actualPosition.xy();
        Vector2 positionRelativeToCamera = newPosition - cameraPosition;


        // NOTE: The following assumes that the AXIS & FORWARD VECTORS
        // OF THE OBJECTS IN THE SCENE ARE THE SAME!
        // Snap to a pixel

        // Calculates an adjustment to make before snapping for any mis-matching
        // textures where one of them is odd.
        Vector2 pixelAdjust = new Vector2(0f, 0f);
        // An odd screen dimension puts pixel centres on half pixels, so rounding is shifted by
        // half a pixel.
        pixelAdjust.x = currentCamera.pixelWidth % 2 == 0 ? 0f : 0.5f;
        pixelAdjust.y = currentCamera.pixelHeight % 2 == 0 ? 0f : 0.5f;

        Vector2 spritePivot = new Vector2(0f, 0f);
        if (sprite != null) {
            // We need to account for the pivot so that the visual positions are correct.
            // NOTE: This expects the camera to be at the origin.
            spritePivot = sprite.pivot - new Vector2(
                Mathf.Floor(sprite.pivot.x), Mathf.Floor(sprite.pivot.y));
            if (!retroSnap) {
                float zoomTerm = unitsToPixels / sprite.pixelsPerUnit;
                spritePivot *= zoomTerm;
            }
        }

        if (retroSnap) {
            float assetUnitsToPixels = attachedPixelViewSettings.assetsPixelsPerUnit;
            float assetZoom = 1f / assetUnitsToPixels;
            // Screen pixels per asset pixel. Dividing by it turns the half-screen-pixel shift into
            // asset pixels: 108 / 16 = 6.75, and 0.5 / 6.75 ≈ 0.074.
            float zoomRatio = unitsToPixels / assetUnitsToPixels;
            pixelAdjust.x /= zoomRatio;
            pixelAdjust.y /= zoomRatio;

            // Rounds to whole asset pixels. With 16 per unit and no shifts, x = 1.03 becomes
            // 16.48, rounds to 16, and maps back to 1.0.
            positionRelativeToCamera.x = 
                (Mathf.Round(positionRelativeToCamera.x / assetZoom - pixelAdjust.x) + pixelAdjust.x + spritePivot.x) * assetZoom;
            positionRelativeToCamera.y = 
                (Mathf.Round(positionRelativeToCamera.y / assetZoom - pixelAdjust.y) + pixelAdjust.y + spritePivot.y) * assetZoom;
            
        } else {
            positionRelativeToCamera.x = 
                (Mathf.Round(positionRelativeToCamera.x / zoom - pixelAdjust.x) + pixelAdjust.x + spritePivot.x) * zoom;
            positionRelativeToCamera.y = 
                (Mathf.Round(positionRelativeToCamera.y / zoom - pixelAdjust.y) + pixelAdjust.y + spritePivot.y) * zoom;
        }

        // Apply the new position back to its absolute position.
        newPosition = positionRelativeToCamera + cameraPosition;
        transform.position = new Vector3(newPosition.x, newPosition.y, actualPosition.z);
    }

    /**
     * Restore the position before rendering.
     */
    void OnRenderObject () {
        if (this.shouldRestorePosition) {
            this.shouldRestorePosition = false;
            transform.position = this.actualPosition;
        }
    }
    #endregion
}
