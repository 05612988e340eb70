/*
 * SVG symbol element exposing viewBox and preserveAspectRatio. Each attribute wrapper is created
 * on first read and then reused, and each property returns the wrapper's value cast to the
 * expected type.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGSymbolElement")]
[Priority(PriorityLevel.High)]
internal sealed class SvgSymbol : SvgGraphicsElement, ISvgFitElement
{
	private SvgAttribute viewBox;

	private AspectRatioAttribute preserveAspectRatio;

	public ViewBoxAttribute ViewBox
	{
		get
		{
			if (viewBox == null)
			{
				viewBox = new SvgAttribute(this, StringTable5.Lookup(-844923615));
			}
			return (ViewBoxAttribute)viewBox.__n239081240f4a52041fe794af();
		}
	}

	public AspectRatio PreserveAspectRatio
	{
		get
		{
			if (preserveAspectRatio == null)
			{
				preserveAspectRatio = new AspectRatioAttribute(this);
			}
			return (AspectRatio)preserveAspectRatio.__n239081240f4a52041fe794af();
		}
	}
}
