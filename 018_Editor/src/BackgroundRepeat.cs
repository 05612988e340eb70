/*
 * Packs a background-repeat value into one byte. Bits 0–1 hold the first repeat style, bits 2–3
 * the second, and bits 4–5 a keyword code that, when non-zero, replaces the style pair. The
 * accessors mask those fields back out, and GetValueText turns them into text. Serialize and
 * SerializeTo write that text under the resolved property name, which CssKeyword also returns.
 * Equality and hashing compare only the byte.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;

internal struct BackgroundRepeat : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BackgroundRepeat>
{
	public const string Name = "background-repeat";

	/// <summary>
	/// Byte layout as built by Create; a value of 0 means both styles are Repeat, which is what
	/// IsDefault tests.
	/// </summary>
	readonly byte value;

	BackgroundRepeat(byte value)
	{
		this.value = value;
	}

	public static readonly BackgroundRepeat Default = new BackgroundRepeat(0);

	public static readonly BackgroundRepeat RepeatNoRepeat = Create(RepeatStyle.Repeat, RepeatStyle.NoRepeat);

	public static readonly BackgroundRepeat NoRepeatRepeat = Create(RepeatStyle.NoRepeat, RepeatStyle.Repeat);

	public static readonly BackgroundRepeat NoRepeatBoth = Create(RepeatStyle.NoRepeat, RepeatStyle.NoRepeat);

	/// <summary>
	/// Values 16, 32 and 48 set keyword code 1, 2 and 3 with both style fields zero, so
	/// IsGlobalKeyword is true for them.
	/// </summary>
	public static readonly BackgroundRepeat SpaceHorizontal = new BackgroundRepeat(16);

	public static readonly BackgroundRepeat RoundHorizontal = new BackgroundRepeat(32);

	public static readonly BackgroundRepeat NoRepeatHorizontal = new BackgroundRepeat(48);

	int GetKeywordBits()
	{
		return (int)((this.value & 48) >> 4);
	}

	int GetSecondBits()
	{
		return (int)((this.value & 12) >> 2);
	}

	int GetFirstBits()
	{
		return (int)((byte)(this.value & 3));
	}

	static string ToKeyword(RepeatStyle style)
	{
		switch (style) {
		case RepeatStyle.Repeat:
			return StringResolver.Resolve(-1069024405);
		case RepeatStyle.Space:
			return StringResolver.Resolve(-1069024410);
		case RepeatStyle.Round:
			return StringResolver.Resolve(-1069024398);
		case RepeatStyle.NoRepeat:
			return StringResolver.Resolve(-1069024498);
		default:
			throw new InvalidEnumArgumentException(StringResolver.Resolve(-1069049665), (int)style, typeof(RepeatStyle));
		}
	}

	public string CssKeyword()
	{
		return StringResolver.Resolve(-1069137695);
	}

	public bool IsSerializable()
	{
		return false;
	}

	public ValueKind GetValueKind()
	{
		return ValueKind.Keyword;
	}

	public bool IsDefault {
		get {
			return value == 0;
		}
	}

	public bool IsGlobalKeyword()
	{
		return this.GetKeywordBits() > 0;
	}

	public RepeatStyle GetFirstRepeat()
	{
		// Throws for keyword values because their style bits carry no meaning; callers check
		// IsGlobalKeyword first, as IsRepeatNoRepeat does through short-circuiting.
		if (IsGlobalKeyword())
			throw new InvalidOperationException(StringResolver.Resolve(-1069118436));
		return (RepeatStyle)this.GetFirstBits();
	}

	public RepeatStyle GetSecondRepeat()
	{
		if (IsGlobalKeyword())
			throw new InvalidOperationException(StringResolver.Resolve(-1069118436));
		return (RepeatStyle)this.GetSecondBits();
	}

	public bool IsSymmetric()
	{
		return this.GetFirstBits() == this.GetSecondBits();
	}

	public bool IsRepeatNoRepeat()
	{
		return !IsGlobalKeyword() && GetFirstRepeat() == RepeatStyle.Repeat && GetSecondRepeat() == RepeatStyle.NoRepeat;
	}

	public bool IsNoRepeatRepeat()
	{
		return !IsGlobalKeyword() && GetFirstRepeat() == RepeatStyle.NoRepeat && GetSecondRepeat() == RepeatStyle.Repeat;
	}

	[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
	public string GetValueText()
	{
		// Keyword codes 1 to 3 map to fixed text, and code 0 writes the style pair in its shortest
		// form. Example: Create(Repeat, NoRepeat) gives 12, which matches IsRepeatNoRepeat and
		// takes its special text. Create(Space, Round) gives 1 | 2 << 2 = 9, which is asymmetric
		// and joins both keywords with a separator.
		switch (this.GetKeywordBits()) {
		case 1:
			return StringResolver.Resolve(-1069031508);
		case 2:
			return StringResolver.Resolve(-1069031580);
		case 3:
			return StringResolver.Resolve(-1069031620);
		default:
			throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), value));
		case 0:
			if (IsRepeatNoRepeat())
				return StringResolver.Resolve(-1069024439);
			if (IsNoRepeatRepeat())
				return StringResolver.Resolve(-1069024422);
			if (IsSymmetric())
				return ToKeyword(GetFirstRepeat());
			return ToKeyword(GetFirstRepeat()) + StringResolver.Resolve(-1069069169) + ToKeyword(GetSecondRepeat());
		}
	}

	public string Serialize(ISerializationOptions options)
	{
		return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069137695), GetValueText(), options);
	}

	public void SerializeTo(ISerializationOptions options, TextWriter writer)
	{
		MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069137695), GetValueText(), options, writer);
	}

	public bool Equals(BackgroundRepeat other)
	{
		return value == other.value;
	}

	bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
	{
		// other is typed as IOptionalValue, so this call binds to Equals(object) and is true only
		// for a boxed BackgroundRepeat with the same byte.
		return Equals(other);
	}

	public override bool Equals(object other)
	{
		if (ValueValidator2.IsNull(other))
			return false;
		return other is BackgroundRepeat && Equals((BackgroundRepeat)other);
	}

	public override int GetHashCode()
	{
		return value.GetHashCode();
	}

	public static bool operator ==(BackgroundRepeat a, BackgroundRepeat b)
	{
		return a.Equals(b);
	}

	public static bool operator !=(BackgroundRepeat a, BackgroundRepeat b)
	{
		return !a.Equals(b);
	}

	public static BackgroundRepeat Create(RepeatStyle first, RepeatStyle second)
	{
		// The four enum values fit the two-bit fields. Example: Create(NoRepeat, NoRepeat) is 3 <<
		// 2 | 3 = 15.
		byte _vertical = (byte)first;
		byte _horizontal = (byte)second;
		return new BackgroundRepeat((byte)((0 | _horizontal) << 2 | _vertical));
	}
	public enum RepeatStyle : byte
	{
		Repeat,
		Space,
		Round,
		NoRepeat
	}
}
