/*
 * Models a border width as a keyword code plus a ClipValue payload: code 0 means the payload holds
 * the width, while codes 1 to 3 mark the Inherit, Initial and Unset instances, whose payload is
 * just set to Auto. Accessors check the code and throw InvalidOperationException when asked for a
 * payload the instance lacks. Serialization writes the property as a markup attribute, using
 * GetValueText for the value.
 */
using System;
using System.IO;

using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal struct BorderLeftWidth : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BorderLeftWidth>
{
	public const string Name = "border-left-width";

	private readonly byte code;
	private readonly ClipValue value;

	private BorderLeftWidth(byte value)
	{
		this.code = value;
		this.value = ClipValue.Auto;
	}

	private BorderLeftWidth(ClipValue value)
	{
		this.code = 0;
		this.value = value;
	}

	public static readonly BorderLeftWidth Thin = new BorderLeftWidth(ClipValue.Auto);

	public static readonly BorderLeftWidth Medium = new BorderLeftWidth(ClipValue.None);

	public static readonly BorderLeftWidth Thick = new BorderLeftWidth(ClipValue.Initial);

	public static readonly BorderLeftWidth Inherit = new BorderLeftWidth((byte)1);

	public static readonly BorderLeftWidth Initial = new BorderLeftWidth((byte)2);

	public static readonly BorderLeftWidth Unset = new BorderLeftWidth((byte)3);

	public string PropertyName() => StringResolver.Resolve(-1069136999);

	public bool IsSerializable() => false;

	public ValueKind GetValueKind() => ValueKind.Length;

	/// <summary>
	/// Only a code-0 instance with an Auto payload counts as default, which among the statics is
	/// Thin; the keyword instances share that payload but fail the code test.
	/// </summary>
	public bool IsDefault => this.code == 0 && this.value.IsAuto();

	public bool IsKeyword() => this.code > 0;

	public bool HasLength() => this.code == 0;

	public ClipValue GetValue()
	{
		if (!this.HasLength())
		{
			throw new InvalidOperationException(StringResolver.Resolve(-1069121526));
		}

		return this.value;
	}

	public bool HasNumericLength() => this.code == 0 && this.value.IsLength();

	public Length GetLength()
	{
		if (this.HasNumericLength())
		{
			return this.value.GetLength();
		}

		throw new InvalidOperationException(StringResolver.Resolve(-1069121487));
	}

	public string GetValueText()
	{
		switch (this.code)
		{
			case 0:
				return this.value.ToCss();
			case 1:
				return StringResolver.Resolve(-1069031508);
			case 2:
				return StringResolver.Resolve(-1069031580);
			case 3:
				return StringResolver.Resolve(-1069031620);
			default:
				// A code outside 0 to 3 has no text and throws, with the code in the message.
				throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), this.code));
		}
	}

	public string Serialize(ISerializationOptions styles) => MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069136999), this.GetValueText(), styles);

	public void SerializeTo(ISerializationOptions styles, TextWriter writer) => MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069136999), this.GetValueText(), styles, writer);

	public bool Equals(BorderLeftWidth other) => this.code == other.code && this.value == other.value;

	/// <summary>
	/// Routes through the object overload, so any IOptionalValue that is not a BorderLeftWidth
	/// compares unequal.
	/// </summary>
	bool IEquatable<IOptionalValue>.Equals(IOptionalValue other) => this.Equals((object)other);

	public override bool Equals(object obj)
	{
		if (obj is null)
		{
			return false;
		}

		return obj is BorderLeftWidth && this.Equals((BorderLeftWidth)obj);
	}

	/// <summary>
	/// Multiplying the code by 397 spreads it before the XOR; Inherit, code 1, contributes 397 XOR
	/// the payload hash.
	/// </summary>
	public override int GetHashCode() => this.code.GetHashCode() * 397 ^ this.value.GetHashCode();

	public static bool operator ==(BorderLeftWidth lhs, BorderLeftWidth rhs) => lhs.Equals(rhs);

	public static bool operator !=(BorderLeftWidth lhs, BorderLeftWidth rhs) => !lhs.Equals(rhs);

	public static BorderLeftWidth FromValue(ClipValue kw) => new BorderLeftWidth(kw);

	/// <summary>
	/// Negative lengths are rejected here, while FromValue wraps any ClipValue without a check.
	/// </summary>
	public static BorderLeftWidth FromLength(Length length)
	{
		if (length.IsNegative)
		{
			throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069120649));
		}

		return new BorderLeftWidth(ClipValue.FromLength(length));
	}
}
