/*
 * Holds several small helpers. A frequency converter scales values between Hz and kHz by a factor
 * of 1000. A unary expression node forwards its element type to the expression it wraps. Fixed
 * output modes map to description strings, and report sections each write one attributed element.
 * A stream pipeline decodes input, transforms it and writes the result. A resource helper maps a
 * known name to text, caches that text as a UTF-8 stream and parses it as XML with external
 * resolution turned off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using System.Xml;
using System.Xml.XPath;

/// <summary>
/// Declares Hz as its base unit and 1000 as its multiplier, so kHz is 1000 Hz.
/// </summary>
internal sealed class FrequencyConverter : LengthBase
{
	protected override LengthUnit2 UnitType()
	{
		return LengthUnit2.Frequency;
	}

	protected override int Multiplier()
	{
		return 1000;
	}

	protected override CssUnit3 BaseUnit()
	{
		return CssUnit3.Hz;
	}

	public override bool IsSupported(CssUnit3 unit)
	{
		return unit == CssUnit3.Hz || unit == CssUnit3.KHz;	
	}

	protected override double Convert(CssUnit3 from, CssUnit3 to, double value)
	{
		if (!IsSupported(from) || !IsSupported(to))
		{
			throw new System.ArgumentException(StringTable5.Lookup(-844770200));
		}
		// Only Hz and kHz pass the check above, so past this point a unit that isn't Hz must be
		// kHz. For example, 2500 Hz to kHz gives 2.5, and 3 kHz to Hz gives 3000.
		if (from == to)
		{
			return value;
		}
		if (from == CssUnit3.Hz)
		{
			return value / (double)1000;
		}
		return value * (double)1000;
	}
}

/// <summary>
/// Wraps one expression and reports the wrapped expression's element type as its own, while its
/// category is always Unary.
/// </summary>
internal sealed class UnaryNode : Expression2
{
	private readonly Expression2 wrapped;

	internal UnaryNode(Expression2 expression)
	{
		wrapped = expression;
	}

	public sealed override System.Type ElementType()
	{
		return GetWrapped().ElementType();
	}

	public sealed override MemberCategory Category()
	{
		return MemberCategory.Unary;
	}

	internal Expression2 GetWrapped()
	{
		return wrapped;
	}

	/// <summary>
	/// Double dispatch: the visitor, not this node, decides how a unary node is handled.
	/// </summary>
	protected internal override void Accept(NodeVisitor4 visitor)
	{
		visitor.VisitUnary(this);
	}
}

/// <summary>
/// The four static instances are the intended values, because the constructor is private.
/// </summary>
internal sealed class OutputMode2
{
	private OutputKind2 kind;

	private OutputMode2(OutputKind2 outputKind)
	{
		SetKind(outputKind);
	}

	public static OutputMode2 Standard = new OutputMode2(OutputKind2.Standard);

	public static OutputMode2 Recipient = new OutputMode2(OutputKind2.Recipient);

	public static OutputMode2 Signed = new OutputMode2(OutputKind2.Signed);

	public static OutputMode2 Revocation = new OutputMode2(OutputKind2.Revocation);

	public OutputKind2 GetKind()
	{
		return kind;
	}

	public void SetKind(OutputKind2 outputKind)
	{
		kind = outputKind;
	}

	public string Describe()
	{
		switch (GetKind())
		{
		case OutputKind2.Standard:
			return GetStandardDescription();
		// Recipient and Signed fall through to the same description.
		case OutputKind2.Recipient:
		case OutputKind2.Signed:
			return StringTable5.Lookup(-844872609);
		case OutputKind2.Revocation:
			return StringTable5.Lookup(-844872704);
		}
		// Reached for any kind not listed above, such as an undefined enum value.
		throw new System.NotSupportedException(StringTable5.Lookup(-844872652));
	}

	private static string GetStandardDescription()
	{
		return StringTable5.Lookup(-844872491);
	}
}

internal sealed class ReportSection3 : BaseOperator2
{
	private readonly string name;

	public ReportSection3(string sectionName)
	{
		name = sectionName;
	}

	/// <summary>
	/// Writes one element whose three attributes are written in a fixed order between
	/// BeginAttributes and WriteEndElement.
	/// </summary>
	public override void WriteHeader(GraphicsWriter writer)
	{
		writer.WriteStartElement(StringTable5.Lookup(-845089569));
		writer.BeginAttributes();
		writer.WriteAttribute(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845089558));
		writer.WriteAttribute(StringTable5.Lookup(-845089540), StringTable5.Lookup(-845089656));
		// This attribute's value is a fixed prefix followed by the section name, so each factory
		// below yields a different value here.
		writer.WriteAttribute(StringTable5.Lookup(-845089637), StringTable5.Lookup(-844751364) + name);
		writer.WriteEndElement();
	}

	internal static ReportSection3 CreateHeader()
	{
		return new ReportSection3(StringTable5.Lookup(-845089630));
	}

	internal static ReportSection3 CreateBody()
	{
		return new ReportSection3(StringTable5.Lookup(-845089613));
	}

	internal static ReportSection3 CreateFooter()
	{
		return new ReportSection3(StringTable5.Lookup(-845089468));
	}

	internal static ReportSection3 CreateNotes()
	{
		return new ReportSection3(StringTable5.Lookup(-845089452));
	}

	internal static ReportSection3 CreateAppendix()
	{
		return new ReportSection3(StringTable5.Lookup(-845089435));
	}
}

internal sealed class StreamTransformer
{
	/// <summary>
	/// Decodes the input, runs it through a new Transformer3 and writes the resulting buffer to the
	/// output through a StreamWriter.
	/// </summary>
	public static void Transform(Stream input, Stream output)
	{
		CharsetCodes reader = FontDecoder.Decode(input);
		Transformer3 D = new Transformer3();
		ByteBuffer autoTag = D.Transform(reader);
		autoTag.WriteTo(new StreamWriter(output));
	}
}

internal sealed class EmbeddedResources3
{
	/// <summary>
	/// Keyed by the name the caller passed, so every later request for that name returns the same
	/// stream object. Its read position carries over between callers.
	/// </summary>
	private static Dictionary<string, Stream> cache = new Dictionary<string, Stream>();

	private static MemoryStream CreateStream(string text)
	{
		return new MemoryStream(Encoding.UTF8.GetBytes(text));
	}

	public static Stream GetStream(string resourceName)
	{
		if (cache.ContainsKey(resourceName))
		{
			return cache[resourceName];
		}

		Stream stream = CreateStream(NormalizeName(resourceName));
		cache.Add(resourceName, stream);
		return stream;
	}

	/// <summary>
	/// Returns the text for one of ten known names. A null or unknown name throws ArgumentException
	/// with the name at the front of the message.
	/// </summary>
	public static string NormalizeName(string resourceName)
	{
		string renderingEngineMode = null;
		if (resourceName != null)
		{
			renderingEngineMode = resourceName;
		}
		// Builds the shared name-to-index table on the first call only, and later calls reuse it.
		if (KeywordTables.KeywordTable02 == null)
		{
			Dictionary<string, int> table = new Dictionary<string, int>(10);
			table.Add(StringTable5.Lookup(-844416283), 0);
			table.Add(StringTable5.Lookup(-844416270), 1);
			table.Add(StringTable5.Lookup(-844416375), 2);
			table.Add(StringTable5.Lookup(-844416339), 3);
			table.Add(StringTable5.Lookup(-844416190), 4);
			table.Add(StringTable5.Lookup(-844416163), 5);
			table.Add(StringTable5.Lookup(-844418066), 6);
			table.Add(StringTable5.Lookup(-844416318), 7);
			table.Add(StringTable5.Lookup(-844416140), 8);
			table.Add(StringTable5.Lookup(-844416242), 9);
			KeywordTables.KeywordTable02 = table;
		}
		int num;
		if (renderingEngineMode != null && KeywordTables.KeywordTable02.TryGetValue(renderingEngineMode, out num))
		{
			switch (num)
			{
			case 0:
				return StringTable5.Lookup(-844416222);
			case 1:
				return StringTable5.Lookup(-844413599);
			case 2:
				return StringTable5.Lookup(-844413427);
			case 3:
				return StringTable5.Lookup(-844411197);
			case 4:
				return StringTable5.Lookup(-844411016);
			case 5:
				return StringTable5.Lookup(-844407039);
			case 6:
				return StringTable5.Lookup(-844408522);
			case 7:
				return StringTable5.Lookup(-844407898);
			case 8:
				return StringTable5.Lookup(-844405073);
			case 9:
				return StringTable5.Lookup(-844402695);
			}
		}

		throw new ArgumentException(resourceName + StringTable5.Lookup(-844231553));
	}

	/// <summary>
	/// Rewinds to the start before reading, so a cached stream that was already read once still
	/// loads in full.
	/// </summary>
	public static IXPathNavigable LoadXmlDocument(Stream stream)
	{
		XmlDocument xmlDocument = new XmlDocument();
		// With a null resolver, external entities and DTDs in the text are not fetched.
		xmlDocument.XmlResolver = null;
		stream.Seek(0L, SeekOrigin.Begin);
		xmlDocument.LoadXml(new StreamReader(stream).ReadToEnd());
		return xmlDocument;
	}

	/// <summary>
	/// Parses the name's text directly and does not go through the stream cache.
	/// </summary>
	public static IXPathNavigable LoadXmlDocument(string resourceName)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		xmlDocument.LoadXml(NormalizeName(resourceName));
		return xmlDocument;
	}
}
