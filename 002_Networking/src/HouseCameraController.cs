/*
 * Pans the house camera sideways from finger gestures and turns taps on doors into location
 * changes. A drag moves the camera directly with the finger, while a swipe starts the Swipe
 * coroutine, which keeps moving it at a speed that decays from maxSpeed. Both paths skip any step
 * that would take the camera's x outside the current location's left and right bounds, and both do
 * nothing while Locked is set. Handlers are attached in OnEnable and detached in OnDisable, so a
 * disabled controller gets no gestures.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HouseCameraController : CameraController 
{
    public Camera guiGamera;

    public float moveKoef = 0.005f;
    public float damping = 0.2f;
    public float maxSpeed;

    Vector2 lastPosition;
    bool isSlipping;
    float deltaMoving;
    float speed;
    
    //Subscribes to events of when user input with finger on the screen
    protected void OnEnable()
    {
        FingerGestures.OnDragMove += FingerGestures_OnDragMove;
        FingerGestures.OnDragBegin += FingerGestures_OnDragBegin;
        FingerGestures.OnDragEnd += FingerGestures_OnDragEnd;
        FingerGestures.OnSwipe += FingerGestures_OnSwipe;
        FingerGestures.OnTap += FingerGestures_OnTap;
    }

    //Unsubscribes to events of when user input with finger on the screen
    protected void OnDisable()
    {
        FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
        FingerGestures.OnDragBegin -= FingerGestures_OnDragBegin;
        FingerGestures.OnDragEnd -= FingerGestures_OnDragEnd;
        FingerGestures.OnSwipe -= FingerGestures_OnSwipe;
        FingerGestures.OnTap -= FingerGestures_OnTap;
    }

    //Change current room when corresponding door was tapped
    private void FingerGestures_OnTap(Vector2 fingerPos, int tapCount)
    {
        // The tap is cast through the scene camera, not the GUI camera, so only scene colliders
        // such as doors can be hit.
        Ray ray = targetCamera.ScreenPointToRay(fingerPos);
        var hitInfo = new RaycastHit();

        if (Physics.Raycast(ray, out hitInfo))
        {
            Door door = hitInfo.transform.GetComponent<Door>();

            if (door != null && !Locked)
            {
                LocationManager.ChangeLocation(door.roomName);
            }
        }
    }

    //Locks camera swiping if user trying to drag element from slots
    private void FingerGestures_OnDragBegin(Vector2 fingerPos, Vector2 startPos)
    {
        // Setting speed to 0 ends a running Swipe coroutine at its next loop check, so touching
        // the screen stops any glide.
        speed = 0;

        Ray ray = guiGamera.ScreenPointToRay(fingerPos);
        var hitInfo = new RaycastHit();

        if (Physics.Raycast(ray, out hitInfo))
        {
            // Locked is set when the GUI ray hits a collider with no DropTransferer; a hit on a
            // DropTransferer, or no hit at all, leaves swiping enabled.
            if(hitInfo.transform.GetComponent<DropTransferer>() == null)
                Locked = true;
        }

        lastPosition = fingerPos;
    }

    //Unlocks camera swiping
    private void FingerGestures_OnDragEnd(Vector2 fingerPos)
    {
        if (Locked)
        {
            Locked = false;
        }
    }

    //Performs swiping on certain velocity
    private void FingerGestures_OnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        if (Locked)
        {
            return;
        }

        // Only the sign of deltaMoving matters here because Swipe normalizes it; for Up or Down
        // swipes deltaMoving keeps its last value.
        if (direction == FingerGestures.SwipeDirection.Right)
        {
            deltaMoving = lastPosition.x * -velocity;
        }

        if (direction == FingerGestures.SwipeDirection.Left)
        {
            deltaMoving = lastPosition.x * velocity;
        }

        // Each swipe stops a previous one still running and starts again from maxSpeed.
        StopCoroutine("Swipe");
        StartCoroutine("Swipe");
    }

    IEnumerator Swipe()
    {
        speed = maxSpeed;

        while (speed > 0)
        {
            // Speed falls by damping per second, so maxSpeed 1 with damping 0.2 glides for about 5
            // seconds; each frame moves speed units, not speed per second.
            speed -= Time.deltaTime * damping;
            Vector3 direction = new Vector3(deltaMoving, 0, 0);

            if (this.targetTransform.position.x + (direction.normalized * speed).x > Game.CurrentLocation.LeftBound)
            {
                if (this.targetTransform.position.x + (direction.normalized * speed).x < Game.CurrentLocation.RightBound)
                {
                    this.targetTransform.Translate(direction.normalized * speed);
                }
            }
            yield return null;
        }
    }

    private void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
    {
        if (Locked)
        {
            return;
        }

        // Finger motion right of 100 pixels gives -100 * 0.005 = -0.5 units, so the camera moves
        // opposite to the finger.
        deltaMoving = lastPosition.x - fingerPos.x;
        deltaMoving *= moveKoef;
        if (this.targetTransform.position.x + deltaMoving > Game.CurrentLocation.LeftBound)
        {
            if (this.targetTransform.position.x + deltaMoving < Game.CurrentLocation.RightBound)
            {
                this.targetTransform.Translate(deltaMoving, 0, 0);
            }
        }

        // lastPosition is not updated while Locked, so it stays at the drag's start point.
        lastPosition = fingerPos;
    }

}
