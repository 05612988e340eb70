/// <summary>
/// Makes a typed brush resource from a color, a node context and an opacity; TryGetSize returns its
/// size through an out parameter.
/// </summary>
internal interface IBrushFactory
{
    ITypedResource CreateBrush(System.Drawing.Color color, NodeContext context, float opacity);
    bool TryGetSize(out System.Drawing.SizeF size);
}
