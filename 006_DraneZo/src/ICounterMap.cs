/// <summary>
/// Read-only view of a named, titled and labelled counter set. Per-int lookups return count, index,
/// offset, length, width, height and depth, pair counts take two keys, and a nested dictionary maps
/// ints to int-to-int maps.
/// </summary>
internal interface ICounterMap
{
    string GetName();
    string GetTitle();
    System.Collections.Generic.List<string> GetLabels();
    string GetDescription();
    rvz GetInfo();
    int GetCount(int p0);
    int GetIndex(int p0);
    int GetOffset(int p0);
    int GetLength(int p0);
    int GetWidth(int p0);
    int GetHeight(int p0);
    int GetDepth(int p0);
    int GetPairCount(int p0, int p1);
    int[] GetValues();
    bool IsComplete();
    System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>> GetNestedMap();
}
