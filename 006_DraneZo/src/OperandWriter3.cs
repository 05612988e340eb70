/// <summary>
/// Writes the context node's colour to the state's output. It uses the node's own colour if it has
/// one. Otherwise, when entry 2 is set, it writes the palette colour for the node's index, and if
/// not, it writes the raw index.
/// </summary>
internal sealed class OperandWriter3 : GuardedOperation
{
    protected override void Execute()
    {
        NodeWrapper3 node = GetContext() as NodeWrapper3;
        if (!node.HasColor())
        {
            if (!GetState().bcrz((EntryKey)2))
            {
                GetState().bcri().gqzq(node.GetIndex());
                return;
            }
            GetState().bcri().gqzv(PaletteColors.GetColor(node.GetIndex()));
            return;
        }
        GetState().bcri().gqzv(node.GetColor());
    }
}
