/*
 * Models a break-before keyword as a single byte code from 0 to 9, one static instance per code,
 * with Auto as code 0 and the global keywords Inherit, Initial and Unset as codes 7 to 9.
 * GetValueText maps codes to text, serialization writes that text as a markup attribute under the
 * property name, and TryFromKeyword parses text back for codes 0 to 6. Equality and hashing use
 * the code alone.
 */
using System;
using System.IO;

internal struct PageBreakBefore : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<PageBreakBefore>
{
	public const string Name = "page-break-before";

	private readonly byte code;

	private PageBreakBefore(byte value)
	{
		this.code = value;
	}

	public static readonly PageBreakBefore Auto = new PageBreakBefore(0);

	public static readonly PageBreakBefore Always = new PageBreakBefore(1);

	public static readonly PageBreakBefore Avoid = new PageBreakBefore(2);

	public static readonly PageBreakBefore Left = new PageBreakBefore(3);

	public static readonly PageBreakBefore Right = new PageBreakBefore(4);

	public static readonly PageBreakBefore Recto = new PageBreakBefore(5);

	public static readonly PageBreakBefore Verso = new PageBreakBefore(6);

	public static readonly PageBreakBefore Inherit = new PageBreakBefore(7);

	public static readonly PageBreakBefore Initial = new PageBreakBefore(8);

	public static readonly PageBreakBefore Unset = new PageBreakBefore(9);

	public string PropertyName() => StringResolver.Resolve(-1069136693);

	public bool IsSerializable() => false;

	public ValueKind GetValueKind() => ValueKind.Keyword;

	/// <summary>
	/// Only Auto, code 0, is the default; default(PageBreakBefore) also has code 0, so it equals
	/// Auto.
	/// </summary>
	public bool IsDefault => this.code == 0;

	/// <summary>
	/// Only the three global keywords count as keywords here; Always through Verso, codes 1 to 6,
	/// return false even though they are written as text.
	/// </summary>
	public bool IsKeyword() => this.code >= 7 && this.code <= 9;

	public string GetValueText()
	{
		switch (this.code)
		{
			case 0:
				return StringResolver.Resolve(-1069072309);
			case 1:
				return StringResolver.Resolve(-1069110656);
			case 2:
				return StringResolver.Resolve(-1069110637);
			case 3:
				return StringResolver.Resolve(-1069068612);
			case 4:
				return StringResolver.Resolve(-1069068648);
			case 5:
				return StringResolver.Resolve(-1069110609);
			case 6:
				return StringResolver.Resolve(-1069110597);
			case 7:
				return StringResolver.Resolve(-1069031508);
			case 8:
				return StringResolver.Resolve(-1069031580);
			case 9:
				return StringResolver.Resolve(-1069031620);
			default:
				// Codes above 9 have no text and throw, with the code in the message.
				throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), this.code));
		}
	}

	public string Serialize(ISerializationOptions styles) => MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069136693), this.GetValueText(), styles);

	public void SerializeTo(ISerializationOptions styles, TextWriter writer) => MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069136693), this.GetValueText(), styles, writer);

	public bool Equals(PageBreakBefore other) => this.code == other.code;

	/// <summary>
	/// Going through the object overload means any IOptionalValue that is not a PageBreakBefore
	/// compares unequal.
	/// </summary>
	bool IEquatable<IOptionalValue>.Equals(IOptionalValue other) => this.Equals((object)other);

	public override bool Equals(object obj)
	{
		if (obj is null)
		{
			return false;
		}

		return obj is PageBreakBefore && this.Equals((PageBreakBefore)obj);
	}

	public override int GetHashCode() => this.code.GetHashCode();

	public static bool operator ==(PageBreakBefore lhs, PageBreakBefore rhs) => lhs.Equals(rhs);

	public static bool operator !=(PageBreakBefore lhs, PageBreakBefore rhs) => !lhs.Equals(rhs);

	/// <summary>
	/// Each test uses the same resolved text that GetValueText returns for codes 0 to 6, so those
	/// outputs parse back to the same instance, case-insensitively. The texts for Inherit, Initial
	/// and Unset are not tested and give null, as do unknown keywords; a null keyword also gives
	/// null because string.Equals with a null argument returns false.
	/// </summary>
	public static PageBreakBefore? TryFromKeyword(string keyword)
	{
		if (StringResolver.Resolve(-1069072309).Equals(keyword, StringComparison.OrdinalIgnoreCase))
		{
			return PageBreakBefore.Auto;
		}
		if (StringResolver.Resolve(-1069110656).Equals(keyword, StringComparison.OrdinalIgnoreCase))
		{
			return PageBreakBefore.Always;
		}
		if (StringResolver.Resolve(-1069110637).Equals(keyword, StringComparison.OrdinalIgnoreCase))
		{
			return PageBreakBefore.Avoid;
		}
		if (StringResolver.Resolve(-1069068612).Equals(keyword, StringComparison.OrdinalIgnoreCase))
		{
			return PageBreakBefore.Left;
		}
		if (StringResolver.Resolve(-1069068648).Equals(keyword, StringComparison.OrdinalIgnoreCase))
		{
			return PageBreakBefore.Right;
		}
		if (StringResolver.Resolve(-1069110609).Equals(keyword, StringComparison.OrdinalIgnoreCase))
		{
			return PageBreakBefore.Recto;
		}
		if (StringResolver.Resolve(-1069110597).Equals(keyword, StringComparison.OrdinalIgnoreCase))
		{
			return PageBreakBefore.Verso;
		}

		return default(PageBreakBefore?);
	}
}
