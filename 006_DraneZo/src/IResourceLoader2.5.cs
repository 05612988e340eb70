internal interface IResourceLoader2
{
/// <summary> Builds font path. </summary>
string GetFullPath(string fontName);
/// <summary> Gets the Byte array of the font </summary>
byte[] ReadBytes(string fontName);
/// <summary> Gets the Byte array of the font </summary>
[Cascade(true)]
byte[] ReadCachedBytes(string fontName);
/// <summary>
/// FontStyle is a flags enum, so Bold and Italic can be passed combined.
/// </summary>
FontHandle CreateFont(string fontPath, float size, System.Drawing.FontStyle style);
} // END interface
