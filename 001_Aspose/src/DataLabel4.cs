/// <summary>
/// Data-label element that sets vfo to an ElementRenderer of BrushKind.DataLabel over the given
/// chart element.
/// </summary>
internal sealed class DataLabel4 : aqk
{
    public DataLabel4(ChartElement file, DataPoint commandSet)
        : base(commandSet)
    {
        vfo = new ElementRenderer(file, BrushKind.DataLabel);
    }
}
