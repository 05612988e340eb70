namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists white space collapse modes: Collapse 0, Preserve 1, PreserveBreaks 2.
    /// </summary>
    internal enum TextSpaceCollapse
    {
        Collapse,
        Preserve,
        PreserveBreaks,
    }
}
