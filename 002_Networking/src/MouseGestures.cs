/*
 * Feeds mouse buttons into the finger gesture framework. Each finger index is treated as a mouse
 * button number, up to maxMouseButtons, and every finger reports the current mouse position.
 */
using UnityEngine;


public class MouseGestures : FingerGestures
{
    public int maxMouseButtons = 3;

    protected override void Start()
    {
        base.Start();
    }

    public override int MaxFingers
    {
        get { return maxMouseButtons; }
    }

    protected override FingerPhase GetPhase( Finger finger )
    {
        int index = finger.Index;

		// For each button: Began on the frame it goes down, Stationary while held if the pointer
		// moved less than one unit since the finger's last position (squared distance under 1),
		// Moved otherwise, Ended on the frame it is released, and None when idle.
		if( Input.GetMouseButton( index ) )
		{
			if( Input.GetMouseButtonDown( index ) )
				return FingerPhase.Began;
			else
			{
				// the mouse has been moved since our last update?
				if( ( GetPosition( finger ) - finger.Position ).sqrMagnitude < 1f )
					return FingerPhase.Stationary;
				else
					return FingerPhase.Moved;
			}
		}
		else if( Input.GetMouseButtonUp( index ) )
			return FingerPhase.Ended;

		// no input
		return FingerPhase.None;
    }

	protected override Vector2 GetPosition( Finger finger )
	{
		return Input.mousePosition;
	}
}
