/*
 * Holds several small helpers that do not call one another. A tagged numeric struct stores either
 * a double or a BigInteger and turns itself into a script value or a CLR primitive. TextWriter
 * extensions write named values through format strings fetched from StringDecoder2. A
 * code-to-compression mapper and two small overrides supply fixed values. A locale-to-name table,
 * a mutable render-state holder and a regex-based level parser round out the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using DraneZo.Text;

/// <summary>
/// Tagged number: kind chooses which payload is meaningful, so real matters for Number values and
/// integer for BigInt values, while the unused one stays at its default.
/// </summary>
[StructLayout(LayoutKind.Auto)]
internal struct NumericValue6 : IConvertible
{
	private JsValueType kind;

	private double real;

	private System.Numerics.BigInteger integer;

	public NumericValue6(JsValueType kind, double real, System.Numerics.BigInteger integer)
	{
		// A struct constructor must assign every field before it can call instance methods such as
		// SetKind, so the whole struct is cleared first.
		this = default(NumericValue6);
		SetKind(kind);
		SetReal(real);
		SetInteger(integer);
	}

	/// <summary>
	/// Double and the narrower integer types all become Number values with a zero integer, for
	/// example 5 gives kind Number and real 5.0.
	/// </summary>
	public static implicit operator NumericValue6(double value)
	{
		JsValueType kind = JsValueType.Number;
		double real = value;
		System.Numerics.BigInteger integer = default(System.Numerics.BigInteger);
		NumericValue6 result = new NumericValue6(kind, real, integer);
		return result;
	}

	public static implicit operator NumericValue6(byte value)
	{
		JsValueType kind = JsValueType.Number;
		double real = value;
		System.Numerics.BigInteger integer = default(System.Numerics.BigInteger);
		NumericValue6 result = new NumericValue6(kind, real, integer);
		return result;
	}

	public static implicit operator NumericValue6(int value)
	{
		JsValueType kind = JsValueType.Number;
		double real = value;
		System.Numerics.BigInteger integer = default(System.Numerics.BigInteger);
		NumericValue6 result = new NumericValue6(kind, real, integer);
		return result;
	}

	public static implicit operator NumericValue6(ushort value)
	{
		JsValueType kind = JsValueType.Number;
		double real = value;
		System.Numerics.BigInteger integer = default(System.Numerics.BigInteger);
		NumericValue6 result = new NumericValue6(kind, real, integer);
		return result;
	}

	public static implicit operator NumericValue6(short value)
	{
		JsValueType kind = JsValueType.Number;
		double real = value;
		System.Numerics.BigInteger integer = default(System.Numerics.BigInteger);
		NumericValue6 result = new NumericValue6(kind, real, integer);
		return result;
	}

	public static implicit operator NumericValue6(uint value)
	{
		JsValueType kind = JsValueType.Number;
		double real = value;
		System.Numerics.BigInteger integer = default(System.Numerics.BigInteger);
		NumericValue6 result = new NumericValue6(kind, real, integer);
		return result;
	}

	/// <summary>
	/// BigInteger, ulong and long all become BigInt values with real 0, so 5L yields kind BigInt
	/// and integer 5 rather than a Number.
	/// </summary>
	public static implicit operator NumericValue6(System.Numerics.BigInteger value)
	{
		JsValueType kind = JsValueType.BigInt;
		double real = 0;
		System.Numerics.BigInteger integer = value;
		NumericValue6 result = new NumericValue6(kind, real, integer);
		return result;
	}

	public static implicit operator NumericValue6(ulong value)
	{
		JsValueType kind = JsValueType.BigInt;
		double real = 0;
		System.Numerics.BigInteger integer = value;
		NumericValue6 result = new NumericValue6(kind, real, integer);
		return result;
	}

	public static implicit operator NumericValue6(long value)
	{
		JsValueType kind = JsValueType.BigInt;
		double real = 0;
		System.Numerics.BigInteger integer = value;
		NumericValue6 result = new NumericValue6(kind, real, integer);
		return result;
	}

	internal JsValueType GetKind()
	{
		return kind;
	}

	private void SetKind(JsValueType value)
	{
		kind = value;
	}

	internal double GetReal()
	{
		return real;
	}

	private void SetReal(double value)
	{
		real = value;
	}

	internal System.Numerics.BigInteger GetInteger()
	{
		return integer;
	}

	private void SetInteger(System.Numerics.BigInteger value)
	{
		integer = value;
	}

	/// <summary>
	/// Only an exact Number kind takes the cached-number path; every other kind is wrapped from the
	/// BigInteger payload.
	/// </summary>
	public ScriptValue2 GetValue()
	{
		if (GetKind() == JsValueType.Number)
			return CachedNumber.Create(GetReal());
		return BigIntValues.Create(GetInteger());
	}

	public TypeCode GetTypeCode()
	{
		ThrowHelper2.ThrowNotImplemented(null);
		return TypeCode.Empty;
	}

	public bool ToBoolean(IFormatProvider provider)
	{
		ThrowHelper2.ThrowNotImplemented(null);
		return false;
	}

	public char ToChar(IFormatProvider provider)
	{
		ThrowHelper2.ThrowNotImplemented(null);
		return '\0';
	}

	/// <summary>
	/// The conversions up to 32 bits, float, double and decimal all read the double payload, so a
	/// BigInt-kind value gives 0 here. Casting a double to an integer type truncates toward zero.
	/// </summary>
	public sbyte ToSByte(IFormatProvider provider)
	{
		return (sbyte)GetReal();
	}

	public byte ToByte(IFormatProvider provider)
	{
		return (byte)GetReal();
	}

	public short ToInt16(IFormatProvider provider)
	{
		return (short)GetReal();
	}

	public ushort ToUInt16(IFormatProvider provider)
	{
		return (ushort)GetReal();
	}

	public int ToInt32(IFormatProvider provider)
	{
		return (int)GetReal();
	}

	public uint ToUInt32(IFormatProvider provider)
	{
		return (uint)GetReal();
	}

	/// <summary>
	/// The 64-bit conversions read the BigInteger payload instead, so a value made from a double or
	/// int gives 0 here.
	/// </summary>
	public long ToInt64(IFormatProvider provider)
	{
		return (long)GetInteger();
	}

	public ulong ToUInt64(IFormatProvider provider)
	{
		// The explicit BigInteger-to-ulong cast throws OverflowException for negative values or
		// values above ulong.MaxValue.
		return (ulong)GetInteger();
	}

	public float ToSingle(IFormatProvider provider)
	{
		return (float)GetReal();
	}

	public double ToDouble(IFormatProvider provider)
	{
		return GetReal();
	}

	public decimal ToDecimal(IFormatProvider provider)
	{
		// The double-to-decimal cast throws OverflowException for NaN, infinities or magnitudes
		// beyond decimal's range.
		return (decimal)GetReal();
	}

	public DateTime ToDateTime(IFormatProvider provider)
	{
		ThrowHelper2.ThrowNotImplemented(null);
		return default(DateTime);
	}

	public string ToString(IFormatProvider provider)
	{
		ThrowHelper2.ThrowNotImplemented(null);
		return string.Empty;
	}

	/// <summary>
	/// The BigInteger is returned, boxed, only when that exact type is requested and the kind is
	/// BigInt; every other request reaches ThrowNotImplemented.
	/// </summary>
	public object ToType(Type conversionType, IFormatProvider provider)
	{
		if (conversionType == typeof(System.Numerics.BigInteger) && GetKind() == JsValueType.BigInt)
		{
			return GetInteger();
		}
		ThrowHelper2.ThrowNotImplemented(null);
		return null;
	}

	/// <summary>
	/// Lets callers write var (kind, real, integer) = value to read all three parts at once.
	/// </summary>
	public void Deconstruct(out JsValueType kind, out double real, out System.Numerics.BigInteger integer)
	{
		kind = GetKind();
		real = GetReal();
		integer = GetInteger();
	}
}


internal static class TextWriterExtensions2
{
	/// <summary>
	/// Name and value are passed as the two arguments of a decoded format string, so where each one
	/// lands depends on that string.
	/// </summary>
	public static void WriteProperty(this TextWriter writer, string name, string value)
	{
		writer.Write(StringDecoder2.GetString(1580466475), name, value);
	}

	/// <summary>
	/// The float is first turned into text by FormatFloatTwo and then goes through the string
	/// overload.
	/// </summary>
	public static void WriteProperty(this TextWriter writer, string name, float value)
	{
		writer.WriteProperty(name, ValueConverter6.FormatFloatTwo(value));
	}

	public static void WriteText(this TextWriter writer, string name, string value)
	{
		WriteText(writer, name, value, appendSpace: false);
	}

	/// <summary>
	/// A null or empty name writes the value alone. Otherwise name, a decoded separator and value
	/// are joined into a single format argument, and a space follows only when appendSpace is true.
	/// </summary>
	public static void WriteText(this TextWriter writer, string name, string value, bool appendSpace)
	{
		writer.Write(StringDecoder2.GetString(1580335914), string.IsNullOrEmpty(name) ? value : (name + StringDecoder2.GetString(1580706436) + value));
		if (appendSpace)
		{
			WriteSpace(writer);
		}
	}

	public static void WriteBreak(this TextWriter writer)
	{
		writer.Write(StringDecoder2.GetString(1580706472));
	}

	public static void WriteSpace(this TextWriter writer)
	{
		writer.Write(StringDecoder2.GetString(1580690398));
	}

	/// <summary>
	/// Joins label and text exactly as WriteText does but writes them through a different decoded
	/// format.
	/// </summary>
	public static void WriteLabeledText(this TextWriter writer, string label, string text)
	{
		writer.Write(StringDecoder2.GetString(1580335935), string.IsNullOrEmpty(label) ? text : (label + StringDecoder2.GetString(1580706436) + text));
	}

	/// <summary>
	/// Reads elements 0 through 5 of the array from GetDashes, so fewer than six throws
	/// IndexOutOfRangeException. Each element is formatted by FormatFloatThree, and the six are
	/// combined into one property value.
	/// </summary>
	public static void WriteMatrix(this TextWriter writer, string name, IPathBuilder4 transform)
	{
		float[] array = transform.GetDashes();
		writer.WriteProperty(name, string.Format(StringDecoder2.GetString(1580335922), ValueConverter6.FormatFloatThree(array[0]), ValueConverter6.FormatFloatThree(array[1]), ValueConverter6.FormatFloatThree(array[2]), ValueConverter6.FormatFloatThree(array[3]), ValueConverter6.FormatFloatThree(array[4]), ValueConverter6.FormatFloatThree(array[5])));
	}

	/// <summary>
	/// Any style other than Round or Square, including values outside the enum, takes the default
	/// branch, so the initial empty string is always replaced.
	/// </summary>
	public static void WriteCapStyle(this TextWriter writer, string name, BorderStyle4 style)
	{
		string value = string.Empty;
		switch (style)
		{
		default:
			value = StringDecoder2.GetString(1580454507);
			break;
		case BorderStyle4.Round:
			value = StringDecoder2.GetString(1580454572);
			break;
		case BorderStyle4.Square:
			value = StringDecoder2.GetString(1580454583);
			break;
		}
		writer.WriteProperty(name, value);
	}

	/// <summary>
	/// Round and Bevel have their own strings; every other Alignment5 value gets the default one.
	/// </summary>
	public static void WriteJoinStyle(this TextWriter writer, string name, Alignment5 style)
	{
		string value;
		switch (style)
		{
		default:
			value = StringDecoder2.GetString(1580454486);
			break;
		case Alignment5.Round:
			value = StringDecoder2.GetString(1580454560);
			break;
		case Alignment5.Bevel:
			value = StringDecoder2.GetString(1580336104);
			break;
		}
		writer.WriteProperty(name, value);
	}
}


/// <summary>
/// Supplies a ClosePathSegment as the record's segment and an empty field-type list, so this record
/// type has no fields to read.
/// </summary>
internal sealed class ProviderFactory2 : RecordReaderBase2
{
	protected override PathSeg CreateSegment()
	{
		return new ClosePathSegment();
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override List<Type> GetFieldTypes()
	{
		return new List<Type>();
	}
}


internal sealed class CompressionMapper
{
	/// <summary>
	/// Codes 0 to 3 map to the four compression kinds; any other code throws ArgumentException with
	/// the code appended to the message.
	/// </summary>
	public static CompressionKind FromCode(int code)
	{
		switch (code)
		{
		default:
			throw new ArgumentException(StringDecoder2.GetString(1581189336) + code.ToString());
		case 0:
			return CompressionKind.PCL6_UNENCODED;
		case 1:
			return CompressionKind.PCL6_RUN_LENGTH;
		case 2:
			return CompressionKind.JPEG;
		case 3:
			return CompressionKind.PCL6_DELTA_ROW;
		}
	}
}


internal sealed class NamedProvider2 : StyleDefinition2
{
	/// <summary>
	/// The style name is a fixed decoded string.
	/// </summary>
	protected override string GetStyleName()
	{
		return StringDecoder2.GetString(1580692386);
	}
}


/// <summary>
/// Two views of the same names: names acts as a set whose values are always 0, and namesByLocale
/// keeps the first name added for each locale code.
/// </summary>
internal sealed class LocaleTable2
{
	private Dictionary<int, string> namesByLocale = new Dictionary<int, string>();

	private Dictionary<string, int> names = new Dictionary<string, int>();

	public LocaleTable2()
	{
	}

	/// <summary>
	/// Registers the name under locale 1033.
	/// </summary>
	internal LocaleTable2(string name)
	{
		Add(name, 1033);
	}

	public bool IsEmpty()
	{
		return namesByLocale.Count == 0;
	}

	/// <summary>
	/// A null name throws CipherException. Duplicates are ignored per dictionary, so Add("A",1033)
	/// then Add("B",1033) makes both names known while GetName(1033) stays "A".
	/// </summary>
	public void Add(string name, int locale)
	{
		if (name == null)
		{
			throw new CipherException(StringDecoder2.GetString(1580478142));
		}
		if (!names.ContainsKey(name))
		{
			names.Add(name, 0);
		}
		if (!namesByLocale.ContainsKey(locale))
		{
			namesByLocale.Add(locale, name);
		}
	}

	/// <summary>
	/// An entry whose Text() is null is skipped entirely, and the language is stored as an int key.
	/// </summary>
	internal void Add(ResourceTable3.ResourceEntry entry)
	{
		if (entry.Text() != null)
		{
			if (!names.ContainsKey(entry.Text()))
			{
				names.Add(entry.Text(), 0);
			}
			if (!namesByLocale.ContainsKey((int)entry.Language()))
			{
				namesByLocale.Add((int)entry.Language(), entry.Text());
			}
		}
	}

	public bool Contains(string name)
	{
		return names.ContainsKey(name);
	}

	/// <summary>
	/// Order follows the dictionary's key enumeration.
	/// </summary>
	public string[] GetNames()
	{
		string[] array = new string[names.Keys.Count];
		int num = 0;
		foreach (string key in names.Keys)
		{
			array[num++] = key;
		}
		return array;
	}

	/// <summary>
	/// Scans locales in enumeration order, keeps the first non-empty name as a fallback and returns
	/// at once on any of the five listed codes. For {1031:"X", 2057:"Y"} the fallback becomes "X",
	/// then 2057 matches and "Y" is returned. An empty table returns string.Empty.
	/// </summary>
	public string GetPreferredName()
	{
		string result = string.Empty;
		foreach (int key in namesByLocale.Keys)
		{
			if (string.IsNullOrEmpty(result))
			{
				result = namesByLocale[key];
			}
			switch (key)
			{
			case 1033:
			case 3081:
			case 2057:
			case 4105:
			case 5129:
				return namesByLocale[key];
			}
		}
		return result;
	}

	public int[] GetLocales()
	{
		List<int> list = new List<int>();
		foreach (int key in namesByLocale.Keys)
		{
			list.Add(key);
		}
		return list.ToArray();
	}

	/// <summary>
	/// An unknown locale yields string.Empty, not null.
	/// </summary>
	public string GetName(int locale)
	{
		if (!namesByLocale.ContainsKey(locale))
		{
			return string.Empty;
		}
		return namesByLocale[locale];
	}

	/// <summary>
	/// Dictionary does not override GetHashCode, so this hash follows the identity of the names
	/// instance.
	/// </summary>
	public override int GetHashCode()
	{
		return names.GetHashCode();
	}

	/// <summary>
	/// A null table equals only a null string. Otherwise Equals checks membership, so table == "A"
	/// holds when "A" was added under any locale.
	/// </summary>
	public static bool operator ==(LocaleTable2 table, string name)
	{
		if ((object)table != null)
		{
			return table.Equals(name);
		}
		if (name != null)
		{
			return false;
		}
		return true;
	}

	public static bool operator ==(string name, LocaleTable2 table)
	{
		if ((object)table != null)
		{
			return table.Equals(name);
		}
		if (name != null)
		{
			return false;
		}
		return true;
	}

	public static bool operator !=(LocaleTable2 table, string name)
	{
		if ((object)table != null)
		{
			return !table.Equals(name);
		}
		if (name != null)
		{
			return true;
		}
		return false;
	}

	public static bool operator !=(string name, LocaleTable2 table)
	{
		if ((object)table != null)
		{
			return !table.Equals(name);
		}
		if (name != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A string argument tests name membership; any other object, including another table with the
	/// same names, is compared by reference.
	/// </summary>
	public override bool Equals(object obj)
	{
		string text = obj as string;
		if (text != null)
		{
			return Contains(text);
		}
		return ReferenceEquals(this, obj);
	}
}


/// <summary>
/// Mutable bag of rendering settings. Setters store the given reference without copying, and
/// getters return the live objects, so changes made through a getter affect this state. Payload and
/// title start null, and the numeric fields start at 0.
/// </summary>
internal sealed class RenderState10
{
	private NameList3 canvas;

	private ConfigurationData transform;

	private string title;

	private OctalKeyTable palette;

	private int width;

	private int height;

	private DoubleArrayHolder matrix;

	private ValueBuffer bounds;

	private int channels;

	private NameHolder2 brush;

	private double opacity;

	private CacheSettings font;

	private EntryTable5 stroke;

	private byte[] payload;

	public RenderState10()
	{
		canvas = new NameList3();
		transform = new ConfigurationData();
		palette = new OctalKeyTable();
		matrix = new DoubleArrayHolder();
		bounds = new ValueBuffer();
		brush = new NameHolder2();
		font = new CacheSettings();
		stroke = new EntryTable5();
		// Six values 1,0,0,1,0,0, which in the usual a b c d e f affine layout is the identity
		// transform.
		matrix.SetValues(new double[6] { 1.0, 0.0, 0.0, 1.0, 0.0, 0.0 });
		// Four bounds values, all zero.
		bounds.SetValues(new double[4]);
	}

	public byte[] GetPayload()
	{
		return payload;
	}

	public void SetPayload(byte[] value)
	{
		payload = value;
	}

	public NameList3 GetCanvas()
	{
		return canvas;
	}

	public void SetCanvas(NameList3 value)
	{
		canvas = value;
	}

	public ConfigurationData GetTransform()
	{
		return transform;
	}

	public void SetTransform(ConfigurationData value)
	{
		transform = value;
	}

	public string GetTitle()
	{
		return title;
	}

	public void SetTitle(string value)
	{
		title = value;
	}

	internal OctalKeyTable GetPalette()
	{
		return palette;
	}

	internal void SetPalette(OctalKeyTable value)
	{
		palette = value;
	}

	public int GetWidth()
	{
		return width;
	}

	public void SetWidth(int value)
	{
		width = value;
	}

	public int GetHeight()
	{
		return height;
	}

	public void SetHeight(int value)
	{
		height = value;
	}

	public DoubleArrayHolder GetMatrix()
	{
		return matrix;
	}

	public void SetMatrix(DoubleArrayHolder value)
	{
		matrix = value;
	}

	public ValueBuffer GetBounds()
	{
		return bounds;
	}

	public void SetBounds(ValueBuffer value)
	{
		bounds = value;
	}

	public int GetChannels()
	{
		return channels;
	}

	public void SetChannels(int value)
	{
		channels = value;
	}

	public NameHolder2 GetBrush()
	{
		return brush;
	}

	public void SetBrush(NameHolder2 value)
	{
		brush = value;
	}

	public double GetOpacity()
	{
		return opacity;
	}

	public void SetOpacity(double value)
	{
		opacity = value;
	}

	public CacheSettings GetFont()
	{
		return font;
	}

	public void SetFont(CacheSettings value)
	{
		font = value;
	}

	public EntryTable5 GetStroke()
	{
		return stroke;
	}

	public void SetStroke(EntryTable5 value)
	{
		stroke = value;
	}
}


internal sealed class LevelParser
{
	private Regex levelRegex;

	/// <summary>
	/// The decoded pattern is compiled once per instance and matched without regard to case.
	/// </summary>
	internal LevelParser()
	{
		levelRegex = RegexManager.CreateRegex(StringDecoder2.GetString(1580942797), RegexOptions.IgnoreCase | RegexOptions.Compiled);
	}

	/// <summary>
	/// level is -1 whenever the match fails; on success the depth comes from capture group 1.
	/// </summary>
	internal bool TryParseLevel(string text, out int level)
	{
		Match match = levelRegex.Match(text);
		level = -1;
		if (!match.Success)
		{
			return false;
		}
		level = CountLevel(match.Groups[1].Value);
		return true;
	}

	/// <summary>
	/// Depth is the dot count plus one: "1.2.3" gives 3, and an empty capture gives 1.
	/// </summary>
	private int CountLevel(string value)
	{
		int num = 0;
		string text = value;
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] == '.')
			{
				num++;
			}
		}
		return num + 1;
	}
}
