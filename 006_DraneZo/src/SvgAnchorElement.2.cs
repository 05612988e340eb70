/*
 * SVG anchor element whose href and target attributes are created lazily. Each attribute object is
 * built on first access and then reused for every later read.
 */
using System.Runtime.InteropServices;

[ComVisible(true), Scriptable, DomName("SVGAElement"), Priority(PriorityLevel.High)]
internal sealed class SvgAnchorElement : SvgGraphicsElement, ISvgAnchor
{
	private AttributeValue3 href;

	private AttributeValue3 target;

	public AnimatedString Href
	{
		get
		{
			// The href uses the four-argument constructor with null as its third argument. Target
			// passes only a name.
			if (this.href == null)
			{
				this.href = new AttributeValue3(this, StringTable5.Lookup(-844710528), null, StringTable5.Lookup(-844916108));
			}
			return this.href.GetAnimated();
		}
	}

	[DomName("target")]
	public AnimatedString Target
	{
		get
		{
			if (this.target == null)
			{
				this.target = new AttributeValue3(this, StringTable5.Lookup(-845013281));
			}
			return this.target.GetAnimated();
		}
	}
}
