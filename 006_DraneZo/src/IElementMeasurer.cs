/// <summary>
/// Measures a document node against an available width, returning width, height, an svo parts array
/// and an overflow flag through out parameters.
/// </summary>
internal interface IElementMeasurer
{
    /// <summary>
    /// allowSplit is the one input MeasureElementBasic does not take.
    /// </summary>
    void MeasureElement(IDocumentNode3 node, rwk context, double availableWidth, out double width, out double height, out svo[] parts, out bool overflow, bool allowSplit);

    void MeasureElementBasic(IDocumentNode3 node, rwk context, double availableWidth, out double width, out double height, out svo[] parts, out bool overflow);
}
