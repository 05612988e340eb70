namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Gives relative font size steps: Larger is 0 and Smaller is 1.
    /// </summary>
    internal enum RelativeFontSize
    {
        Larger,
        Smaller,
    }
}
