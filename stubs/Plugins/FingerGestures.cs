// Stands in for the FingerGestures plug-in: the gesture events, fingers and the recognizer base.
using System;
using UnityEngine;

/// <summary>
/// Gesture events. Nothing is recognized here: the host raises them with RaiseSwipe and RaiseTap.
/// </summary>
public abstract class FingerGestures : MonoBehaviour
{
    public enum SwipeDirection
    {
        Right,
        Left,
        Up,
        Down,
        None
    }

    public enum FingerPhase
    {
        None,
        Began,
        Moved,
        Stationary,
        Ended
    }

    public class Finger
    {
        public int Index;
        public Vector2 Position;
    }

    public interface IFingerList
    {
    }

    public static event Action<Vector2, Vector2> OnDragBegin;
    public static event Action<Vector2, Vector2> OnDragMove;
    public static event Action<Vector2> OnDragEnd;
    public static event Action<Vector2, SwipeDirection, float> OnSwipe;
    public static event Action<Vector2, int> OnTap;
    public static event Action OnFingersUpdated;

    /// <summary>
    /// Never assigned here, so it is always null, unlike FingerGestures, which gives the list of
    /// fingers touching the screen.
    /// </summary>
    public static IFingerList Touches { get; }

    public abstract int MaxFingers { get; }

    protected virtual void Start()
    {
    }

    protected abstract FingerPhase GetPhase(Finger finger);

    protected abstract Vector2 GetPosition(Finger finger);

    public static void RaiseSwipe(Vector2 startPos, SwipeDirection direction, float velocity)
    {
        if (OnSwipe != null)
        {
            OnSwipe(startPos, direction, velocity);
        }
    }

    public static void RaiseTap(Vector2 position, int tapCount)
    {
        if (OnTap != null)
        {
            OnTap(position, tapCount);
        }
    }
}

public abstract class GestureRecognizer : MonoBehaviour
{
    protected abstract int GetRequiredFingerCount();

    protected virtual void Start()
    {
    }
}
