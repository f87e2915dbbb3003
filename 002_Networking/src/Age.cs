/// <summary>
/// Age band of a pet, ten levels each; the value is (Level - 1) / 10.
/// </summary>
public enum Age
{
    Kid,
    Teen,
    Adult
}
