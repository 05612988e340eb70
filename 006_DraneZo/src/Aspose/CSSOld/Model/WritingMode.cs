namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists writing modes; HorizontalTb is 0, then VerticalRl and VerticalLr.
    /// </summary>
    internal enum WritingMode
    {
        HorizontalTb,
        VerticalRl,
        VerticalLr,
    }
}
