/*
 * Groups several independent internal helpers. SessionHost hands most of its operations to a
 * resource-backed executor. Other types build fixed-layout binary records, quote and parse date
 * format text, trace a shape outline, and serialize structured sequences with their fields in a
 * fixed order. The rest encode keys and big integers, wrap a 32-byte key, run ordinal string
 * searches, convert scaled units and compute a block-cipher MAC. Few of the types call one
 * another: BlockChainCipher uses StringHelpers for its error text, and several types share
 * ArrayCopier and StringTable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;
using Aspose.Cells;

/// <summary>
/// Keeps session state in private fields but passes nearly every operation to ResourceLoader2. Each
/// call opens a fresh resource stream and passes an identifier string plus arguments, including
/// this host when the operation acts on it. Only HasCredentials reads fields directly.
/// </summary>
internal sealed class SessionHost
{
	/// <summary>
	/// The order matters here: LoadState fills sessionData, hostKey and both counters first, so the
	/// Initialize step that follows sees them already populated.
	/// </summary>
	public SessionHost()
	{
		SessionHost.LoadState(ref this.sessionData, ref this.hostKey, ref this.primaryCount, ref this.secondaryCount);
		this.Initialize();
	}

	/// <summary>
	/// Runs one resource-backed operation with no arguments the first time the type is touched,
	/// before any instance or static member is used.
	/// </summary>
	static SessionHost()
	{
		ResourceLoader2.GetInstance().Execute(ResourceLoader2.OpenResourceStream(), "A*N:Em-X3a", null);
	}

	/// <summary>
	/// Returns the static Instance field as it stands; it is not created here, so it is null until
	/// something assigns it.
	/// </summary>
	public static SessionHost GetInstance()
	{
		return SessionHost.Instance;
	}

	/// <summary>
	/// Hands the given host to a resource-backed operation as its only argument and discards any
	/// result.
	/// </summary>
	private static void Register(SessionHost host)
	{
		ResourceLoader2.GetInstance().Execute(ResourceLoader2.OpenResourceStream(), "([:5Nm-X5g", new object[]
		{
			host
		});
	}

	/// <summary>
	/// Passes this host, the user name and the secret to a resource-backed evaluation and unboxes
	/// the result to bool, so a result of any other type makes the cast throw.
	/// </summary>
	internal bool TryAuthenticate(string userName, string secret)
	{
		return (bool)ResourceLoader2.GetInstance().Evaluate(ResourceLoader2.OpenResourceStream(), "=R#,:m-X5;", new object[]
		{
			this,
			userName,
			secret
		});
	}

	/// <summary>
	/// True only when both stored credential fields are non-null; an empty string still counts as
	/// present.
	/// </summary>
	internal bool HasCredentials()
	{
		return this.credentialName != null && this.credentialSecret != null;
	}

	internal void Refresh()
	{
		ResourceLoader2.GetInstance().Execute(ResourceLoader2.OpenResourceStream(), "KB_[em-X4=", new object[]
		{
			this
		});
	}

	/// <summary>
	/// GetDefaultOptions and GetFallbackOptions follow the same pattern with no arguments and
	/// differ only in the identifier passed; each result is cast to HostOptions.
	/// </summary>
	internal static HostOptions GetDefaultOptions()
	{
		return (HostOptions)ResourceLoader2.GetInstance().Evaluate(ResourceLoader2.OpenResourceStream(), "60[\\#m-X5S", null);
	}

	internal static HostOptions GetFallbackOptions()
	{
		return (HostOptions)ResourceLoader2.GetInstance().Evaluate(ResourceLoader2.OpenResourceStream(), "ror_6m-X5R", null);
	}

	internal static void ResetState()
	{
		ResourceLoader2.GetInstance().Execute(ResourceLoader2.OpenResourceStream(), "L?\\!hm-X5g", null);
	}

	/// <summary>
	/// GetBalance and GetLimit unbox straight to decimal, so the operation must return a boxed
	/// decimal; a boxed double or int would throw InvalidCastException.
	/// </summary>
	internal decimal GetBalance()
	{
		return (decimal)ResourceLoader2.GetInstance().Evaluate(ResourceLoader2.OpenResourceStream(), "L[\"*im-X5O", new object[]
		{
			this
		});
	}

	internal decimal GetLimit()
	{
		return (decimal)ResourceLoader2.GetInstance().Evaluate(ResourceLoader2.OpenResourceStream(), ">j:P>m-X5N", new object[]
		{
			this
		});
	}

	internal void Flush()
	{
		ResourceLoader2.GetInstance().Execute(ResourceLoader2.OpenResourceStream(), "j6>jpm-X3l", new object[]
		{
			this
		});
	}

	/// <summary>
	/// Static and private, so it receives the subscription to check rather than this host.
	/// </summary>
	private static bool IsSubscriptionValid(SubscriptionInfo subscription)
	{
		return (bool)ResourceLoader2.GetInstance().Evaluate(ResourceLoader2.OpenResourceStream(), "2sKVnm-X5M", new object[]
		{
			subscription
		});
	}

	internal string GetDisplayName()
	{
		return (string)ResourceLoader2.GetInstance().Evaluate(ResourceLoader2.OpenResourceStream(), "p$(c-m-X5L", new object[]
		{
			this
		});
	}

	internal UserProfile GetProfile()
	{
		return (UserProfile)ResourceLoader2.GetInstance().Evaluate(ResourceLoader2.OpenResourceStream(), "39f_om-X5L", new object[]
		{
			this
		});
	}

	/// <summary>
	/// Packs the four values into an object array, lets the resource operation overwrite entries in
	/// it, then copies them back into the ref parameters. The copy-back sits in finally, so the
	/// caller's variables are updated even when Execute throws; the int entries are unboxed and
	/// must remain boxed ints.
	/// </summary>
	private static void LoadState(ref SessionData data, ref string key, ref int first, ref int second)
	{
		object[] arguments = new object[]
		{
			data,
			key,
			first,
			second
		};
		Context2 context = ResourceLoader2.GetInstance();
		Stream stream = ResourceLoader2.OpenResourceStream();
		try
		{
			context.Execute(stream, "'^=oKm-X4A", arguments);
		}
		finally
		{
			data = (SessionData)arguments[0];
			key = (string)arguments[1];
			first = (int)arguments[2];
			second = (int)arguments[3];
		}
	}

	private void Initialize()
	{
		ResourceLoader2.GetInstance().Execute(ResourceLoader2.OpenResourceStream(), ")X6PQm-X4?", new object[]
		{
			this
		});
	}

	/// <summary>
	/// Shared instance returned by GetInstance; any code in the assembly can assign it.
	/// </summary>
	internal static SessionHost Instance;

	private SessionData sessionData;

	private string credentialName;

	private string credentialSecret;

	private string hostKey;

	private bool isActive;

	private int primaryCount;

	private int secondaryCount;
}

internal sealed class PivotFormatRecord : RecordBase
{
	/// <summary>
	/// Builds a 6-byte payload for record type 303. Bytes 0-1 hold FormatKind narrowed to short and
	/// bytes 2-5 the first four BitConverter bytes of FormatIndex, both in machine byte order.
	/// </summary>
	internal PivotFormatRecord(Aspose.Cells.Pivot.PivotTableFormat format)
	{
		base.RecordType = 303;
		this.Data = new byte[6];
		Array.Copy(BitConverter.GetBytes((short)format.FormatKind), 0, this.Data, 0, 2);
		Array.Copy(BitConverter.GetBytes(format.FormatIndex), 0, this.Data, 2, 4);
	}
}

/// <summary>
/// Takes every domain parameter from an existing EcDomain2 through its getters and adds a byte
/// payload.
/// </summary>
internal sealed class ByteBufferRecord : EcDomain2
{
	public ByteBufferRecord(EcDomain2 domain, byte[] payload) : base(domain.GetCurve(), domain.GetG(), domain.GetN(), domain.GetH(), domain.GetSeed())
	{
		this.payload = ByteBufferRecord.CopyBytes(payload);
	}

	/// <summary>
	/// The constructor and this getter both route the array through CopyBytes, so stored and
	/// returned arrays both come from ArrayCopier.Clone.
	/// </summary>
	public byte[] GetPayload()
	{
		return ByteBufferRecord.CopyBytes(this.payload);
	}

	private static byte[] CopyBytes(byte[] bytes)
	{
		return ArrayCopier.Clone(bytes);
	}

	private readonly byte[] payload;
}

internal sealed class DateTimeHelper
{
	internal static bool IsAfterOrEqual(DateTime left, DateTime right)
	{
		return left >= right;
	}

	internal static bool IsAfter(DateTime left, DateTime right)
	{
		return left > right;
	}

	internal static bool IsBeforeOrEqual(DateTime left, DateTime right)
	{
		return left <= right;
	}

	internal static bool IsBefore(DateTime left, DateTime right)
	{
		return left < right;
	}

	internal static TimeSpan Subtract(DateTime left, DateTime right)
	{
		return left - right;
	}

	internal static DateTime AddSpan(DateTime value, TimeSpan span)
	{
		return value + span;
	}

	/// <summary>
	/// Both parse methods call the same DateTime.Parse overload with the given culture, which
	/// throws FormatException on text it cannot read.
	/// </summary>
	internal static DateTime ParseWithCulture(string text, CultureInfo culture)
	{
		return DateTime.Parse(text, culture);
	}

	internal static DateTime ParseDateWithCulture(string text, CultureInfo culture)
	{
		return DateTime.Parse(text, culture);
	}

	internal static bool IsDateValue(object value)
	{
		return value is DateTime || value is DateTimeOffset;
	}

	/// <summary>
	/// Only a boxed DateTime converts; any other value, including a DateTimeOffset that IsDateValue
	/// accepts, yields DateTime.MinValue.
	/// </summary>
	internal static DateTime AsDateTime(object value)
	{
		if (value is DateTime)
		{
			return (DateTime)value;
		}
		return DateTime.MinValue;
	}

	/// <summary>
	/// Moves one position forward when the character at index is one of the listed date and time
	/// format letters, otherwise returns index unchanged, so a caller can tell by equality whether
	/// a letter was consumed.
	/// </summary>
	internal static int SkipDateToken(char[] chars, int index, int end)
	{
		switch (chars[index])
		{
		case 'G':
		case 'H':
		case 'M':
		case 'd':
		case 'f':
		case 'g':
		case 'h':
		case 'm':
		case 's':
		case 't':
		case 'y':
		case 'z':
			return index + 1;
		default:
			return index;
		}
	}

	/// <summary>
	/// Each format getter returns a fixed StringTable entry. GetFormatWithCode does not read its
	/// arguments, and GetFormatDate and GetFormatTime return the same entries as GetFormatDateOnly
	/// and GetFormatTimeOnly.
	/// </summary>
	internal static string GetFormatPrimary()
	{
		return StringTable.GetString(-301410890);
	}

	internal static string GetFormatWithCode(int code, short subCode)
	{
		return StringTable.GetString(-301236346);
	}

	internal static string GetFormatSecondary()
	{
		return StringTable.GetString(-301236227);
	}

	internal static string GetFormatTertiary()
	{
		return StringTable.GetString(-301236245);
	}

	internal static string GetFormatDateOnly()
	{
		return StringTable.GetString(-301416211);
	}

	internal static string GetFormatTimeOnly()
	{
		return StringTable.GetString(-301416208);
	}

	public static string GetFormatDate()
	{
		return StringTable.GetString(-301416211);
	}

	public static string GetFormatTime()
	{
		return StringTable.GetString(-301416208);
	}

	/// <summary>
	/// Appends one literal character so it stays quoted, merging into a quoted run already at the
	/// builder's end when possible. A plain character goes inside a trailing quote: builder 'ab'
	/// plus c gives 'abc'; with no trailing quote it is wrapped as 'c'.
	/// </summary>
	internal static void AppendQuotedChar(StringBuilder builder, char value)
	{
		char c = value;
		if (c != '"')
		{
			if (c != '\'')
			{
				if (builder.Length > 0)
				{
					char last = builder[builder.Length - 1];
					if (last == '"' || last == '\'')
					{
						builder.Insert(builder.Length - 1, value);
						return;
					}
				}
				builder.Append('\'');
				builder.Append(value);
				builder.Append('\'');
				return;
			}
			else
			{
				// A single quote cannot sit inside a single-quoted run, so it is tucked only into
				// a trailing double-quoted run; otherwise a fixed table string is appended.
				if (builder.Length > 0 && builder[builder.Length - 1] == '"')
				{
					builder.Insert(builder.Length - 1, '\'');
					return;
				}
				builder.Append(StringTable.GetString(-301236258));
				return;
			}
		}
		else if (builder.Length > 0 && builder[builder.Length - 1] == '\'')
		{
			// A double quote is likewise tucked only into a trailing single-quoted run, else a
			// fixed table string is appended.
			builder.Insert(builder.Length - 1, '"');
			return;
		}
		builder.Append(StringTable.GetString(-301236256));
	}

	/// <summary>
	/// Quotes chars[start..end) as literal text. It reuses a quote already at the builder's end, or
	/// opens one that differs from the first character. Whenever a character equals the active
	/// quote, the run is closed and reopened with the other quote so that character is enclosed.
	/// </summary>
	internal static void AppendQuotedSegment(StringBuilder builder, char[] chars, int start, int end)
	{
		if (start >= end)
		{
			return;
		}
		char quote = ' ';
		if (builder.Length > 0 && (builder[builder.Length - 1] == '"' || builder[builder.Length - 1] == '\''))
		{
			quote = builder[builder.Length - 1];
			builder.Length--;
		}
		else
		{
			if (chars[start] == '\'')
			{
				quote = '"';
			}
			else
			{
				quote = '\'';
			}
			builder.Append(quote);
			builder.Append(chars[start]);
			start++;
		}
		// Example on an empty builder with a'b: the quote is ', giving 'a; the ' then closes the
		// run and " opens, the ' is appended, then b and the closing " give 'a'"'b".
		while (start < end)
		{
			if (chars[start] == quote)
			{
				builder.Append(quote);
				if (quote != '"')
				{
					if (quote == '\'')
					{
						quote = '"';
					}
				}
				else
				{
					quote = '\'';
				}
				builder.Append(quote);
			}
			builder.Append(chars[start]);
			start++;
		}
		builder.Append(quote);
	}

	/// <summary>
	/// Appends already-quoted text from chars[start..end). When the builder ends with the same
	/// quote that opens the span, the runs merge: the builder's closing quote is dropped and the
	/// span's opening quote skipped. Characters are then copied up to the span's closing quote,
	/// which is skipped, and the quote is re-appended. Builder 'ab' plus 'cd'ef gives 'abcd'ef.
	/// </summary>
	internal static void AppendUnquoted(StringBuilder builder, char[] chars, int start, int end)
	{
		if (builder.Length < 1)
		{
			builder.Append(chars, start, end - start);
			return;
		}
		char last = builder[builder.Length - 1];
		if (last == chars[start] && (last == '"' || last == '\''))
		{
			builder.Length--;
			start++;
			while (start < end)
			{
				if (chars[start] == last)
				{
					start++;
					break;
				}
				builder.Append(chars[start]);
				start++;
			}
			builder.Append(last);
		}
		if (start < end)
		{
			builder.Append(chars, start, end - start);
		}
	}

	/// <summary>
	/// Returns the index just past a quoted run starting at index, or index + 1 for any other
	/// character. For 'ab'c at 0 it returns 4; an unterminated run returns end + 1, beyond the
	/// range.
	/// </summary>
	internal static int SkipQuotedValue(char[] chars, int index, int end)
	{
		char quote = chars[index];
		if (quote == '"' || quote == '\'')
		{
			index++;
			while (index < end)
			{
				if (chars[index] == quote)
				{
					break;
				}
				index++;
			}
		}
		return index + 1;
	}

	/// <summary>
	/// Strips quote characters from chars[start..end) but keeps the text between them, so a'b'c
	/// becomes abc. The builder is created only at the first quote, seeded with the prefix before
	/// it; a span with no quotes is returned as a plain substring. The capacity allows for one pair
	/// of quotes being removed.
	/// </summary>
	internal static string UnquoteSpan(char[] chars, int start, int end)
	{
		StringBuilder stringBuilder = null;
		for (int i = start; i < end; i++)
		{
			char quote = chars[i];
			if (quote == '"' || quote == '\'')
			{
				if (stringBuilder == null)
				{
					stringBuilder = new StringBuilder(Math.Max(0, end - start - 2));
					if (start < i)
					{
						stringBuilder.Append(chars, start, i - start);
					}
				}
				i++;
				start = i;
				while (i < end)
				{
					if (chars[i] == quote)
					{
						break;
					}
					i++;
				}
				if (start < i)
				{
					stringBuilder.Append(chars, start, i - start);
				}
				start = i + 1;
			}
		}
		if (stringBuilder != null)
		{
			if (start < end)
			{
				stringBuilder.Append(chars, start, end - start);
			}
			return stringBuilder.ToString();
		}
		return new string(chars, start, end - start);
	}

	/// <summary>
	/// Inserts a zero when the character two places before the first colon is not a digit, turning
	/// T9:30 into T09:30. Text with no colon, or with two digits before it, is returned unchanged;
	/// later colons are not examined.
	/// </summary>
	internal static string PadHourField(string text)
	{
		int colon = text.IndexOf(':');
		if (colon == -1)
		{
			return text;
		}
		char[] array = text.ToCharArray();
		StringBuilder stringBuilder = null;
		if (!char.IsDigit(array[colon - 2]))
		{
			stringBuilder = new StringBuilder();
			stringBuilder.Append(array, 0, colon - 1);
			stringBuilder.Append('0');
			stringBuilder.Append(array, colon - 1, array.Length - colon + 1);
		}
		if (stringBuilder == null)
		{
			return text;
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Chooses a parser by length. Text of 12 or more characters is hour-padded, parsed with the
	/// invariant culture, adjusted to universal time and marked Utc. Exactly 8 characters, and
	/// other lengths up to 10, each use a fixed exact format; length 11 returns DateTime.MinValue.
	/// ParseExact throws FormatException on a mismatch.
	/// </summary>
	internal static DateTime ParseDateTimeText(string value)
	{
		string text = value;
		if (text.Length >= 12)
		{
			text = DateTimeHelper.PadHourField(text);
			return DateTime.SpecifyKind(DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal), DateTimeKind.Utc);
		}
		if (text.Length == 8)
		{
			return DateTime.ParseExact(text, StringTable.GetString(-301338724), CultureInfo.InvariantCulture);
		}
		if (text.Length <= 10)
		{
			return DateTime.ParseExact(text, StringTable.GetString(-301427971), CultureInfo.InvariantCulture);
		}
		return DateTime.MinValue;
	}
}

internal sealed class CylinderShape : ShapeBase
{
	internal CylinderShape(RenderContext context, float left, float top, ShapeRenderer2 renderer) : base(context, left, top, renderer)
	{
	}

	/// <summary>
	/// Traces an outline chosen by the current global style. The top and bottom edges are each two
	/// half-ellipse arcs, one over each half of the width, inside bands 0.2 of the height tall.
	/// Vertical sides join them from 0.1 to 0.9 of the height. Styles 2 and 4 reverse every arc's
	/// sweep relative to 1 and 3, so each edge bends the other way; any other style returns an
	/// empty path.
	/// </summary>
	internal override GraphicsPath BuildOutline(RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		GraphicsPath graphicsPath = new GraphicsPath();
		switch (RenderContext2.CurrentStyle)
		{
		case 1:
		case 3:
			graphicsPath.AddArc(x, y, 0.5f * width, 0.2f * height, 180f, -180f);
			graphicsPath.AddArc(x + 0.5f * width, y, 0.5f * width, 0.2f * height, 180f, 180f);
			graphicsPath.AddLine(x + width, y + 0.1f * height, x + width, y + 0.9f * height);
			graphicsPath.AddArc(x + 0.5f * width, y + 0.8f * height, 0.5f * width, 0.2f * height, 0f, -180f);
			graphicsPath.AddArc(x, y + 0.8f * height, 0.5f * width, 0.2f * height, 0f, 180f);
			graphicsPath.AddLine(x, y + 0.9f * height, x, y + 0.1f * height);
			break;
		case 2:
		case 4:
			graphicsPath.AddArc(x, y, 0.5f * width, 0.2f * height, 180f, 180f);
			graphicsPath.AddArc(x + bounds.Width * 0.5f, y, 0.5f * width, 0.2f * height, 180f, -180f);
			graphicsPath.AddLine(x + width, y + 0.1f * height, x + width, y + 0.9f * height);
			graphicsPath.AddArc(x + bounds.Width * 0.5f, y + 0.8f * height, 0.5f * width, 0.2f * height, 0f, 180f);
			graphicsPath.AddArc(x, y + 0.8f * height, 0.5f * width, 0.2f * height, 0f, -180f);
			graphicsPath.AddLine(x, y + 0.9f * height, x, y + 0.1f * height);
			break;
		}
		return graphicsPath;
	}

	/// <summary>
	/// Narrows the bounds to the body band before the base class applies them.
	/// </summary>
	internal override void ApplyBounds(RectangleF bounds)
	{
		bounds = this.GetBodyBounds(bounds);
		base.ApplyBounds(bounds);
	}

	/// <summary>
	/// Keeps the middle 60% of the height between the two 20% cap bands: bounds (0, 0, 100, 50)
	/// become (0, 10, 100, 30).
	/// </summary>
	private RectangleF GetBodyBounds(RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y + bounds.Height * 0.2f;
		return new RectangleF(x, y, bounds.Width, bounds.Height * 0.6f);
	}
}

internal sealed partial class FourPartSequence : WritableContent
{
	/// <summary>
	/// The first element is always Asn1Integer.Default; only the other three come from the caller.
	/// </summary>
	public FourPartSequence(FunctionWrapper keyInfo, SequenceWrapper3 parameters, BodyBlock digest)
	{
		this.algorithmId = Asn1Integer.Default;
		this.keyInfo = keyInfo;
		this.parameters = parameters;
		this.digest = digest;
	}

	/// <summary>
	/// Null maps to null and an existing instance is returned unchanged; anything else goes through
	/// Asn1Collection.FromObject into the constructor overload that takes a collection.
	/// </summary>
	public static FourPartSequence FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		FourPartSequence sequence = value as FourPartSequence;
		if (sequence != null)
		{
			return sequence;
		}
		return new FourPartSequence(Asn1Collection.FromObject(value));
	}

	/// <summary>
	/// FromContext and FromTagged differ only in using Asn1Collection.FromStream or
	/// FromStreamOptional on the expression.
	/// </summary>
	public static FourPartSequence FromContext(CellRangeExpression expression, bool isExplicit)
	{
		return new FourPartSequence(Asn1Collection.FromStream(expression, isExplicit));
	}

	public static FourPartSequence FromTagged(CellRangeExpression expression, bool isExplicit)
	{
		return new FourPartSequence(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public BodyBlock GetDigest()
	{
		return this.digest;
	}

	public FunctionWrapper GetKeyInfo()
	{
		return this.keyInfo;
	}

	public SequenceWrapper3 GetParameters()
	{
		return this.parameters;
	}

	public Asn1Integer GetAlgorithmId()
	{
		return this.algorithmId;
	}

	/// <summary>
	/// Emits the fields in a fixed order: algorithm identifier, key info, parameters, digest.
	/// </summary>
	public override BinaryObject Open()
	{
		return new CompositeComponent(new WritableContent[]
		{
			this.algorithmId,
			this.keyInfo,
			this.parameters,
			this.digest
		});
	}

	private readonly Asn1Integer algorithmId;

	private readonly FunctionWrapper keyInfo;

	private readonly SequenceWrapper3 parameters;

	private readonly BodyBlock digest;
}

internal abstract class KeyConverter
{
	protected KeyConverter()
	{
	}

	/// <summary>
	/// Stores the wrapped value under key 12, replacing any earlier entry; LoadValue reads the same
	/// slot and returns null when it is absent.
	/// </summary>
	public static void StoreValue(IDictionary<int, byte[]> extensions, byte[] value)
	{
		extensions[12] = KeyConverter.Wrap(value);
	}

	public static byte[] LoadValue(IDictionary<int, byte[]> extensions)
	{
		byte[] data = BinaryHelper3.GetExtension(extensions, 12);
		if (data != null)
		{
			return KeyConverter.Unwrap(data);
		}
		return null;
	}

	/// <summary>
	/// Wrap rejects null with ShortCodeException(80), while Unwrap rejects null with
	/// ArgumentNullException before decoding.
	/// </summary>
	public static byte[] Wrap(byte[] value)
	{
		if (value == null)
		{
			throw new ShortCodeException(80);
		}
		return BinaryHelper3.EncodeOpaque(value);
	}

	public static byte[] Unwrap(byte[] data)
	{
		if (data == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301659081));
		}
		return BinaryHelper3.DecodeOpaque(data, 1);
	}

	/// <summary>
	/// The leading 1 makes the big integer non-negative whatever the high bit of the first byte.
	/// </summary>
	public static Org.BouncyCastle.Math.BigInteger ReadBigInteger(Stream input)
	{
		return new Org.BouncyCastle.Math.BigInteger(1, BinaryHelper3.ReadOpaque(input, 1));
	}

	public static void WriteBigInteger(Org.BouncyCastle.Math.BigInteger value, Stream output)
	{
		BinaryHelper3.WriteOpaque(BigIntegerGenerator.ToUnsignedBytes(value), output);
	}

	/// <summary>
	/// True only when the code's type lies in 21 to 23 inclusive.
	/// </summary>
	public static bool IsValidCode(int code)
	{
		int type = BinaryHelper3.GetCodeType(code);
		return type >= 21 && type <= 23;
	}
}

internal abstract class ByteProvider
{
	protected ByteProvider()
	{
	}

	public abstract byte GetKind();
}

internal sealed class EntryCollection3 : CollectionBase
{
	public EntryCollection3()
	{
	}

	/// <summary>
	/// Appends a pair and returns its zero-based position, usable with the indexer.
	/// </summary>
	internal int AddEntry(int start, int end)
	{
		IndexPair value = default(IndexPair);
		value.StartIndex = start;
		value.EndIndex = end;
		base.InnerList.Add(value);
		return base.InnerList.Count - 1;
	}

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public IndexPair this[int index]
	{
		get
		{
			return (IndexPair)base.InnerList[index];
		}
		set
		{
			base.InnerList[index] = value;
		}
	}

	/// <summary>
	/// Seeds the hash with the count, then mixes each pair's start and end by a factor of 31,
	/// wrapping on overflow. One entry (2, 5): 1, then 1*31+2 = 33, then 33*31+5 = 1028. Order
	/// matters, as it does in Equals.
	/// </summary>
	public override int GetHashCode()
	{
		unchecked
		{
			int hash = base.Count;
			for (int i = 0; i < base.Count; i++)
			{
				IndexPair pair = (IndexPair)base.InnerList[i];
				hash = hash * 31 + pair.StartIndex;
				hash = hash * 31 + pair.EndIndex;
			}
			return hash;
		}
	}

	/// <summary>
	/// Equal only to another EntryCollection3 with the same count and identical pairs at every
	/// position.
	/// </summary>
	public override bool Equals(object obj)
	{
		EntryCollection3 other = obj as EntryCollection3;
		if (other == null)
		{
			return false;
		}
		if (base.Count != other.Count)
		{
			return false;
		}
		for (int i = 0; i < base.Count; i++)
		{
			IndexPair left = (IndexPair)base.InnerList[i];
			IndexPair right = (IndexPair)other.InnerList[i];
			if (left.EndIndex != right.EndIndex || left.StartIndex != right.StartIndex)
			{
				return false;
			}
		}
		return true;
	}
}

internal sealed class IntegerRecord : RecordBase
{
	internal IntegerRecord()
	{
		base.RecordType = 370;
	}

	/// <summary>
	/// Builds the payload for record type 370: four bytes of value in machine byte order, then the
	/// flag byte.
	/// </summary>
	internal void SetHeader(int value, byte flag)
	{
		this.Data = new byte[5];
		Array.Copy(BitConverter.GetBytes(value), 0, this.Data, 0, 4);
		this.Data[4] = flag;
	}
}

internal sealed class Key32 : FlagOperand
{
	public Key32(RandomSource3 random) : base(true)
	{
		Curve25519Helper.GeneratePrivateKey(random, this.keyData);
	}

	/// <summary>
	/// CheckLength runs before the chained constructor, so an array that is not exactly 32 bytes is
	/// rejected before any copy.
	/// </summary>
	public Key32(byte[] bytes) : this(Key32.CheckLength(bytes), 0)
	{
	}

	/// <summary>
	/// Copies 32 bytes starting at offset; the buffer must hold that many from offset or Array.Copy
	/// throws.
	/// </summary>
	public Key32(byte[] buffer, int offset) : base(true)
	{
		Array.Copy(buffer, offset, this.keyData, 0, Key32.KeySize);
	}

	/// <summary>
	/// Throws EndOfStreamException when the stream yields fewer than 32 bytes.
	/// </summary>
	public Key32(Stream input) : base(true)
	{
		if (Key32.KeySize != StreamUtil.ReadFully(input, this.keyData))
		{
			throw new EndOfStreamException(StringTable.GetString(-301845534));
		}
	}

	public void CopyKeyTo(byte[] buffer, int offset)
	{
		Array.Copy(this.keyData, 0, buffer, offset, Key32.KeySize);
	}

	public byte[] GetKeyBytes()
	{
		return ArrayCopier.Clone(this.keyData);
	}

	/// <summary>
	/// Derives the matching 32-byte public key from the stored private key.
	/// </summary>
	public KeyBlock ToScalar()
	{
		byte[] publicKey = new byte[32];
		Curve25519Helper.GeneratePublicKey(this.keyData, 0, publicKey, 0);
		return new KeyBlock(publicKey, 0);
	}

	/// <summary>
	/// Writes the agreement computed from the stored private key and the given public key into
	/// buffer at offset, throwing InvalidOperationException when the helper reports failure.
	/// </summary>
	public void VerifyWith(KeyBlock publicKey, byte[] buffer, int offset)
	{
		byte[] encoded = new byte[32];
		publicKey.CopyTo(encoded, 0);
		if (!Curve25519Helper.CalculateAgreement(this.keyData, 0, encoded, 0, buffer, offset))
		{
			throw new InvalidOperationException(StringTable.GetString(-301845708));
		}
	}

	private static byte[] CheckLength(byte[] bytes)
	{
		if (bytes.Length != Key32.KeySize)
		{
			throw new ArgumentException(StringTable.GetString(-301850025) + Key32.KeySize.ToString(), StringTable.GetString(-301845738));
		}
		return bytes;
	}

	public static readonly int KeySize = 32;

	public static readonly int DefaultSize = 32;

	/// <summary>
	/// Fixed 32-byte key, allocated with the instance and filled by whichever constructor runs.
	/// </summary>
	private readonly byte[] keyData = new byte[Key32.KeySize];
}

internal sealed class PairedCountRecord : SegmentRenderer
{
	/// <summary>
	/// Reads two unsigned 32-bit counts in this order and stores them as long, so the full unsigned
	/// range fits.
	/// </summary>
	internal PairedCountRecord(ExtendedBinaryInput input, GraphicsRecorder recorder)
	{
		this.firstCount = input.ReadUInt32();
		this.secondCount = input.ReadUInt32();
		this.recorder = recorder;
	}

	internal override void RenderSegments(SegmentData[] segments)
	{
	}

	private long firstCount;

	private long secondCount;

	private GraphicsRecorder recorder;
}

internal sealed class EmptyMarker
{
}

internal sealed partial class IntegerTripleSequence : WritableContent
{
	/// <summary>
	/// Wraps the three big integers as Asn1Integer; the version stays an int until Open encodes it.
	/// </summary>
	public IntegerTripleSequence(int version, Org.BouncyCastle.Math.BigInteger modulus, Org.BouncyCastle.Math.BigInteger generator, Org.BouncyCastle.Math.BigInteger order)
	{
		this.version = version;
		this.modulus = new Asn1Integer(modulus);
		this.generator = new Asn1Integer(generator);
		this.order = new Asn1Integer(order);
	}

	/// <summary>
	/// Same conversion rules as FourPartSequence.FromObject: null to null, an existing instance as
	/// is, anything else through Asn1Collection.
	/// </summary>
	public static IntegerTripleSequence FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		IntegerTripleSequence sequence = value as IntegerTripleSequence;
		if (sequence != null)
		{
			return sequence;
		}
		return new IntegerTripleSequence(Asn1Collection.FromObject(value));
	}

	public static IntegerTripleSequence FromContext(CellRangeExpression expression, bool isExplicit)
	{
		return new IntegerTripleSequence(Asn1Collection.FromStream(expression, isExplicit));
	}

	public static IntegerTripleSequence FromContextStrict(CellRangeExpression expression, bool isExplicit)
	{
		return new IntegerTripleSequence(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public int GetVersion()
	{
		return this.version;
	}

	public Org.BouncyCastle.Math.BigInteger GetModulus()
	{
		return this.modulus.GetValue();
	}

	public Org.BouncyCastle.Math.BigInteger GetGenerator()
	{
		return this.generator.GetValue();
	}

	public Org.BouncyCastle.Math.BigInteger GetOrder()
	{
		return this.order.GetValue();
	}

	/// <summary>
	/// Encodes a DER sequence in the order version, modulus, generator, order.
	/// </summary>
	public override BinaryObject Open()
	{
		return new DerSequence(new WritableContent[]
		{
			Asn1Integer.FromInt(this.version),
			this.modulus,
			this.generator,
			this.order
		});
	}

	private readonly int version;

	private readonly Asn1Integer modulus;

	private readonly Asn1Integer generator;

	private readonly Asn1Integer order;
}

internal static class StringHelpers
{
	internal static bool EqualsIgnoreCase(string left, string right)
	{
		return string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// Returns null both when the variable is unset and when reading it raises SecurityException.
	/// </summary>
	internal static string GetEnvironmentValue(string name)
	{
		string environmentVariable;
		try
		{
			environmentVariable = Environment.GetEnvironmentVariable(name);
		}
		catch (SecurityException)
		{
			environmentVariable = null;
		}
		return environmentVariable;
	}

	/// <summary>
	/// All searches use the invariant culture's CompareInfo with ordinal options, so they compare
	/// code units and do not vary with the current culture.
	/// </summary>
	internal static int IndexOfChar(string source, char value)
	{
		return StringHelpers.compareInfo.IndexOf(source, value, CompareOptions.Ordinal);
	}

	internal static int IndexOfText(string source, string value)
	{
		return StringHelpers.compareInfo.IndexOf(source, value, CompareOptions.Ordinal);
	}

	internal static int IndexOfCharFrom(string source, char value, int startIndex)
	{
		return StringHelpers.compareInfo.IndexOf(source, value, startIndex, CompareOptions.Ordinal);
	}

	internal static int IndexOfTextFrom(string source, string value, int startIndex)
	{
		return StringHelpers.compareInfo.IndexOf(source, value, startIndex, CompareOptions.Ordinal);
	}

	internal static bool IsProcess64Bit()
	{
		return Environment.Is64BitProcess;
	}

	internal static int LastIndexOfText(string source, string value)
	{
		return StringHelpers.compareInfo.LastIndexOf(source, value, CompareOptions.Ordinal);
	}

	internal static bool StartsWithText(string source, string prefix)
	{
		return StringHelpers.compareInfo.IsPrefix(source, prefix, CompareOptions.Ordinal);
	}

	internal static bool StartsWithIgnoreCase(string source, string prefix)
	{
		return StringHelpers.compareInfo.IsPrefix(source, prefix, CompareOptions.OrdinalIgnoreCase);
	}

	internal static bool EndsWithText(string source, string suffix)
	{
		return StringHelpers.compareInfo.IsSuffix(source, suffix, CompareOptions.Ordinal);
	}

	internal static string GetTypeName(object value)
	{
		return StringHelpers.GetTypeFullName((value != null) ? value.GetType() : null);
	}

	/// <summary>
	/// Falls back to a fixed table string when the type is null or has no full name, as with
	/// generic type parameters.
	/// </summary>
	internal static string GetTypeFullName(Type type)
	{
		string text = (type != null) ? type.FullName : null;
		if (text == null)
		{
			text = StringTable.GetString(-301362347);
		}
		return text;
	}

	private static readonly CompareInfo compareInfo = CultureInfo.InvariantCulture.CompareInfo;
}

internal sealed class ScaleConverter : IndexMapper
{
	/// <summary>
	/// Caches scale times 20 and times 1440 so each conversion below divides once; the Scale setter
	/// refreshes both, so change scale only through it.
	/// </summary>
	internal ScaleConverter(double scale)
	{
		this.scale = scale;
		this.twentiethsFactor = scale * 20.0;
		this.twipsFactor = scale * 1440.0;
	}

	public double Scale
	{
		get
		{
			return this.scale;
		}
		set
		{
			this.scale = value;
			this.twentiethsFactor = value * 20.0;
			this.twipsFactor = value * 1440.0;
		}
	}

	/// <summary>
	/// Adds one before scaling and truncates toward zero: value 9 at scale 1.5 gives 15.
	/// </summary>
	public int ToScaledSize(int value)
	{
		return (int)((value + 1) * this.scale);
	}

	public int RoundToUnits(int value)
	{
		return value;
	}

	/// <summary>
	/// Inverse direction, also truncated: 15 at scale 1.5 gives 10.
	/// </summary>
	public int ToUnits(int value)
	{
		return (int)(value / this.scale);
	}

	/// <summary>
	/// Divides by scale * 20: at scale 1, 40 gives 2.0; ToTwips divides by scale * 1440 instead.
	/// </summary>
	public double ToTwentieths(int value)
	{
		return value / this.twentiethsFactor;
	}

	public double ToTwips(int value)
	{
		return value / this.twipsFactor;
	}

	public int PassThrough(int value)
	{
		return value;
	}

	private double scale;

	private double twentiethsFactor;

	private double twipsFactor;
}

internal sealed class StringRecord3 : RecordBase
{
	/// <summary>
	/// Record type 335, sized at 12 bytes plus two per name character: Flags at 0, TimeoutMs at 4,
	/// and the name written from offset 8 by WriteEmptyableString. A 5-character name gives 22
	/// bytes.
	/// </summary>
	public StringRecord3(SessionOptions options)
	{
		base.RecordType = 335;
		int size = 12 + options.GetProfileName().Length * 2;
		this.Data = new byte[size];
		int offset = 0;
		Array.Copy(BitConverter.GetBytes(options.Flags), 0, this.Data, offset, 4);
		offset += 4;
		Array.Copy(BitConverter.GetBytes(options.TimeoutMs), 0, this.Data, offset, 4);
		offset += 4;
		BinaryRecordCodec.WriteEmptyableString(this.Data, offset, options.GetProfileName());
	}
}

/// <summary>
/// Chains blocks through the cipher engine: each full block is XORed into the running mac and
/// encrypted. The last block is also XORed with a mask before its final encryption.
/// </summary>
internal sealed class BlockChainCipher : AlgorithmSpec
{
	/// <summary>
	/// Sizes are given in bits and divided by 8; all four working arrays are one block long.
	/// </summary>
	public BlockChainCipher(int blockBits, int macBits)
	{
		this.cipher = new BlockCipherEngine(blockBits);
		this.blockSize = blockBits / 8;
		this.macSize = macBits / 8;
		this.mac = new byte[this.blockSize];
		this.work = new byte[this.blockSize];
		this.mask = new byte[this.blockSize];
		this.buffer = new byte[this.blockSize];
	}

	/// <summary>
	/// Accepts only ByteBuffer9 parameters, initializes the engine for encryption, then resets
	/// state through Flush, which needs the keyed engine to compute the mask.
	/// </summary>
	public void Attach(CipherParameters parameters)
	{
		if (!(parameters is ByteBuffer9))
		{
			throw new ArgumentException(StringTable.GetString(-301805668) + StringHelpers.GetTypeName(parameters));
		}
		this.cipher.Init(true, parameters);
		this.Flush();
	}

	public string AlgorithmName
	{
		get
		{
			return StringTable.GetString(-301805594);
		}
	}

	public int Length()
	{
		return this.macSize;
	}

	/// <summary>
	/// A full buffer is processed only when another byte arrives, so the final block always stays
	/// buffered for DoFinal to mask.
	/// </summary>
	public void ProcessByte(byte input)
	{
		if (this.bufferOffset == this.buffer.Length)
		{
			this.UpdateBlock(this.buffer, 0);
			this.bufferOffset = 0;
		}
		this.buffer[this.bufferOffset++] = input;
	}

	/// <summary>
	/// Processes whole blocks only while more than one block remains, leaving one to a full block
	/// buffered. With block size 16, an empty buffer and 40 bytes: 16 go through the buffer, 16 go
	/// directly, and 8 remain. With 32 bytes, 16 remain buffered.
	/// </summary>
	public void ProcessBytes(byte[] input, int offset, int length)
	{
		if (length < 0)
		{
			throw new ArgumentException(StringTable.GetString(-301825212));
		}
		int cipherBlockSize = this.cipher.GetBlockSize();
		int gap = cipherBlockSize - this.bufferOffset;
		if (length > gap)
		{
			Array.Copy(input, offset, this.buffer, this.bufferOffset, gap);
			this.UpdateBlock(this.buffer, 0);
			this.bufferOffset = 0;
			length -= gap;
			offset += gap;
			while (length > cipherBlockSize)
			{
				this.UpdateBlock(input, offset);
				length -= cipherBlockSize;
				offset += cipherBlockSize;
			}
		}
		Array.Copy(input, offset, this.buffer, this.bufferOffset, length);
		this.bufferOffset += length;
	}

	/// <summary>
	/// Sets mac to the encryption of mac XOR the block, using work as scratch.
	/// </summary>
	private void UpdateBlock(byte[] input, int offset)
	{
		this.XorBlocks(this.mac, 0, input, offset, this.work);
		this.cipher.ProcessBlock(this.work, 0, this.mac, 0);
	}

	private void XorBlocks(byte[] left, int leftOffset, byte[] right, int rightOffset, byte[] output)
	{
		for (int i = 0; i < this.blockSize; i++)
		{
			output[i] = (byte)(left[i + leftOffset] ^ right[i + rightOffset]);
		}
	}

	/// <summary>
	/// Requires the buffer to be empty or exactly full, so a partial block throws and empty input
	/// passes. The result encrypts mac XOR last block XOR mask and is truncated to macSize bytes.
	/// State is not reset here; Flush or Attach does that.
	/// </summary>
	public int DoFinal(byte[] output, int offset)
	{
		if (this.bufferOffset % this.buffer.Length != 0)
		{
			throw new ProcessingBaseException(StringTable.GetString(-301805612));
		}
		ArgumentChecks.CheckOutputLength(output, offset, this.macSize, StringTable.GetString(-301823028));
		this.XorBlocks(this.mac, 0, this.buffer, 0, this.work);
		this.XorBlocks(this.work, 0, this.mask, 0, this.mac);
		this.cipher.ProcessBlock(this.mac, 0, this.mac, 0);
		Array.Copy(this.mac, 0, output, offset, this.macSize);
		return this.macSize;
	}

	/// <summary>
	/// Zeroes all buffers, then encrypts the zero block in place to form the mask, so the engine
	/// must already be initialized.
	/// </summary>
	public void Flush()
	{
		ArrayCopier.Fill(this.mac, 0);
		ArrayCopier.Fill(this.work, 0);
		ArrayCopier.Fill(this.mask, 0);
		ArrayCopier.Fill(this.buffer, 0);
		this.cipher.ProcessBlock(this.mask, 0, this.mask, 0);
		this.bufferOffset = 0;
	}

	private int macSize;

	private BlockCipherEngine cipher;

	private int blockSize;

	private byte[] mac;

	private byte[] work;

	private byte[] mask;

	private byte[] buffer;

	private int bufferOffset;
}
