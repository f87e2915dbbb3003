/*
 * Base for gestures that need several fingers: it keeps one start position and one current
 * position per required finger. Start sizes both arrays from GetRequiredFingerCount, and
 * OnFingerCountChanged resizes them.
 */
using UnityEngine;

/// <summary>
/// Derived from this class to implement a multi-finger gesture recognizer.
/// Uses the Template Method design pattern.
/// </summary>
public abstract class MultiFingerGestureRecognizer : GestureRecognizer
{
    private Vector2[] startPos;
    private Vector2[] pos;

    protected MultiFingerGestureRecognizer()
    {        
    }

    /// <summary>
    /// new hides the base class's single-position members with these per-finger arrays.
    /// </summary>
    protected new Vector2[] StartPosition {
        get { return startPos; }
        set { startPos = value; }
    }

    protected new Vector2[] Position {
        get { return pos; }
        set { pos = value; }
    }

    protected override void Start()
    {
        base.Start();

        // The arrays stay null until Start runs, so GetPosition called earlier throws.
        OnFingerCountChanged(GetRequiredFingerCount());
    }

    protected void OnFingerCountChanged(int fingerCount)
    {
        // New arrays discard any stored positions and keep both arrays the same length.
        this.StartPosition = new Vector2[fingerCount];
        this.Position = new Vector2[fingerCount];
    }

    public int RequiredFingerCount
    {
        get { return this.GetRequiredFingerCount(); }
    }
    
    /// <summary>
    /// index runs from 0 to the required finger count minus one.
    /// </summary>
    public Vector2 GetPosition(int index)
    {
        return pos[index];
    }

    public Vector2 GetStartPosition(int index)
    {
        return startPos[index];
    }
}
