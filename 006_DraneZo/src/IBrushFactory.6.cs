/// <summary>
/// Turns a brush definition into a brush handle.
/// </summary>
interface IBrushFactory
{
    BrushHandle CreateBrush(BrushDefinition definition);
}
