/// <summary>
/// Supplies font info and a float size, and opens a font file stream from a path.
/// </summary>
internal interface IFontSource
{
    fza GetFontInfo();
    float GetSize();
    System.IO.Stream OpenFontFile(string path);
}
