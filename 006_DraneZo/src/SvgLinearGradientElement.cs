using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGLinearGradientElement")]
[Scope(ElementKind.Gradient)]
internal sealed class SvgLinearGradientElement
    : SvgGradientElement
{
	private AnimatedLength x1;
	private AnimatedLength y1;
	private AnimatedLength x2;
	private AnimatedLength y2;
	
	[Tag("x1")]
	public LengthBinder X1
	{
		get
		{
			if (this.x1 == null)
			{
				// Each length is created on first access and cached, so later reads share the same
				// animated value.
				this.x1 = new AnimatedLength((SvgElement)this, StringDecoder2.GetString(1580455716));
			}
			return this.x1.GetTypedValue();
		}
	}

	[Tag("y1")]
	public LengthBinder Y1
	{
		get
		{
			if (this.y1 == null)
			{
				this.y1 = new AnimatedLength((SvgElement)this, StringDecoder2.GetString(1580455743));
			}
			return this.y1.GetTypedValue();
		}
	}

	[Tag("x2")]
	public LengthBinder X2
	{
		get
		{
			if (this.x2 == null)
			{
				// x2 alone is built with a second string argument, unlike the other three
				// coordinates.
				this.x2 = new AnimatedLength((SvgElement)this, StringDecoder2.GetString(1580695955), StringDecoder2.GetString(1580700873));
			}
			return this.x2.GetTypedValue();
		}
	}

	[Tag("y2")]
	public LengthBinder Y2
	{
		get
		{
			if (this.y2 == null)
			{
				this.y2 = new AnimatedLength((SvgElement)this, StringDecoder2.GetString(1580453909));
			}
			return this.y2.GetTypedValue();
		}
	}
}
