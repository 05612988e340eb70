/*
 * Exposes a linear gradient's x1, y1, x2 and y2 lengths. Each getter creates its length proxy on
 * first read, caches it in a field and returns the proxy's current value.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exclude]
[SerialName("SVGLinearGradientElement")]
[Provider(ProviderKind.Dom)]
internal sealed class SvgLinearGradientElement : SvgElementBase
{
	private SvgLengthProxy x1;
	private SvgLengthProxy y1;
	private SvgLengthProxy x2;
	private SvgLengthProxy y2;

	[SerialName("x1")]
	public SvgLength X1
	{
		get
		{
			if (x1 == null)
			{
				x1 = new SvgLengthProxy(this, StringDecoder.Decode(-1298012121));
			}
			return x1.GetValue();
		}
	}

	[SerialName("y1")]
	public SvgLength Y1
	{
		get
		{
			if (y1 == null)
			{
				y1 = new SvgLengthProxy(this, StringDecoder.Decode(-1298012116));
			}
			return y1.GetValue();
		}
	}

	[SerialName("x2")]
	public SvgLength X2
	{
		get
		{
			if (x2 == null)
			{
				// Unlike the other three, the x2 proxy is built with a second decoded argument.
				x2 = new SvgLengthProxy(this, StringDecoder.Decode(-1297766330), StringDecoder.Decode(-1297760856));
			}
			return x2.GetValue();
		}
	}

	[SerialName("y2")]
	public SvgLength Y2
	{
		get
		{
			if (y2 == null)
			{
				y2 = new SvgLengthProxy(this, StringDecoder.Decode(-1298011306));
			}
			return y2.GetValue();
		}
	}
}
