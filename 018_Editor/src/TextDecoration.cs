/// <summary>
/// Models a composite text decoration made of a line, a style and a colour part, or one of three
/// whole-value keyword forms chosen by a private byte. CssText renders the instance as the keyword
/// string or as the non-default parts joined by a separator, and both serializers write that text
/// under the property name. The setters accept only concrete part values, and equality compares the
/// keyword and all three parts.
/// </summary>
internal sealed class TextDecoration : IOptionalValue, IStringSerializable, System.IEquatable<IOptionalValue>, System.IEquatable<TextDecoration>
{
	[System.Runtime.CompilerServices.SpecialName]
	public string PropertyName()
	{
		return StringResolver.GetString(-1069136736);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsSerializable()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ValueKind Kind()
	{
		return ValueKind.TextDecoration;
	}

	/// <summary>
	/// Returns the line part despite its name; Line() below returns the style part.
	/// </summary>
	public TextDecorationLine Style()
	{
		return line;
	}

	/// <summary>
	/// Rejects a global-keyword part with ArgumentException; keyword forms of the whole value exist
	/// only as the GlobalKeyword1 to GlobalKeyword3 instances.
	/// </summary>
	public void SetLine(TextDecorationLine value)
	{
		if (value.IsGlobalKeyword())
		{
			throw new System.ArgumentException(string.Format(StringResolver.GetString(-1069118874), (object)StringResolver.GetString(-1069136641)), StringResolver.GetString(-1069109887));
		}
		line = value;
	}

	public TextDecorationStyle Line()
	{
		return style;
	}

	public void SetStyle(TextDecorationStyle value)
	{
		if (value.IsGlobalKeyword())
		{
			throw new System.ArgumentException(string.Format(StringResolver.GetString(-1069118874), (object)StringResolver.GetString(-1069136764)), StringResolver.GetString(-1069109858));
		}
		style = value;
	}

	public TextDecorationColorValue Color()
	{
		return color;
	}

	public void SetColor(TextDecorationColorValue value)
	{
		if (value.IsGlobalKeyword())
		{
			throw new System.ArgumentException(string.Format(StringResolver.GetString(-1069118874), (object)StringResolver.GetString(-1069136685)), StringResolver.GetString(-1069109845));
		}
		color = value;
	}

	/// <summary>
	/// True only when all three parts report IsDefault; the keyword byte is not consulted, so a
	/// keyword instance can still count as default.
	/// </summary>
	public bool IsDefault
	{
		get
		{
			return line.IsDefault && style.IsDefault && color.IsDefault;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsGlobalKeyword()
	{
		// True for keyword 1, 2 or 3; 0 marks an ordinary composite value.
		return keyword >= 1 && !(keyword > 3);
	}

	/// <summary>
	/// Converts through FromDrawingColor and stores the result without the keyword check that the
	/// other SetColor overload applies.
	/// </summary>
	public void SetColor(System.Drawing.Color value)
	{
		color = TextDecorationColorValue.FromDrawingColor(value);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string CssText()
	{
		// The default check runs before the keyword check, so any instance, keyword forms
		// included, whose line part reports IsDefault yields this fixed text.
		if (IsDefault || line.IsDefault)
		{
			return StringResolver.GetString(-1069024623);
		}
		if (IsGlobalKeyword())
		{
			switch (keyword)
			{
			case 1:
				return StringResolver.GetString(-1069031508);
			case 2:
				return StringResolver.GetString(-1069031580);
			case 3:
				return StringResolver.GetString(-1069031620);
			default:
				throw new System.InvalidOperationException(string.Format(StringResolver.GetString(-1069114007), (object)keyword));
			}
		}
		else
		{
			// Starts from the line text and appends style and colour only when they differ from
			// their defaults, each after the same separator. For example, a non-default line with
			// a default style and a non-default colour gives line, separator, colour.
			string text = line.CssText();
			if (!style.IsDefault)
			{
				text = string.Concat(text, StringResolver.GetString(-1069069169), style.CssText());
			}
			if (!color.IsDefault)
			{
				text = string.Concat(text, StringResolver.GetString(-1069069169), color.CssText());
			}
			return text;
		}
	}

	public string Serialize(ISerializationOptions options)
	{
		return MarkupWriter.SerializeAttribute(StringResolver.GetString(-1069136736), CssText(), options);
	}

	public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer)
	{
		MarkupWriter.WriteAttribute(StringResolver.GetString(-1069136736), CssText(), options, writer);
	}

	private static bool AreEqual(TextDecoration left, TextDecoration right)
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
		return left.keyword == right.keyword && left.color == right.color && left.line == right.line && left.style == right.style;
	}

	public bool Equals(TextDecoration other)
	{
		return TextDecoration.AreEqual(this, other);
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
		TextDecoration other = obj as TextDecoration;
		return TextDecoration.AreEqual(this, other);
	}

	public static bool operator ==(TextDecoration left, TextDecoration right)
	{
		return TextDecoration.AreEqual(left, right);
	}

	public static bool operator !=(TextDecoration left, TextDecoration right)
	{
		return !TextDecoration.AreEqual(left, right);
	}

	public TextDecoration()
	{
		keyword = 0;
	}

	private TextDecoration(byte keyword)
	{
		this.keyword = keyword;
	}

	public TextDecoration(TextDecorationLine line, TextDecorationStyle style, TextDecorationColorValue color)
	{
		keyword = 0;
		this.line = line;
		this.style = style;
		this.color = color;
	}

	public const string Name = "text-decoration";

	private readonly byte keyword;

	private TextDecorationLine line = TextDecorationLine.None;

	private TextDecorationStyle style = TextDecorationStyle.Solid;

	private TextDecorationColorValue color = TextDecorationColorValue.Unset;

	/// <summary>
	/// Built from the same parts as the field initializers, so None and Empty compare equal under
	/// AreEqual.
	/// </summary>
	public static readonly TextDecoration None = new TextDecoration(TextDecorationLine.None, TextDecorationStyle.Solid, TextDecorationColorValue.Unset);

	public static readonly TextDecoration Empty = new TextDecoration();

	public static readonly TextDecoration GlobalKeyword1 = new TextDecoration(1);

	public static readonly TextDecoration GlobalKeyword2 = new TextDecoration(2);

	public static readonly TextDecoration GlobalKeyword3 = new TextDecoration(3);
}
