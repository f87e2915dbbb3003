using UnityEngine;

/// <summary>
/// A medal slot of the medals panel, highlighted while its medal is selected.
/// </summary>
public class MedalItemView : MonoBehaviour
{
    public GameObject highlight;

    public Medal Medal { get; set; }

    public void Highlight(bool on)
    {
        highlight.SetActiveRecursively(on);
    }
}
