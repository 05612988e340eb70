/// <summary>
/// Models a top-border shorthand as a style, a width and a colour part. Each setter keeps its part
/// concrete, and CssText renders the parts through one format string in the order width, style,
/// colour for the two serializers. Equality and the hash code both use all three parts.
/// </summary>
internal sealed class TopBorder : IOptionalValue, IStringSerializable, System.IEquatable<IOptionalValue>, System.IEquatable<TopBorder>
{
	[System.Runtime.CompilerServices.SpecialName]
	public string PropertyName()
	{
		return StringResolver.GetString(-1069120812);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsSerializable()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ValueKind Kind()
	{
		return ValueKind.BorderTop;
	}

	public bool IsDefault
	{
		get
		{
			return style.IsDefault && width.IsDefault && color.IsDefault;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsGlobalKeyword()
	{
		// True only when all three parts are keywords at once; width uses IsKeyword where the
		// other two parts use IsGlobalKeyword.
		return style.IsGlobalKeyword() && width.IsKeyword() && color.IsGlobalKeyword();
	}

	public BorderTopStyle Style()
	{
		return style;
	}

	/// <summary>
	/// Throws ArgumentException for a global-keyword style; the three-part constructor has no such
	/// check.
	/// </summary>
	public void SetStyle(BorderTopStyle value)
	{
		if (value.IsGlobalKeyword())
		{
			throw new System.ArgumentException(string.Format(StringResolver.GetString(-1069118874), (object)StringResolver.GetString(-1069137832)), StringResolver.GetString(-1069120773));
		}
		style = value;
	}

	/// <summary>
	/// Returns the width part despite its name; Width() below returns the colour part.
	/// </summary>
	public BorderTopWidth Color()
	{
		return width;
	}

	public void SetWidth(BorderTopWidth value)
	{
		if (value.IsKeyword())
		{
			throw new System.ArgumentException(string.Format(StringResolver.GetString(-1069118874), (object)StringResolver.GetString(-1069136957)), StringResolver.GetString(-1069120784));
		}
		width = value;
	}

	public BorderTopColorValue Width()
	{
		return color;
	}

	public void SetColor(BorderTopColorValue value)
	{
		if (value.IsGlobalKeyword())
		{
			throw new System.ArgumentException(string.Format(StringResolver.GetString(-1069118874), (object)StringResolver.GetString(-1069136970)), StringResolver.GetString(-1069120883));
		}
		color = value;
	}

	public bool HasExplicitStyle()
	{
		// False only when style is a style kind equal to None; a style that is not a style kind
		// counts as explicit. The default constructor sets style to None, so a new TopBorder()
		// returns false.
		return !style.IsStyleKind() || !(style.ToStyleKind() == BorderStyle2.None);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string CssText()
	{
		// Passes width, style and colour, in that order, to the resolved format string.
		return string.Format(StringResolver.GetString(-1069121096), (object)width.CssText(), (object)style.CssText(), (object)color.CssText());
	}

	public string Serialize(ISerializationOptions options)
	{
		return MarkupWriter.SerializeAttribute(StringResolver.GetString(-1069120812), CssText(), options);
	}

	public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer)
	{
		MarkupWriter.WriteAttribute(StringResolver.GetString(-1069120812), CssText(), options, writer);
	}

	private static bool AreEqual(TopBorder left, TopBorder right)
	{
		if (object.ReferenceEquals(left, right))
		{
			return true;
		}
		if (right == null)
		{
			return false;
		}
		if (left == null)
		{
			return false;
		}
		return left.style == right.style && left.width == right.width && left.color == right.color;
	}

	public bool Equals(TopBorder other)
	{
		return TopBorder.AreEqual(this, other);
	}

	bool System.IEquatable<IOptionalValue>.Equals(IOptionalValue other)
	{
		return Equals((object)other);
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		TopBorder other = obj as TopBorder;
		return TopBorder.AreEqual(this, other);
	}

	public override int GetHashCode()
	{
		unchecked
		{
			// Combines the three part hashes with the multiplier 397 in the order style, width,
			// colour; unchecked lets the products wrap instead of throwing in a checked build.
			return (style.GetHashCode() * 397 ^ width.GetHashCode()) * 397 ^ color.GetHashCode();
		}
	}

	public static bool operator ==(TopBorder left, TopBorder right)
	{
		return TopBorder.AreEqual(left, right);
	}

	public static bool operator !=(TopBorder left, TopBorder right)
	{
		return !TopBorder.AreEqual(left, right);
	}

	/// <summary>
	/// Starts with style None and with width and colour Initial; IsDefault then depends on whether
	/// these part values report IsDefault.
	/// </summary>
	public TopBorder()
	{
		style = BorderTopStyle.FromStyleKind(BorderStyle2.None);
		width = BorderTopWidth.Initial;
		color = BorderTopColorValue.Initial;
	}

	public TopBorder(BorderTopStyle style, BorderTopWidth width, BorderTopColorValue color)
	{
		this.style = style;
		this.width = width;
		this.color = color;
	}

	public const string Name = "border-top";

	private BorderTopStyle style;

	private BorderTopWidth width;

	private BorderTopColorValue color;
}
