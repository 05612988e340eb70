/*
 * Immutable value for one border colour declaration. A keyword byte chooses between a colour held
 * in an OptionalValue (0) and the global keywords 1 to 3, and every accessor checks that byte
 * first. The constructors are private, so the static instances and FromValue/FromColor are the
 * only ways to build one. As a result, the byte only takes 0 to 3, and the colour is empty
 * whenever the byte is set.
 */
using System;
using System.IO;

internal readonly struct BorderColor2 : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BorderColor2>
{
	public const string Name = "border-bottom-color";

	/// <summary>
	/// 0 means the colour state. 1, 2 and 3 are Inherit, Initial and Unset, matching the cases in
	/// GetCssText.
	/// </summary>
	private readonly byte keyword;

	private readonly OptionalValue color;

	private BorderColor2(byte keyword)
	{
		this.keyword = keyword;
		color = OptionalValue.Empty;
	}

	private BorderColor2(OptionalValue color)
	{
		keyword = 0;
		this.color = color;
	}

	public static readonly BorderColor2 Default = new BorderColor2(OptionalValue.Empty);

	public static readonly BorderColor2 Flagged = new BorderColor2(OptionalValue.Explicit);

	public static readonly BorderColor2 Inherit = new BorderColor2(1);

	public static readonly BorderColor2 Initial = new BorderColor2(2);

	public static readonly BorderColor2 Unset = new BorderColor2(3);

	public string GetPropertyName()
	{
		return StringResolver.Resolve(-1069137050);
	}

	public bool IsSerializable()
	{
		return false;
	}

	public ValueKind GetValueKind()
	{
		return ValueKind.BorderBottomColor;
	}

	/// <summary>
	/// Global keyword instances are never default, even though their colour is empty.
	/// </summary>
	public bool IsDefault
	{
		get
		{
			if (keyword == 0)
			{
				return color.IsEmpty();
			}
			return false;
		}
	}

	public bool IsGlobalKeyword()
	{
		return keyword > 0;
	}

	public bool IsFlagged()
	{
		if (keyword == 0)
		{
			return color.IsFlagged();
		}
		return false;
	}

	public bool HasColor()
	{
		if (keyword == 0)
		{
			return !color.IsEmpty();
		}
		return false;
	}

	/// <summary>
	/// Throws for keyword instances and for an empty colour, so callers should check HasColor
	/// first.
	/// </summary>
	public PackedColor GetColor()
	{
		if (HasColor())
		{
			return color.GetValue();
		}
		throw new InvalidOperationException(StringResolver.Resolve(-1069117999));
	}

	/// <summary>
	/// Keyword instances have no OptionalValue and throw here. Colour states return theirs even
	/// when it is empty.
	/// </summary>
	public OptionalValue GetOptionalValue()
	{
		if (keyword == 0)
		{
			return color;
		}
		throw new InvalidOperationException(StringResolver.Resolve(-1069121388));
	}

	public string GetCssText()
	{
		switch (keyword)
		{
		case 0:
			return color.Serialize();
		case 1:
			return StringResolver.Resolve(-1069031508);
		case 2:
			return StringResolver.Resolve(-1069031580);
		case 3:
			return StringResolver.Resolve(-1069031620);
		default:
			throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), keyword));
		}
	}

	public string Serialize(ISerializationOptions options)
	{
		return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069137050), GetCssText(), options);
	}

	public void SerializeTo(ISerializationOptions options, TextWriter writer)
	{
		MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069137050), GetCssText(), options, writer);
	}

	public bool Equals(BorderColor2 other)
	{
		return keyword == other.keyword && color == other.color;
	}

	bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
	{
		// Forwards to Equals(object), so the result is true only when other is a boxed
		// BorderColor2 with the same byte and colour.
		return Equals(other);
	}

	public override bool Equals(object obj)
	{
		if (ValueValidator2.IsNull(obj))
		{
			return false;
		}
		return obj is BorderColor2 && Equals((BorderColor2)obj);
	}

	public override int GetHashCode()
	{
		// For Inherit the hash is 1 * 397 XOR the hash of an empty colour. The multiplier keeps
		// the keyword byte from cancelling out against the colour hash.
		return keyword.GetHashCode() * 397 ^ color.GetHashCode();
	}

	public static bool operator ==(BorderColor2 left, BorderColor2 right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(BorderColor2 left, BorderColor2 right)
	{
		return !left.Equals(right);
	}

	public static BorderColor2 FromValue(OptionalValue value)
	{
		return new BorderColor2(value);
	}

	public static BorderColor2 FromColor(PackedColor value)
	{
		return new BorderColor2(OptionalValue.Of(value));
	}
}
