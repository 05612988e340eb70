/*
 * Models a box-sizing keyword as a struct that wraps one readonly byte, with five preset instances
 * numbered 0 to 4. Keyword maps the byte to its text. Serialize and SerializeTo pass that text to
 * MarkupWriter, which emits a "box-sizing:keyword;" declaration. Equality, hashing and both
 * operators compare only the byte, and TryFromKeyword turns text back into an instance.
 */
using System;
using System.Globalization;
using System.IO;

internal struct BoxSizing : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BoxSizing>
{

	#region Constants

	/// <summary>
	/// The name of the {box-sizing} property.
	/// </summary>
	public const string Name = "box-sizing";
	#endregion


	#region Fields

	/// <summary>
	/// The value of the <see cref="BoxSizing"/> instance.
	/// </summary>
	private readonly byte value;

	#endregion


	#region Constructors

	/// <summary>
	/// The constructor is private, so the only values are the static instances below. A
	/// default(BoxSizing) has byte 0, so it equals ContentBox.
	/// </summary>
	private BoxSizing(byte value)
	{
		this.value = value;
	}

	#endregion


	#region Constants

	/// <summary>
	/// Corresponds to the CSS value <em>content-box</em>.
	/// </summary>
	public static readonly BoxSizing ContentBox = new BoxSizing(0);

	/// <summary>
	/// Corresponds to the CSS value <em>border-box</em>.
	/// </summary>
	public static readonly BoxSizing BorderBox = new BoxSizing(1);

	public static readonly BoxSizing PrefixedContentBox = new BoxSizing(2);

	public static readonly BoxSizing MarginBox = new BoxSizing(3);

	public static readonly BoxSizing PrefixedPaddingBox = new BoxSizing(4);

	#endregion


	#region Value Members

	public string Category()
	{
		return "box-sizing";
	}

	public bool IsSerializable()
	{
		return false;
	}

	public ValueKind Kind()
	{
		return ValueKind.Keyword;
	}

	public bool IsDefault
	{
		get
		{
			// Byte 0 is ContentBox, so both that instance and default(BoxSizing) report true.
			return this.value == 0;
		}
	}

	/// <summary>
	/// Gets whether the current value is one of the vendor prefixed values.
	/// </summary>
	public bool IsVendorPrefixed()
	{
		// Bytes 2, 3 and 4 are the three instances declared after BorderBox.
		return this.value >= 2 && this.value <= 4;
	}

	public string Keyword()
	{
		switch (this.value)
		{
		case 0:
			return "content-box";
		case 1:
			return "border-box";
		case 2:
			return "padding-box";
		case 3:
			return "margin-box";
		case 4:
			return "padding-area";
		default:
			// Not reached by the static instances or by default(BoxSizing), since they all hold
			// bytes 0 to 4.
			throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Unrecognized BoxSizingProperty '{0}'", this.value));
		}
	}

	#endregion


	#region Serialization Methods

	public string Serialize(ISerializationOptions options)
	{
		return MarkupWriter.SerializeAttribute("box-sizing", this.Keyword(), options);
	}

	public void SerializeTo(ISerializationOptions options, TextWriter output)
	{
		MarkupWriter.WriteAttribute("box-sizing", this.Keyword(), options, output);
	}
	#endregion


	#region IEquatable<BoxSizing>

	public bool Equals(BoxSizing other)
	{
		return this.value == other.value;
	}
	#endregion


	#region IEquatable<IOptionalValue>

	bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
	{
		// Boxes other as object so that Equals(object) decides. It is true only when other is a
		// BoxSizing with the same byte, and false for null or any other type.
		return this.Equals((object)other);
	}
	#endregion


	#region System Overrides

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}

		return (obj is BoxSizing) && this.Equals((BoxSizing)obj);
	}

	public override int GetHashCode()
	{
		// Uses the byte's hash, so instances that Equals calls equal also hash alike.
		return this.value.GetHashCode();
	}

	public static bool operator ==(BoxSizing left, BoxSizing right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(BoxSizing left, BoxSizing right)
	{
		return !left.Equals(right);
	}

	public static BoxSizing? TryFromKeyword(string identifier)
	{
		// Matching ignores case, so "Border-Box" gives BorderBox. Only these two keywords match:
		// any other text gives null, including the keywords that Keyword returns for bytes 2 to 4.
		if (String.Equals("content-box", identifier, StringComparison.OrdinalIgnoreCase))
		{
			return BoxSizing.ContentBox;
		} else if (String.Equals("border-box", identifier, StringComparison.OrdinalIgnoreCase))
		{
			return BoxSizing.BorderBox;
		}

		return null;
	}
	#endregion
}
