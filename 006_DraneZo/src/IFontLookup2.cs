/// <summary>
/// Finds a FontDescriptor5 by font name.
/// </summary>
internal interface IFontLookup2
{
    FontDescriptor5 FindFont(string name);
}
