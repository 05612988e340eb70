/// <summary>
/// Declares three things: a drawing interface with move, curve, close, stroke, fill, line-width,
/// font-string and path-text calls; an image reader that takes an int and a Stream and returns a
/// bool; and a blip-type enum. The enum's values jump from 7 to 17, so a cast from 8 through 16
/// yields a value with no name.
/// </summary>
internal interface ITextDrawer
{
    void MoveTo(float param0, float param1);
    void ClosePath();
    void CurveTo(float param0, float param1, float param2);
    void Stroke();
    void Fill();
    void SetLineWidth(float param0);
    void DrawFontString(FontFace param0, string param1, float param2, System.Drawing.FontStyle param3, ActionType param4, float param5, string param6);
    void DrawFontStringShort(FontFace param0, string param1, float param2, System.Drawing.FontStyle param3, ActionType param4, string param5, string param6);
    void DrawPathText(float param0, float param1, ImageNode param2, string param3);
}
internal interface IImageStreamReader
{
    bool ReadImage(int param0, System.IO.Stream param1);
}
internal enum BlipType : int
{
    MsoblipError = 0,
    MsoblipUnknown = 1,
    MsoblipEmf = 2,
    MsoblipWmf = 3,
    MsoblipPict = 4,
    MsoblipJpeg = 5,
    MsoblipPng = 6,
    MsoblipDib = 7,
    MsoblipTiff = 17,
    MsoblipCmykjpeg = 18,
}
