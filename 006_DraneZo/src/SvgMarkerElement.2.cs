/// <summary>
/// Exposes a marker element's attributes as DOM properties, each backed by an attribute object
/// built once in the constructor. Every getter calls the same __n66356803ee0d0a5c0679969a accessor
/// on its attribute object. The orient attribute returns a pair, which is split into OrientType and
/// OrientAngle. The two setter methods write through the BaseVal of the values those getters
/// return.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("SVGMarkerElement")]
[ComVisible(CompatibilityLevel.Standard)]
internal sealed class SvgMarkerElement : IResource, IMarkerElement
{
	/// <summary>
	/// Each of these readonly fields is assigned in the constructor, so the getters below read
	/// objects that already exist.
	/// </summary>
	private readonly ViewBoxAttribute _viewBox;

	private readonly PreserveAspectRatioAttribute _preserveAspectRatio;

	private readonly LengthAttribute _refX;

	private readonly LengthAttribute _refY;

	private readonly MarkerUnitsAttribute _markerUnits;

	private readonly LengthAttribute _markerWidth;

	private readonly LengthAttribute _markerHeight;

	private readonly OrientAttribute _orient;

	public ViewBoxValue ViewBox
	{
		get
		{
			return _viewBox.__n66356803ee0d0a5c0679969a();
		}
	}

	public AspectRatioValue PreserveAspectRatio
	{
		get
		{
			return _preserveAspectRatio.__n66356803ee0d0a5c0679969a();
		}
	}

	[DomName("refX")]
	public LengthValue RefX
	{
		get
		{
			return _refX.__n66356803ee0d0a5c0679969a();
		}
	}

	[DomName("refY")]
	public LengthValue RefY
	{
		get
		{
			return _refY.__n66356803ee0d0a5c0679969a();
		}
	}

	[DomName("markerUnits")]
	public EnumValue MarkerUnits
	{
		get
		{
			return _markerUnits.__n66356803ee0d0a5c0679969a();
		}
	}

	[DomName("markerWidth")]
	public LengthValue MarkerWidth
	{
		get
		{
			return _markerWidth.__n66356803ee0d0a5c0679969a();
		}
	}

	[DomName("markerHeight")]
	public LengthValue MarkerHeight
	{
		get
		{
			return _markerHeight.__n66356803ee0d0a5c0679969a();
		}
	}

	[DomName("orientType")]
	public EnumValue OrientType
	{
		get
		{
			// OrientType and OrientAngle each make their own call to the orient accessor and take
			// a different item of the returned pair.
			return _orient.__n66356803ee0d0a5c0679969a().Item1;
		}
	}

	[DomName("orientAngle")]
	public AngleValue OrientAngle
	{
		get
		{
			return _orient.__n66356803ee0d0a5c0679969a().Item2;
		}
	}

	[DomName("setOrientToAuto")]
	public void SetOrientToAuto()
	{
		// Writes the number 1 to the base value of the EnumValue returned by OrientType.
		OrientType.BaseVal = 1;
	}

	[DomName("setOrientToAngle")]
	public void SetOrientToAngle(AngleInput angle)
	{
		// Sets the base value of the AngleValue taken from the second item of the orient pair.
		OrientAngle.BaseVal = angle;
	}

	internal SvgMarkerElement(ElementContext2 owner, Document3 root)
		: base(owner, root)
	{
		_viewBox = new ViewBoxAttribute(this, StringTable.Get(391344745));
		_preserveAspectRatio = new PreserveAspectRatioAttribute(this);
		_refX = new LengthAttribute(this, StringTable.Get(391345145));
		_refY = new LengthAttribute(this, StringTable.Get(391345140));
		_markerUnits = new MarkerUnitsAttribute(this);
		// markerWidth and markerHeight both get a second, shared string-table entry that the other
		// length attributes do not receive.
		_markerWidth = new LengthAttribute(this, StringTable.Get(391344657), StringTable.Get(391541550));
		_markerHeight = new LengthAttribute(this, StringTable.Get(391344679), StringTable.Get(391541550));
		_orient = new OrientAttribute(this);
		// Runs after every attribute object is built, and sets Flag1 and Flag2 to true in the
		// registry options for this element.
		Config.ConfigOptions options = Config.Registry.GetOptions(this);
		options.SetOption(Config.ConfigOptions.Flag1, true);
		options.SetOption(Config.ConfigOptions.Flag2, true);
	}
}
