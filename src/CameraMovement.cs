/*
 * Camera controller with four features: keyboard panning, left-mouse dragging, zooming through a
 * list of pixel-per-unit values, and an F-key mode that snaps and parents the camera to the
 * player. Awake builds the zoom list and reads the map edges from a sprite's bounds. ClampCamera
 * uses those edges to keep the visible area inside the map. Update runs follow, pan and zoom in
 * that order. Because of this, a mouse press during panning turns following off, and FollowPlayer
 * sees that change on the next frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.U2D;

public class CameraMovement : MonoBehaviour
{
    [SerializeField] float speed = 10.0f;
    [SerializeField] Camera cam;
    [SerializeField] PixelPerfectCamera pixelCam;
    Vector3 dragOrigin;

    [SerializeField] int maxZoom, minZoom;
    [SerializeField] int[] zoomValues;
    Vector3 zoomOrigin;
    int zoomValueIndex;
    int zoomValuesArraySize;

    [SerializeField] SpriteRenderer mapRenderer;
    [SerializeField] float mapMinX, mapMaxX, mapMinY, mapMaxY;


    [SerializeField] Transform player;
    private bool followingPlayer;

    [SerializeField] int PPU;

    private void Awake()
    {
        // This is the number of zoom steps. For example, minZoom 16 and maxZoom 32 give 16.
        zoomValuesArraySize = maxZoom - minZoom;

        for (int i = 0; i < zoomValuesArraySize; i++)
        {
            // Yields the values from minZoom up to below maxZoom, e.g. 16 and 32 give 16 to 31. If
            // maxZoom is not above minZoom, the loop never runs and the Inspector array is kept.
            zoomValues = System.Linq.Enumerable.Range(minZoom, zoomValuesArraySize).ToArray();
        }

        // Throws if the zoom array is empty.
        cam.orthographicSize = zoomValues[0];

        // The edges are the sprite's centre plus or minus half its world-space size. For example,
        // a sprite centred at x 0 and 100 units wide spans -50 to 50.
        mapMinX = mapRenderer.transform.position.x - mapRenderer.bounds.size.x / 2f;
        mapMaxX = mapRenderer.transform.position.x + mapRenderer.bounds.size.x / 2f;
        mapMinY = mapRenderer.transform.position.y - mapRenderer.bounds.size.y / 2f;
        mapMaxY = mapRenderer.transform.position.y + mapRenderer.bounds.size.y / 2f;


    }

    private void Update()
    {

        FollowPlayer();
        PanCamera();
        ZoomCamera();

    }

    private void PanCamera()
    {
        Vector3 position = transform.position;

        // Only the sign of each axis is used, so panning speed does not depend on how far the axis
        // is pushed. Keyboard panning is not clamped to the map.
        if (Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0)
        {
            if (Input.GetAxisRaw("Horizontal") > 0)
            {
                position.x += speed * Time.deltaTime;
            }
            if (Input.GetAxisRaw("Horizontal") < 0)
            {
                position.x += -speed * Time.deltaTime;
            }
            if (Input.GetAxisRaw("Vertical") > 0)
            {
                position.y += speed * Time.deltaTime;
            }
            if (Input.GetAxisRaw("Vertical") < 0)
            {
                position.y += -speed * Time.deltaTime;
            }

            transform.position = position;

        }

        if (Input.GetMouseButtonDown(0))
        {
            followingPlayer = false;
            // The grab point is stored in world space at the moment of the press.
            dragOrigin = cam.ScreenToWorldPoint(Input.mousePosition);
        }

        if (Input.GetMouseButton(0))
        {
            followingPlayer = false;
            // The camera moves by the gap between the grab point and the current cursor point,
            // which keeps the grabbed spot under the cursor.
            Vector3 difference = dragOrigin - cam.ScreenToWorldPoint(Input.mousePosition);
            cam.transform.position = ClampCamera(cam.transform.position + difference);
        }

    }

    private void ZoomCamera()
    {

        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {

            // GetUpperBound(0) is the last index, so scrolling up stops at the largest value.
            if (zoomValueIndex != zoomValues.GetUpperBound(0))
            {
                if (followingPlayer == true)
                {
                    // Following is cleared and then restored around the step, so the flag ends as
                    // it started.
                    followingPlayer = false;
                    zoomValueIndex++;

                    cam.transform.position = ClampCamera(cam.transform.position);

                    followingPlayer = true;
                }
                else
                {

                    zoomValueIndex++;
                    cam.transform.position = ClampCamera(cam.transform.position);
                }

            }

        }
        else if (Input.GetAxis("Mouse ScrollWheel") < 0 && zoomValueIndex != zoomValues.GetLowerBound(0))
        {
            if (followingPlayer == true)
            {
                followingPlayer = false;
                zoomValueIndex--;
                cam.transform.position = ClampCamera(cam.transform.position);
                followingPlayer = true;
            }
            else
            {

                zoomValueIndex--;
                cam.transform.position = ClampCamera(cam.transform.position);

            }
        }

        if (Input.GetKeyDown(KeyCode.Z))
        {
            zoomOrigin = cam.ScreenToWorldPoint(Input.mousePosition);

        }

        // Holding Z steps the index once per frame, not once per press. With 16 values, the top is
        // reached after 15 frames.
        if (Input.GetKey(KeyCode.Z))
        {
            if (zoomValueIndex < zoomValues.GetUpperBound(0))
            {
                if (followingPlayer == true)
                {
                    followingPlayer = false;
                    zoomValueIndex++;
                    followingPlayer = true;
                }
                else
                {
                    zoomValueIndex++;
                }
            }

            // This prints the array length plus the index. For example, 16 values at index 3 print
            // 19.
            print(zoomValues.Length + zoomValueIndex);

        }

        // Holding X steps down once per frame. Only the non-following branch clamps the position.
        if (Input.GetKey(KeyCode.X))
        {
            if (zoomValueIndex > zoomValues.GetLowerBound(0))
            {
                if (followingPlayer == true)
                {
                    followingPlayer = false;
                    zoomValueIndex--;
                    followingPlayer = true;
                }
                else
                {
                    zoomValueIndex--;
                    cam.transform.position = ClampCamera(cam.transform.position);
                }
            }
        }

        // The chosen value drives the pixel-perfect camera's pixels per unit. It is copied into
        // PPU so it shows in the Inspector.
        pixelCam.assetsPPU = zoomValues[zoomValueIndex];
        PPU = pixelCam.assetsPPU;

    }

    private void FollowPlayer()
    {

        // F toggles following only while the left button is up, because dragging forces following
        // off.
        if (Input.GetKeyDown(KeyCode.F) && Input.GetMouseButton(0) == false)
        {

            followingPlayer = !followingPlayer;

        }

        if (followingPlayer == true)
        {
            // The camera keeps its own z so it stays in front of the scene. Parenting it to the
            // player makes it move with the player from then on.
            Vector3 followPlayer = new Vector3(player.position.x, player.position.y, this.transform.position.z);
            this.transform.position = followPlayer;
            this.transform.parent = player.transform;
        }
        else
        {
            // Unparenting leaves the camera at its current world position.
            this.transform.parent = null;
        }

    }

    /// <summary>
    /// Half the view height is orthographicSize, and half the width is that times aspect. For
    /// example, size 5 with aspect 16/9 gives about 8.89, so on a map spanning -50 to 50 the centre
    /// x stays between about -41.11 and 41.11.
    /// </summary>
    Vector3 ClampCamera(Vector3 targetPosition)
    {
        float camHeight = cam.orthographicSize;
        float camWidth = cam.orthographicSize * cam.aspect;

        float minX = mapMinX + camWidth;
        float maxX = mapMaxX - camWidth;
        float minY = mapMinY + camHeight;
        float maxY = mapMaxY - camHeight;

        float newX = Mathf.Clamp(targetPosition.x, minX, maxX);
        float newY = Mathf.Clamp(targetPosition.y, minY, maxY);

        return new Vector3(newX, newY, targetPosition.z);

    }

}
