namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists emphasis mark positions: Above 0, Below 1, Right 2, Left 3.
    /// </summary>
    internal enum TextEmphasisPosition
    {
        Above,
        Below,
        Right,
        Left,
    }
}
