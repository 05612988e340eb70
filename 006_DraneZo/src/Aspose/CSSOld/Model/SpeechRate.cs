namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists speech rates; absolute XSlow to XFast are 0 to 4, relative Faster 5, Slower 6.
    /// </summary>
    internal enum SpeechRate
    {
        XSlow,
        Slow,
        Medium,
        Fast,
        XFast,
        Faster,
        Slower,
    }
}
