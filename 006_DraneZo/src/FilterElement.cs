/// <summary>
/// Each attribute wrapper is created on the first read of its property and then kept. Later reads
/// return values from that same wrapper instead of building a new one.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("SVGFilterElement")]
[Priority(PriorityLevel.High)]
internal sealed class FilterElement : SvgElement, IUriReferenceElement, IFilterPrimitiveContainer {
	private AttributeValue3 href;
	private TokenTypeMap filterUnits;
	private TokenTypeMap primitiveUnits;
	private AnimatedLength2 x;
	private AnimatedLength2 y;
	private AnimatedLength2 width;
	private AnimatedLength2 height;
	/// <summary>
	/// Gets the href value of the SVGFilterElement.
	/// </summary>
	public AnimatedString Href
	{
		get
		{
			if (href == null)
			{
				// href is the only wrapper here that is built with an extra null argument between
				// its two lookups.
				href = new AttributeValue3((SvgElement)this, StringTable5.Lookup(-844710528), (string)null, StringTable5.Lookup(-844916108));
			}
			return href.GetValue();
		}
	}
	/// <summary>
	/// Gets the "filterUnits" attribute value for the SVGFilterElement.
	/// </summary>
	[DomName("filterUnits")]
	public AdjustValue FilterUnits
	{
		get
		{
			if (filterUnits == null)
			{
				filterUnits = new TokenTypeMap(this, StringTable5.Lookup(-844926804), StringTable5.Lookup(-844916563));
			}
			return filterUnits.GetValue();
		}
	}
	/// <summary>
	/// Gets the "primitiveUnits" attribute value for the SVGFilterElement.
	/// </summary>
	[DomName("primitiveUnits")]
	public AdjustValue PrimitiveUnits
	{
		get
		{
			if (primitiveUnits == null)
			{
				primitiveUnits = new TokenTypeMap(this, StringTable5.Lookup(-844926790), StringTable5.Lookup(-844916629));
			}
			return primitiveUnits.GetValue();
		}
	}
	/// <summary>
	/// Gets the "x" attribute value for the SVGFilterElement.
	/// </summary>
	[DomName("x")]
	public LengthValue4 X
	{
		get
		{
			if (x == null)
			{
				// x and y are built with the same second lookup, and width and height share
				// another, so each pair starts from the same setting.
				x = new AnimatedLength2((SvgElement)this, StringTable5.Lookup(-844726322), StringTable5.Lookup(-844913645));
			}
			return x.GetValue();
		}
	}
	/// <summary>
	/// Gets the "y" attribute value for the SVGFilterElement.
	/// </summary>
	[DomName("y")]
	public LengthValue4 Y
	{
		get
		{
			if (y == null)
			{
				y = new AnimatedLength2((SvgElement)this, StringTable5.Lookup(-844726311), StringTable5.Lookup(-844913645));
			}
			return y.GetValue();
		}
	}
	/// <summary>
	/// Gets the "width" attribute value for the SVGFilterElement.
	/// </summary>
	[DomName("width")]
	public LengthValue4 Width
	{
		get
		{
			if (width == null)
			{
				width = new AnimatedLength2((SvgElement)this, StringTable5.Lookup(-844738425), StringTable5.Lookup(-844913640));
			}
			return width.GetValue();
		}
	}
	/// <summary>
	/// Gets the "height" attribute value for the SVGFilterElement.
	/// </summary>
	[DomName("height")]
	public LengthValue4 Height
	{
		get
		{
			if (height == null)
			{
				height = new AnimatedLength2((SvgElement)this, StringTable5.Lookup(-844736841), StringTable5.Lookup(-844913640));
			}
			return height.GetValue();
		}
	}
}
