/// <summary>
/// Extends IPropertyAccessor with a count, entries by index, a four-argument Register and
/// GetValues.
/// </summary>
internal interface IPropertyStore : IPropertyAccessor
{
    int GetCount();
    void Register(string p0, string p1, string p2, hut p3);
    mfx GetEntry(int p0);
    td<object> GetValues(bool p0);
}
