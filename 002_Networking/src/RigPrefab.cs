/// <summary>
/// Pair of prefab names for one body: a regular prefab and a young variant.
/// </summary>
public class RigPrefab
{
    public string Prefab { get; set; }

    public string PrefabYoung { get; set; }
}
