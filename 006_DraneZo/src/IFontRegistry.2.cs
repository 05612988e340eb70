/// <summary>
/// Registry contract to add, remove, update or clear IFontInfo entries; Add also takes a bool.
/// </summary>
internal interface IFontRegistry
{
    void Add(IFontInfo p0, bool p1);
    void Remove(IFontInfo p0);
    void Update(IFontInfo p0);
    void Clear();
}
