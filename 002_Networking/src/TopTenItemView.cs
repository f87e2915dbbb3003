using UnityEngine;

/// <summary>
/// Item to show info about one pet in top10
/// </summary>
public class TopTenItemView : UIListItem
{
    /// <summary>
    /// Number in top10/
    /// </summary>
    public SpriteText number;
    /// <summary>
    /// pet level
    /// </summary>
    public SpriteText level;
    /// <summary>
    /// pet name
    /// </summary>
    public SpriteText nickname;
    /// <summary>
    /// game results
    /// </summary>
    public SpriteText score;

    /// <summary>
    /// Setting item info
    /// </summary>
    /// <param name="petPosition">number in top10</param>
    /// <param name="petLevel">pet level</param>
    /// <param name="petName">pet name</param>
    /// <param name="petScore">game results</param>
    public void SetText(int petPosition, int petLevel, string petName, int petScore)
    {
        nickname.Text = petName;
        score.Text = string.Format("Результат: {0}", petScore);
        level.Text = petLevel.ToString();

        number.Text = petPosition.ToString();
        // Resets to the default size each call, because list items can be reused.
        number.SetCharacterSize(38);

        // The position label shrinks as the score grows: over 9999 gives 30, over 99999 gives 25,
        // over 999999 gives 22, over 9999999 gives 20. Later checks overwrite earlier ones, so the
        // highest threshold passed wins.
        if (petScore > 9999)
        {
            number.SetCharacterSize(30);
        }
        if (petScore > 99999)
        {
            number.SetCharacterSize(25);
        }
        if (petScore > 999999)
        {
            number.SetCharacterSize(22);
        }
        if (petScore > 9999999)
        {
            number.SetCharacterSize(20);
        }
    }
}
