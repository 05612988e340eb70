namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists justification methods, Auto at 0 through Kashida at 6.
    /// </summary>
    internal enum TextJustify
    {
        Auto,
        None,
        InterWord,
        InterIdeograph,
        InterCluster,
        Distribute,
        Kashida,
    }
}
