using UnityEngine;

/// <summary>
/// Derived from this class to implement a centroid gesture recognizer.
/// Uses the Template Method design pattern.
/// </summary>
public abstract class AveragedGestureRecognizer : GestureRecognizer
{
    public int RequiredFingerCount = 1;

	private Vector2 startPos = Vector2.zero;
	private Vector2 pos = Vector2.zero;

    protected AveragedGestureRecognizer()
	{
	}
   
	protected override int GetRequiredFingerCount()
	{
        return RequiredFingerCount;
    }

    public Vector2 StartPosition
    {
        get { return startPos; }
        protected set { startPos = value; }
    }

    public Vector2 Position
    {
        get { return pos; }
        protected set { pos = value; }
    }
}
