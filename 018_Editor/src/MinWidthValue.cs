/*
 * Immutable value for the CSS min-width property, either a non-negative length or one of four
 * keywords chosen by a small selector byte. Keyword instances are predefined static fields, and
 * length values are built only through FromLength, which checks the length first. Equality,
 * hashing and text output all depend on the selector and the stored length together. Serialization
 * writes the property as a markup attribute whose value comes from GetValueText.
 */
using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

/// <summary>
/// Structure representing Css min-width property. Immutable.
/// </summary>
internal struct MinWidthValue : ICssValue, IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<MinWidthValue>
{
	public const string Name = "min-width";

	/// <summary>
	/// Selector: 0 means the length field is used; 1 to 4 are the keyword instances below, whose
	/// length is always UnitlessZero.
	/// </summary>
	readonly byte selectedValue;

	readonly Length length;

	#region constructor

	private MinWidthValue(byte filter)
	{
		this.selectedValue = filter;
		this.length = Length.UnitlessZero;
	}

	private MinWidthValue(Length length)
	{
		this.selectedValue = 0;
		this.length = length;
	}

	#endregion

	#region Enumeration values

	/// <summary>
	/// Selector 0 with a unitless zero, which is also what default(MinWidthValue) holds, so
	/// IsDefault is true for both.
	/// </summary>
	public static readonly MinWidthValue LengthValued = new MinWidthValue((byte)0);

	public static readonly MinWidthValue Auto = new MinWidthValue((byte)1);

	public static readonly MinWidthValue MinContent = new MinWidthValue((byte)2);

	public static readonly MinWidthValue MaxContent = new MinWidthValue((byte)3);

	public static readonly MinWidthValue FitContent = new MinWidthValue((byte)4);

	#endregion

	#region Property information

	public string GetPropertyName()
	{
		return StringResolver.GetString(-1069045949);
	}

	public bool IsSerializable()
	{
		return false;
	}

	public ValueKind GetValueKind()
	{
		return ValueKind.MinWidth;
	}

	#endregion

	#region IsXXXX

	/// <summary>
	/// Checks whether the structure still holds the values it gets when it is constructed
	/// without explicitly specifying the field values.
	/// </summary>
	public bool IsDefault
	{
		get
		{
			if (selectedValue == 0)
			{
				return length.IsUnitlessZero;
			}

			return false;
		}
	}

	/// <summary>
	/// True for selectors 2, 3 and 4 (MinContent, MaxContent, FitContent); Auto and length values
	/// return false.
	/// </summary>
	public bool IsIntrinsicKeyword()
	{
		return selectedValue >= 2 && !(selectedValue > 4);
	}

	public bool IsLength()
	{
		return selectedValue == 0;
	}

	#endregion

	#region Getters

	/// <summary>
	/// Throws for any keyword value, so callers should check IsLength first.
	/// </summary>
	public Length GetLength()
	{
		if (IsLength())
		{
			return length;
		}

		throw new InvalidOperationException(StringResolver.GetString(-1069121487));
	}

	/// <summary>
	/// Gets the CSS representation for the selected value.
	/// </summary>
	public string GetValueText()
	{
		switch (selectedValue)
		{
			case 0:
				{
					return length.SerializeDefault();
				}
			case 1:
				{
					return StringResolver.GetString(-1069072309);
				}
			case 2:
				{
					return StringResolver.GetString(-1069031508);
				}
			case 3:
				{
					return StringResolver.GetString(-1069031580);
				}
			case 4:
				{
					return StringResolver.GetString(-1069031620);
				}
			default:
				{
					throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069114007), selectedValue));
				}
		}
	}

	#endregion

	#region Serialization methods

	public string Serialize(ISerializationOptions options)
	{
		return MarkupWriter.SerializeAttribute(StringResolver.GetString(-1069045949), GetValueText(), options);
	}

	public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer)
	{
		MarkupWriter.WriteAttribute(StringResolver.GetString(-1069045949), GetValueText(), options, writer);
	}

	#endregion

	#region Overriden comparison methods

	/// <summary>
	/// Keyword instances all store UnitlessZero, so in practice they compare by selector alone:
	/// Auto equals Auto but not LengthValued.
	/// </summary>
	public bool Equals(MinWidthValue other)
	{
		return this.selectedValue == other.selectedValue && this.length == other.length;
	}

	bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
	{
		return this.Equals((object)other);
	}

	public override bool Equals(object other)
	{
		if (other == null)
		{
			return false;
		}

		return (other is MinWidthValue) && Equals((MinWidthValue)other);
	}

	/// <summary>
	/// Returns the hash code for this instance.
	/// </summary>
	public override int GetHashCode()
	{
		// Multiplication binds before XOR, so this is (selector * 397) ^ length hash.
		return this.selectedValue.GetHashCode() * 397 ^ this.length.GetHashCode();
	}

	#endregion

	#region Overriden comparison operators

	public static bool operator ==(MinWidthValue first, MinWidthValue second)
	{
		return first.Equals(second);
	}

	public static bool operator !=(MinWidthValue first, MinWidthValue second)
	{
		return !first.Equals(second);
	}

	#endregion

	/// <summary>
	/// Rejects negative lengths and any non-zero length whose unit is the default unit; a unitless
	/// zero passes and equals LengthValued.
	/// </summary>
	public static MinWidthValue FromLength(Length value)
	{
		if (value.IsNegative)
		{
			throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069106559), StringResolver.GetString(-1069106496));
		}

		if (!value.IsUnitlessZero && value.UnitType == default(Length.Unit))
		{
			throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069106530));
		}

		return new MinWidthValue(value);
	}
}
