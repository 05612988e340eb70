/// <summary>
/// Font description with limited JsAccess: family and PostScript names, a urs style, a ushort
/// weight and an embedded flag.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Limited)]
internal interface IFontDescriptor
{
    string GetFamilyName();
    urs GetStyle();
    string GetPostScriptName();
    ushort GetWeight();
    bool IsEmbedded();
}
