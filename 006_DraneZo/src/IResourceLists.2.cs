/// <summary>
/// Returns the font items and the XObject entries as arrays.
/// </summary>
internal interface IResourceLists
{
    Item[] GetFonts();

    ChildEntry[] GetXObjects();
}
