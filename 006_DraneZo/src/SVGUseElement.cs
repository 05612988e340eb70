/*
 * Models the SVG use element. x, y, width and height are animated lengths and href is an animated
 * string; each is created on first access with an attribute name from StringDecoder2 and then
 * cached in its field. InstanceRoot and AnimatedInstanceRoot resolve the href's base or animated
 * value to an element through FragmentResolver on every read.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGUseElement")]
[Scope(ElementKind.Element)]
internal sealed class SVGUseElement : SvgGraphicsElement, IHyperlinkElement
{
	[Tag("x")]
	public LengthBinder X
	{
		get
		{
			if (this.x == null)
			{
				// Created once and kept, so later reads return the typed value of the same
				// wrapper.
				this.x = new AnimatedLength(this, StringDecoder2.GetString(1580719855), AttributeKind.LengthDimension);
			}
			return this.x.GetTypedValue();
		}
	}

	[Tag("y")]
	public LengthBinder Y
	{
		get
		{
			if (this.y == null)
			{
				this.y = new AnimatedLength(this, StringDecoder2.GetString(1580719866), AttributeKind.LengthDimension);
			}
			return this.y.GetTypedValue();
		}
	}

	[Tag("width")]
	public LengthBinder Width
	{
		get
		{
			if (this.width == null)
			{
				this.width = new AnimatedLength(this, StringDecoder2.GetString(1580724628), AttributeKind.LengthDimension);
			}
			return this.width.GetTypedValue();
		}
	}

	[Tag("height")]
	public LengthBinder Height
	{
		get
		{
			if (this.height == null)
			{
				this.height = new AnimatedLength(this, StringDecoder2.GetString(1580725828), AttributeKind.LengthDimension);
			}
			return this.height.GetTypedValue();
		}
	}

	[Tag("instanceRoot")]
	internal SvgElement InstanceRoot
	{
		get
		{
			// Not cached, so a changed href resolves to a different element on the next read.
			return FragmentResolver.Resolve(this, this.Href.BaseVal);
		}
	}

	[Tag("animatedInstanceRoot")]
	internal SvgElement AnimatedInstanceRoot
	{
		get
		{
			return FragmentResolver.Resolve(this, this.Href.AnimVal);
		}
	}

	public SvgAnimatedString Href
	{
		get
		{
			if (this.href == null)
			{
				this.href = new AnimatedStringValue(this, StringDecoder2.GetString(1580670134), null, StringDecoder2.GetString(1580336679));
			}
			return this.href.GetTypedValue();
		}
	}

	private AnimatedLength x;

	private AnimatedLength y;

	private AnimatedLength width;

	private AnimatedLength height;

	private AnimatedStringValue href;

	internal static class AnimatedRootAccess
	{
		/// <summary>
		/// Static accessor for the animated instance root of a given element.
		/// </summary>
		public static SvgElement GetAnimatedRoot(SVGUseElement element)
		{
			return element.AnimatedInstanceRoot;
		}
	}
}
