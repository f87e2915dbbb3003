using System;
using UnityEngine;

//Class for storing event args of users input
public class InputEventArgs : System.EventArgs
{
    /// <summary>
    /// Finger or mouse input position plus the button number.
    /// </summary>
    public InputEventArgs(Vector2 inputPosition, int mouseButton)
    {
        this.InputPosition = inputPosition;
        this.MouseButton = mouseButton;
    }

    //Store event input pos and finger or mouse button
    public Vector2 InputPosition
    {
        get;
        private set;
    }

    public int MouseButton
    {
        get;
        private set;
    }
}
