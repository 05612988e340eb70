namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists emphasis mark fills and shapes, None at 0 through Sesame at 7.
    /// </summary>
    internal enum TextEmphasisStyle
    {
        None,
        Filled,
        Open,
        Dot,
        Circle,
        DoubleCircle,
        Triangle,
        Sesame,
    }
}
