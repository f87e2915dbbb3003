using System;

/// <summary>
/// Facebook access token.
/// </summary>
public class FBTokenEventArgs : EventArgs
{
    public FBTokenEventArgs(string token)
    {
        Token = token;
    }

    public string Token { get; private set; }
}
