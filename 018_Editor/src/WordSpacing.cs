/*
 * Value of the word-spacing CSS property, stored as a kind byte plus a length. Kind 0 is unset, 1
 * is an explicit length, and 2, 3 and 4 are the Normal, Inherit and Initial values. The kind-only
 * values come from the static fields and the length case from FromLength. GetValueText turns the
 * kind into text, which both serializers write as an attribute under the resolved property name.
 */
using System;
using System.IO;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal struct WordSpacing : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<WordSpacing>
{
	public string GetPropertyName()
	{
		return StringResolver.Resolve(-1069136502);
	}

	public bool IsSerializable()
	{
		return true;
	}

	public ValueKind GetValueKind()
	{
		return ValueKind.Length;
	}

	/// <summary>
	/// Also true for default(WordSpacing), because its kind byte is 0 like Unset.
	/// </summary>
	public bool IsDefault
	{
		get
		{
			return this.kind == 0;
		}
	}

	public bool IsKeyword()
	{
		return this.kind >= 2 && this.kind <= 4;
	}

	public bool HasLength()
	{
		return this.kind == 1;
	}

	public Length GetLength()
	{
		if (this.HasLength())
		{
			return this.length;
		}
		throw new InvalidOperationException(StringResolver.Resolve(-1069121487));
	}

	public string GetValueText()
	{
		switch (this.kind)
		{
		case 0:
			return StringResolver.Resolve(-1069146214);
		case 1:
			return this.length.SerializeDefault();
		case 2:
			return StringResolver.Resolve(-1069031508);
		case 3:
			return StringResolver.Resolve(-1069031580);
		case 4:
			return StringResolver.Resolve(-1069031620);
		default:
			// The constructors here only produce kinds 0 to 4, so this branch guards any other
			// byte.
			throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), this.kind));
		}
	}

	public string Serialize(ISerializationOptions options)
	{
		return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069136502), this.GetValueText(), options);
	}

	public void SerializeTo(ISerializationOptions options, TextWriter textWriter)
	{
		MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069136502), this.GetValueText(), options, textWriter);
	}

	/// <summary>
	/// Values built by the byte constructor all store Length.UnitlessZero, so two of them are equal
	/// exactly when their kinds match. default(WordSpacing) holds default(Length) instead.
	/// </summary>
	public bool Equals(WordSpacing other)
	{
		return this.kind == other.kind && this.length == other.length;
	}

	bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
	{
		// This resolves to the object overload, so it is true only when other is a boxed
		// WordSpacing with the same kind and length.
		return this.Equals(other);
	}

	public override bool Equals(object obj)
	{
		return obj != null && obj is WordSpacing && this.Equals((WordSpacing)obj);
	}

	public override int GetHashCode()
	{
		return this.kind.GetHashCode() * 397 ^ this.length.GetHashCode();
	}

	public static bool operator ==(WordSpacing a, WordSpacing b)
	{
		return a.Equals(b);
	}

	public static bool operator !=(WordSpacing a, WordSpacing b)
	{
		return !a.Equals(b);
	}

	public static WordSpacing FromLength(Length length)
	{
		// A length whose UnitType is 0 is rejected with ArgumentOutOfRangeException, so kind 1
		// never carries such a length.
		if (length.UnitType == 0)
		{
			throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069108206));
		}
		return new WordSpacing(length);
	}

	/// <summary>
	/// Used only for the static kind-only values. The length is fixed to UnitlessZero so that
	/// equality and hashing among these values depend on the kind alone.
	/// </summary>
	private WordSpacing(byte unit)
	{
		this.kind = unit;
		this.length = Length.UnitlessZero;
	}

	private WordSpacing(Length length)
	{
		this.kind = 1;
		this.length = length;
	}

	public const string Name = "word-spacing";

	public static readonly WordSpacing Unset = new WordSpacing(0);

	public static readonly WordSpacing Normal = new WordSpacing(2);

	public static readonly WordSpacing Inherit = new WordSpacing(3);

	public static readonly WordSpacing Initial = new WordSpacing(4);

	private readonly byte kind;

	private readonly Length length;
}
