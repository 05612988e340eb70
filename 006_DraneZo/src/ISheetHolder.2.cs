/// <summary>
/// COM-visible holder that exposes a read-only style sheet node as Sheet.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal interface ISheetHolder
{
    IStyleSheetNode Sheet { get; }
}
