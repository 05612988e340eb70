/// <summary>
/// Declares a receiver overloaded for render items and CSS font-face rules.
/// </summary>
internal interface IRenderItemReceiver
{
    void Receive(RenderItem param0);
    void Receive(ICSSFontFaceRule param0);
}
