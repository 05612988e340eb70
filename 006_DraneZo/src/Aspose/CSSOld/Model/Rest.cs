namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Orders rest strengths from XWeak at 0 up to XStrong at 4.
    /// </summary>
    internal enum Rest
    {
        XWeak,
        Weak,
        Medium,
        Strong,
        XStrong,
    }
}
