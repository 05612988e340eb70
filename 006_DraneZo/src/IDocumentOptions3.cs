/// <summary>
/// Exposes named, described and tagged options with an owner, seven int-to-int mapping operations,
/// a Combine of two ints, raw values, a readiness check and a nested int lookup table.
/// </summary>
internal interface IDocumentOptions3
{
    string GetName();
    string GetDescription();
    System.Collections.Generic.List<string> GetTags();
    string GetLabel();
    OwnerInfo GetOwner();
    int Translate(int value);
    int Offset(int value);
    int Shift(int value);
    int Rotate(int value);
    int Mirror(int value);
    int Wrap(int value);
    int Clamp(int value);
    int Combine(int first, int second);
    int[] GetValues();
    bool IsReady();
    System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>> GetLookupTable();
}
