/*
 * Scriptable SVG anchor element that exposes href and target as animated strings.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGAElement")]
[Scope(ElementKind.Graphics)]
internal sealed class SvgAnchorElement : SvgGraphicsElement, IHyperlinkElement
{
	private AnimatedStringValue href;

	private AnimatedStringValue target;

	public SvgAnimatedString Href
	{
		get
		{
			// The wrapper is created on first read and reused after that, so every later access
			// goes through the same object; target works the same way.
			if (href == null)
			{
				href = new AnimatedStringValue(this, StringDecoder2.GetString(1580670134), null, StringDecoder2.GetString(1580336679));
			}
			return href.GetTypedValue();
		}
	}

	[Tag("target")]
	public SvgAnimatedString Target
	{
		get
		{
			if (target == null)
			{
				target = new AnimatedStringValue(this, StringDecoder2.GetString(1580434782));
			}
			return target.GetTypedValue();
		}
	}
}
