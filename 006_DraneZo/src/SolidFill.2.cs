/*
 * Solid fill whose color is resolved on each call: the key from bwoj() is looked up through the
 * factory and the result cast to Color.
 */
using System.Drawing;

internal sealed class SolidFill : ContextProvider<ISettingsHolder>, IColorProvider, BrushPaint
{
	private readonly IObjectFactory2 factory;

	public FillKind Type => FillKind.Solid;

	public SolidFill(IObjectFactory2 factory, ISettingsHolder settings)
		: base(settings)
	{
		this.factory = factory;
	}

	public Color __ncea98ab1ae1a170a2f4011c2()
	{
		return (Color)factory.Get(bwoj().__ncea98ab1ae1a170a2f4011c2());
	}
}
