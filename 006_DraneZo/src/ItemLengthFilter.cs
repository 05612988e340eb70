/*
 * Accepts a state when its style's dmla() value is at most ghzl().
 */
using DraneZo;
using DraneZo.Text;

internal sealed partial class ItemLengthFilter : ItemFilter
{
    public override bool Accepts(IDocumentState state)
    {
        return ((state.GetStyle().dmla()) <= (ghzl()));
    }
}
