/// <summary>
/// Button sets of the confirm dialog.
/// </summary>
public enum MessageBoxButtons
{
    Ok,
    Cancel,
    YesNo
}
