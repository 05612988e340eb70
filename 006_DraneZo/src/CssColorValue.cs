internal partial class CssColorValue : NotSupportedWriter
{
	private CssPrimitiveValue green;

	private CssPrimitiveValue blue;

	private CssPrimitiveValue alpha;

	private CssPrimitiveValue red;

	/// <summary>
	/// The arguments are stored by name, so the order in which the fields are declared plays no
	/// part.
	/// </summary>
	internal CssColorValue(CssPrimitiveValue r, CssPrimitiveValue g, CssPrimitiveValue b, CssPrimitiveValue a) : base(27)
	{
        green = g;
        blue = b;
        alpha = a;
        red = r;
	}

	/// <summary>
	/// Each float channel is wrapped with CssLength3.Create(value, 1); the overloads that take a
	/// string pass it on to NamedMethodCall, and the others build a plain CssColorValue.
	/// </summary>
	public static CssColorValue Create(float r, float g, float b, string a)
	{
		return new NamedMethodCall(CssLength3.Create(r, 1), CssLength3.Create(g, 1), CssLength3.Create(b, 1), a);
    }

	public static CssColorValue Create(float r, float g, float b)
	{
		return new CssColorValue(CssLength3.Create(r, 1), CssLength3.Create(g, 1), CssLength3.Create(b, 1));
	}

	public static CssColorValue Create(float r, float g, float b, float d, string a)
	{
		return new NamedMethodCall(CssLength3.Create(r, 1), CssLength3.Create(g, 1), CssLength3.Create(b, 1), CssLength3.Create(d, 1), a);
	}

	public static CssColorValue Create(float r, float g, float b, float d)
		{
		return new CssColorValue(CssLength3.Create(r, 1), CssLength3.Create(g, 1), CssLength3.Create(b, 1), CssLength3.Create(d, 1));
	}

	public override string CSSText
	{
		get
		{
			return StyleSerializer.Serialize((CssValue3)this);
		}
		set
		{
			// Assigning text goes to ThrowHelper.ThrowError15 and never updates the channels.
			ThrowHelper.ThrowError15();
		}
	}

	public override RgbColor4 GetRGBColorValue()
    {
        return new RgbColor4(red, green, blue, alpha);
    }

    public virtual string GetUnit()
	{
		return null;
	}

	protected override bool IsEqualTo(CssValue3 v)
	{
		var that = v as CssColorValue;
		
		if (that == null)
			return false;

		if (this == that)
			return true;

		// Anything that is not a CssColorValue is unequal. Otherwise equality rests on the value
		// type and the serialized text, so two colors built from different components still match
		// when they serialize alike.
		return CSSValueType.Equals(that.CSSValueType) && CSSText.Equals(that.CSSText);
	}
}
