/// <summary>
/// Extends PowerView with three public SpriteText labels, named red, green and blue.
/// </summary>
public class BattlePowerView : PowerView
{
    public SpriteText redLabel;
    public SpriteText greenLabel;
    public SpriteText blueLabel;
}
