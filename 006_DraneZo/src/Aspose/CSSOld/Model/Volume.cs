namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Orders volume levels from Silent at 0 up to XLoud at 5.
    /// </summary>
    internal enum Volume
    {
        Silent,
        XSoft,
        Soft,
        Medium,
        Loud,
        XLoud,
    }
}
