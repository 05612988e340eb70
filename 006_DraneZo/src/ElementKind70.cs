/*
 * Exposes the x, y, width, height and href of an SVG use element as animated values, and resolves
 * the element that href refers to. Each value wrapper is created on the first read of its property
 * and cached in its field, so later reads reuse the same wrapper. The two instance-root properties
 * cache nothing and call FragmentLoader.LoadFragment on every read.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Priority(PriorityLevel.Level3)]
[Scriptable]
[DomName("SVGUseElement")]
internal sealed class ElementKind70 : SvgGraphicsElement, IAnimatedElement
{
	private AnimatedLength2 xValue;

	private AnimatedLength2 yValue;

	private AnimatedLength2 widthValue;

	private AnimatedLength2 heightValue;

	private AttributeValue3 hrefValue;

	[DomName("x")]
	public LengthValue4 X
	{
		get
		{
			if (xValue == null)
			{
				// Bound to this element with the default resource dictionary; y, width and height
				// follow the same lazy pattern.
				xValue = new AnimatedLength2(this, StringTable5.Lookup(-844726322), ResourceDictionary.Default);
			}
			return xValue.__n239081240f4a52041fe794af();
		}
	}

	[DomName("y")]
	public LengthValue4 Y
	{
		get
		{
			if (yValue == null)
			{
				yValue = new AnimatedLength2(this, StringTable5.Lookup(-844726311), ResourceDictionary.Default);
			}
			return yValue.__n239081240f4a52041fe794af();
		}
	}

	[DomName("width")]
	public LengthValue4 Width
	{
		get
		{
			if (widthValue == null)
			{
				widthValue = new AnimatedLength2(this, StringTable5.Lookup(-844738425), ResourceDictionary.Default);
			}
			return widthValue.__n239081240f4a52041fe794af();
		}
	}

	[DomName("height")]
	public LengthValue4 Height
	{
		get
		{
			if (heightValue == null)
			{
				heightValue = new AnimatedLength2(this, StringTable5.Lookup(-844736841), ResourceDictionary.Default);
			}
			return heightValue.__n239081240f4a52041fe794af();
		}
	}

	[DomName("instanceRoot")]
	internal SvgElement InstanceRoot
	{
		get
		{
			// Resolves from the href's base value, while AnimatedInstanceRoot below uses its
			// animated value.
			return FragmentLoader.LoadFragment(this, Href.BaseVal);
		}
	}

	[DomName("animatedInstanceRoot")]
	internal SvgElement AnimatedInstanceRoot
	{
		get
		{
			return FragmentLoader.LoadFragment(this, Href.AnimVal);
		}
	}

	public AnimatedString Href
	{
		get
		{
			if (hrefValue == null)
			{
				hrefValue = new AttributeValue3(this, StringTable5.Lookup(-844710528), (string)null, StringTable5.Lookup(-844916108));
			}
			return hrefValue.__n239081240f4a52041fe794af();
		}
	}

	internal static class AnimatedRootHelper
	{
		public static SvgElement GetAnimatedInstanceRoot(ElementKind70 element)
		{
			return element.AnimatedInstanceRoot;
		}
	}
}
