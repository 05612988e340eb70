/*
 * Exposes the attributes of an SVG displacement-map filter primitive to script. Each attribute is
 * held in its own object, created once in the constructor and never replaced. Each property
 * returns that object's animated view, so callers always see the attribute's current animated
 * state rather than a stored copy. Position and size are lengths, the inputs and result are
 * strings, scale is a length attribute, and the two channel selectors are code maps.
 */
using System.Runtime.InteropServices;

[ComVisible(true), Scriptable, DomName("SVGFEDisplacementMapElement"), Priority(PriorityLevel.High)]
internal sealed class DisplacementMapElement : SvgElement, ISvgPrimitiveAttributes
{
	private readonly AnimatedLength2 xLength;

	private readonly AnimatedLength2 yLength;

	private readonly AnimatedLength2 widthLength;

	private readonly AnimatedLength2 heightLength;

	private readonly AttributeValue3 result;

	private readonly AttributeValue3 in1;

	private readonly AttributeValue3 in2;

	private readonly LengthAttribute scale;

	private readonly ValueCodeMap xChannelSelector;

	private readonly YChannelCodeMap yChannelSelector;

	public LengthValue4 X
	{
		get
		{
			return this.xLength.GetAnimated();
		}
	}

	public LengthValue4 Y
	{
		get
		{
			return this.yLength.GetAnimated();
		}
	}

	public LengthValue4 Width
	{
		get
		{
			return this.widthLength.GetAnimated();
		}
	}

	public LengthValue4 Height
	{
		get
		{
			return this.heightLength.GetAnimated();
		}
	}

	public AnimatedString Result
	{
		get
		{
			return this.result.GetAnimated();
		}
	}

	[DomName("in1")]
	public AnimatedString In1
	{
		get
		{
			return this.in1.GetAnimated();
		}
	}

	[DomName("in2")]
	public AnimatedString In2
	{
		get
		{
			return this.in2.GetAnimated();
		}
	}

	[DomName("scale")]
	public AnimatedLength3 Scale
	{
		get
		{
			return this.scale.GetAnimated();
		}
	}

	[DomName("xChannelSelector")]
	public AdjustValue XChannelSelector
	{
		get
		{
			return this.xChannelSelector.GetAnimated();
		}
	}

	[DomName("yChannelSelector")]
	public AdjustValue YChannelSelector
	{
		get
		{
			return this.yChannelSelector.GetAnimated();
		}
	}

	internal DisplacementMapElement(ElementContext2 a, DocumentContext b) : base(a, b)
	{
		// Each length gets two lookup keys. X and Y share the same second key, and Width and
		// Height share another.
		this.xLength = new AnimatedLength2(this, StringTable5.Lookup(-844726322), StringTable5.Lookup(-844703343));
		this.yLength = new AnimatedLength2(this, StringTable5.Lookup(-844726311), StringTable5.Lookup(-844703343));
		this.widthLength = new AnimatedLength2(this, StringTable5.Lookup(-844738425), StringTable5.Lookup(-844745428));
		this.heightLength = new AnimatedLength2(this, StringTable5.Lookup(-844736841), StringTable5.Lookup(-844745428));
		// The result and both inputs are string attributes, each named by a single key.
		this.result = new AttributeValue3(this, StringTable5.Lookup(-845014896));
		this.in1 = new AttributeValue3(this, StringTable5.Lookup(-844740166));
		this.in2 = new AttributeValue3(this, StringTable5.Lookup(-844928285));
		this.scale = new LengthAttribute(this, StringTable5.Lookup(-844994432));
		// The channel selectors take only the owner element. Their attribute names and allowed
		// codes come from the map classes. ValueCodeMap accepts four names, mapped to 1–4.
		this.xChannelSelector = new ValueCodeMap(this);
		this.yChannelSelector = new YChannelCodeMap(this);
	}
}
