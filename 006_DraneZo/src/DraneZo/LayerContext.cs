/*
 * Layer context whose AssignLayer accepts a label and does nothing.
 */
namespace DraneZo;

internal sealed class LayerContext : ContextBase2
{
	public void AssignLayer(PositionedLabel label)
	{
	}
}
