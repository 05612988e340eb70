/// <summary>
/// Reports a font's family and style names and its file as ElementFlags2.
/// </summary>
internal interface IFontInfo
{
    //
    // Instance methods
    //
    string GetFamilyName();

    string GetStyleName();

    ElementFlags2 GetFontFile();
}
