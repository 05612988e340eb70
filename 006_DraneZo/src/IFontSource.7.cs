/// <summary>
/// COM-visible font source with family, style and file names, a stream, size, name info, and ascent
/// and descent computed for a given size.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Binding(DomVersion.Level3)]
internal interface IFontSource {
    string GetFamilyName();
    string GetStyleName();
    string GetFileName();
    System.IO.Stream GetStream();
    float GetSize();
    FontNameInfo GetName();
    float GetAscent(float size);
    float GetDescent(float size);
}
