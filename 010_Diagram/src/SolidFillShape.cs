/*
 * Holds the color of a fill node tagged with the Solid fill kind; a null color is rejected both
 * when the node is built and on any later set.
 */
using System;

internal sealed class SolidFillShape : MarkupNode
{
	private ArgbColor color;

	public SolidFillShape(ArgbColor color)
		: base(FillKind.Solid)
	{
		SetShape(color);
	}

	public ArgbColor GetShape()
	{
		return color;
	}

	public void SetShape(ArgbColor color)
	{
		if (color == (ArgbColor)null)
		{
			throw new System.ArgumentNullException(StringTable.GetString2(-231427341));
		}
		this.color = color;
	}
}
