/*
 * Reads and writes diagram data through a set of small internal helpers. A text-block processor
 * maps nine property names, held in a shared static table built on first use, to handlers that
 * pass the matching text-block cells to base-class helpers. A document-style tree node picks one
 * of two parsers to build its children from a path or stream, and writes those children to an XML
 * stream writer. Other helpers write a header/footer block as XML, read bits most-significant
 * first, and write per-part reference tables as new parts. The rest are record types with fixed
 * constructor arguments, typed collections and an exception that carries a code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using Aspose.Diagram;

#nullable disable
#pragma warning disable 1591

/// <summary>
/// Works on the text block passed to the constructor; the base is built from that block's afyq()
/// result plus the owner.
/// </summary>
internal sealed class TextBlockWriter3 : ProcessorBase
{
	private TextBlock textBlock;

	public TextBlockWriter3(TextBlock textBlock, DisposableBase owner)
		: base(textBlock.afyq(), owner)
	{
		this.textBlock = textBlock;
	}

	/// <summary>
	/// Does nothing for a null name or for a name not in the table. Otherwise the name's index
	/// picks one handler; index 8 leaves the switch through break and falls to the transparency
	/// call after it.
	/// </summary>
	public void ApplyProperty(string name)
	{
		string text;
		if ((text = name) != null)
		{
			// The table lives in a shared static slot, so it is built on the first call that gets
			// a non-null name and reused by every later instance.
			if (LookupTables.LookupTable070 == null)
			{
				Dictionary<string, int> dictionary = new Dictionary<string, int>(9);
				dictionary.Add(StringTable.GetString2(-231456411), 0);
				dictionary.Add(StringTable.GetString2(-231456394), 1);
				dictionary.Add(StringTable.GetString2(-231456448), 2);
				dictionary.Add(StringTable.GetString2(-231456432), 3);
				dictionary.Add(StringTable.GetString2(-231456477), 4);
				dictionary.Add(StringTable.GetString2(-231456497), 5);
				dictionary.Add(StringTable.GetString2(-231456481), 6);
				dictionary.Add(StringTable.GetString2(-231456284), 7);
				dictionary.Add(StringTable.GetString2(-231456272), 8);
				LookupTables.LookupTable070 = dictionary;
			}
			int value;
			if (LookupTables.LookupTable070.TryGetValue(text, out value))
			{
				switch (value)
				{
				default:
					return;
				case 0:
					WriteLeftMargin();
					return;
				case 1:
					WriteRightMargin();
					return;
				case 2:
					WriteTopMargin();
					return;
				case 3:
					WriteBottomMargin();
					return;
				case 4:
					WriteVerticalAlign();
					return;
				case 5:
					WriteTextBackground();
					return;
				case 6:
					WriteDefaultTabStop();
					return;
				case 7:
					WriteTextDirection();
					return;
				case 8:
					break;
				}
				WriteTextBackgroundTransparency();
			}
		}
	}

	/// <summary>
	/// Registers the same nine keys as the lookup table in ApplyProperty, in the same order, each
	/// with one MethodInvoker tied to this instance and a method-name string, so both routes reach
	/// the same nine properties.
	/// </summary>
	protected void WriteProperties()
	{
		GetOptions().Register(StringTable.GetString2(-231456411), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281159)) });
		GetOptions().Register(StringTable.GetString2(-231456394), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281210)) });
		GetOptions().Register(StringTable.GetString2(-231456448), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281236)) });
		GetOptions().Register(StringTable.GetString2(-231456432), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281224)) });
		GetOptions().Register(StringTable.GetString2(-231456477), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281273)) });
		GetOptions().Register(StringTable.GetString2(-231456497), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281553)) });
		GetOptions().Register(StringTable.GetString2(-231456481), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281541)) });
		GetOptions().Register(StringTable.GetString2(-231456284), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281572)) });
		GetOptions().Register(StringTable.GetString2(-231456272), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281628)) });
	}

	public void WriteLeftMargin()
	{
		ApplyValue(textBlock.LeftMargin);
	}

	public void WriteRightMargin()
	{
		ApplyValue(textBlock.RightMargin);
	}

	public void WriteTopMargin()
	{
		ApplyValue(textBlock.TopMargin);
	}

	public void WriteBottomMargin()
	{
		ApplyValue(textBlock.BottomMargin);
	}

	/// <summary>
	/// Runs ApplyFormulaError on the cell's Ufe before the value is set. The value read through dsr
	/// falls back to int.MinValue, and that fallback is cast to the enum as it is.
	/// </summary>
	public void WriteVerticalAlign()
	{
		ApplyFormulaError(textBlock.VerticalAlign.Ufe);
		textBlock.VerticalAlign.Value = (VerticalAlignValue)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void WriteTextBackground()
	{
		ApplyValue(textBlock.TextBkgnd);
	}

	public void WriteDefaultTabStop()
	{
		ApplyValue(textBlock.DefaultTabStop);
	}

	/// <summary>
	/// Same two steps as WriteVerticalAlign, with the same key and fallback, but aimed at the
	/// text-direction cell.
	/// </summary>
	public void WriteTextDirection()
	{
		ApplyFormulaError(textBlock.TextDirection.Ufe);
		textBlock.TextDirection.Value = (TextDirectionValue)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void WriteTextBackgroundTransparency()
	{
		ApplyValue(textBlock.TextBkgndTrans);
	}
}

/// <summary>
/// Carries one integer length and reports kind 11 through the interface member.
/// </summary>
internal sealed class LevelRecord : IIndexedValue
{
	private int length;

	internal LevelRecord()
	{
	}

	RecordKind3 IIndexedValue.__n5b16540f835605d420affcec()
	{
		return (RecordKind3)11;
	}

	[SpecialName]
	public int Length()
	{
		return length;
	}

	[SpecialName]
	public void SetLength(int value)
	{
		length = value;
	}
}

/// <summary>
/// Holds three integer channels exactly as given; the constructor does no range check or clamping.
/// </summary>
internal sealed class RgbColor
{
	private int red;

	private int green;

	private int blue;

	public RgbColor(int red, int green, int blue)
	{
		this.red = red;
		this.green = green;
		this.blue = blue;
	}

	public int GetRed()
	{
		return red;
	}

	public int GetGreen()
	{
		return green;
	}

	public int GetBlue()
	{
		return blue;
	}
}

internal sealed class TypedRecord2 : LabeledIntToken
{
	/// <summary>
	/// Fixes the base arguments for this record; TypeCode adds 122 as its type code.
	/// </summary>
	public TypedRecord2()
		: base(1, StringTable.GetString2(-231421332), 1073741959)
	{
	}

	[SpecialName]
	protected override byte TypeCode()
	{
		return 122;
	}
}

/// <summary>
/// Acts as the root node of a tree, with node kind Document. The converter chooses which parser
/// builds the tree and is passed on to BuildTree.
/// </summary>
internal sealed class ContainerNode : TreeNode2
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private IConverter converter;

	public ContainerNode(IConverter converter)
		: base(null, XmlNodeType.Document)
	{
		this.converter = converter;
	}

	public ContainerNode()
		: base(null, XmlNodeType.Document)
	{
	}

	public IConverter Owner()
	{
		return converter;
	}

	public void Owner(IConverter value)
	{
		converter = value;
	}

	/// <summary>
	/// Despite its name, this reads: it builds a parser over the path, points it at this node and
	/// fills the tree with BuildTree. A converter of type jq selects MarkupReader; any other value,
	/// null included, selects PullParser.
	/// </summary>
	public void Save(string path)
	{
		PullParser parser;
		if (converter is jq)
		{
			parser = new MarkupReader(path, true);
		}
		else
		{
			parser = new PullParser(path, true);
		}
		parser.SetDocument(this);
		parser.BuildTree(converter, true);
	}

	public void Save(string path, bool decodeNames)
	{
		PullParser parser;
		if (converter is jq)
		{
			parser = new MarkupReader(path, true);
		}
		else
		{
			parser = new PullParser(path, true);
		}
		// The flag and the target document are set on the parser before BuildTree, so they are in
		// place for the whole build.
		parser.SetDecodeNames(decodeNames);
		parser.SetDocument(this);
		parser.BuildTree(converter, true);
	}

	public void SaveToStream(Stream stream, bool decodeNames)
	{
		PullParser parser;
		if (converter is jq)
		{
			parser = new MarkupReader(stream);
		}
		else
		{
			parser = new PullParser(stream);
		}
		parser.SetDecodeNames(decodeNames);
		parser.SetDocument(this);
		parser.BuildTree(converter, true);
	}

	public void SaveToStream(Stream stream)
	{
		PullParser parser;
		if (converter is jq)
		{
			parser = new MarkupReader(stream);
		}
		else
		{
			parser = new PullParser(stream);
		}
		parser.SetDocument(this);
		parser.BuildTree(converter, true);
	}

	/// <summary>
	/// Matches Save(path, decodeNames) except that false, not true, goes to the parser constructor
	/// as its second argument.
	/// </summary>
	public void SaveCopy(string path, bool decodeNames)
	{
		PullParser parser;
		if (converter is jq)
		{
			parser = new MarkupReader(path, false);
		}
		else
		{
			parser = new PullParser(path, false);
		}
		parser.SetDecodeNames(decodeNames);
		parser.SetDocument(this);
		parser.BuildTree(converter, true);
	}

	/// <summary>
	/// Casts the last child, so it returns null when there are no children and throws
	/// InvalidCastException when the last child is of another type.
	/// </summary>
	public AttributeNode AsElement()
	{
		return (AttributeNode)LastChild;
	}

	public AttributeNode AsElement2()
	{
		return (AttributeNode)LastChild;
	}

	/// <summary>
	/// Only Element, Attribute and Text produce a node, each owned by this document; every other
	/// node type returns null. Element maps to AttributeNode, Attribute to PropertyNode and Text to
	/// LabelValue.
	/// </summary>
	public TreeNode2 CreateChild(XmlNodeType nodeType, string name, string namespaceUri)
	{
		XmlNodeType kind = nodeType;
		switch (kind)
		{
		case XmlNodeType.Element:
		{
			AttributeNode attributeNode = new AttributeNode(this);
			attributeNode.SetQualifiedName(name);
			return attributeNode;
		}
		case XmlNodeType.Attribute:
		{
			PropertyNode propertyNode = new PropertyNode(this);
			propertyNode.SetQualifiedName(name);
			return propertyNode;
		}
		case XmlNodeType.Text:
		{
			LabelValue labelValue = new LabelValue(this);
			labelValue.SetQualifiedName(name);
			return labelValue;
		}
		default:
			return null;
		}
	}

	/// <summary>
	/// Unlike CreateChild, this and the factories below pass null as the owner.
	/// </summary>
	public PropertyNode CreateCharacter(string name)
	{
		PropertyNode propertyNode = new PropertyNode(null);
		propertyNode.SetQualifiedName(name);
		return propertyNode;
	}

	/// <summary>
	/// Sets prefix and local name apart instead of parsing a qualified name.
	/// </summary>
	public PropertyNode CreateFormat(string prefix, string localName, string namespaceUri)
	{
		PropertyNode propertyNode = new PropertyNode(null);
		propertyNode.Prefix = prefix;
		propertyNode.LocalName = localName;
		return propertyNode;
	}

	public AttributeNode CreateText(string name)
	{
		AttributeNode attributeNode = new AttributeNode(null);
		attributeNode.SetQualifiedName(name);
		return attributeNode;
	}

	public AttributeNode CreateText(string name, string namespaceUri)
	{
		AttributeNode attributeNode = new AttributeNode(null);
		attributeNode.SetQualifiedName(name);
		return attributeNode;
	}

	public AttributeNode CreateFormat2(string prefix, string localName, string namespaceUri)
	{
		AttributeNode attributeNode = new AttributeNode(null);
		attributeNode.Prefix = prefix;
		attributeNode.LocalName = localName;
		return attributeNode;
	}

	public XmlElementNode CreateReference(string prefix, string localName, string namespaceUri)
	{
		return new XmlElementNode(prefix, localName, namespaceUri, this);
	}

	/// <summary>
	/// Uses UTF-8. The escape setting has to be applied before WriteStart, since WriteStart emits
	/// all content. Flush at the end pushes buffered output to the stream.
	/// </summary>
	public void SaveToStream2(Stream stream, bool escapeInvalidChars)
	{
		XmlStreamWriter writer = new XmlStreamWriter(stream, Encoding.UTF8, false);
		writer.SetEscapeInvalidChars(escapeInvalidChars);
		writer.WriteBoolLiteral(true);
		WriteStart(writer);
		writer.WriteLineIfIndented();
		writer.Flush();
	}

	/// <summary>
	/// Same sequence as SaveToStream2 on a writer the caller supplies, so the writer's own settings
	/// are kept.
	/// </summary>
	public void WriteTo(XmlStreamWriter writer)
	{
		writer.WriteBoolLiteral(true);
		WriteStart(writer);
		writer.WriteLineIfIndented();
		writer.Flush();
	}

	/// <summary>
	/// A document has no markup of its own, so it writes only its children, in order, each through
	/// WriteContent.
	/// </summary>
	public override void WriteStart(XmlStreamWriter writer)
	{
		foreach (TreeNode2 item in this)
		{
			item.WriteContent(writer);
		}
	}

	public override void WriteContent(XmlStreamWriter writer)
	{
		WriteStart(writer);
	}

	/// <summary>
	/// Returns null for a null node and for another document node. The clone's Parent is cleared so
	/// it can be appended under a new parent.
	/// </summary>
	public TreeNode2 CloneChild(TreeNode2 node, bool deep)
	{
		if (node == null)
		{
			return null;
		}
		if (node.NodeKind == XmlNodeType.Document)
		{
			return null;
		}
		TreeNode2 obj = node.CloneNode(deep);
		obj.Parent = null;
		return obj;
	}

	/// <summary>
	/// The copy comes from the parameterless constructor, so its converter stays null until
	/// Owner(value) is called. Without deep it has no children.
	/// </summary>
	public override TreeNode2 CloneNode(bool deep)
	{
		ContainerNode containerNode = new ContainerNode();
		if (deep)
		{
			for (TreeNode2 child = GetFirstChild(); child != null; child = child.GetNextSibling())
			{
				// Each child goes through CloneChild so it arrives detached before AppendChild.
				TreeNode2 clone = containerNode.CloneChild(child, true);
				containerNode.AppendChild(clone);
			}
		}
		return containerNode;
	}
}

internal abstract class ConstantBase
{
	protected ConstantBase()
	{
	}
}

/// <summary>
/// Fixes the base arguments for this record; there is no other behaviour.
/// </summary>
internal sealed class FixedRecord3 : TextNodeBase
{
	public FixedRecord3()
		: base(1, StringTable.GetString2(-231434413), 16463)
	{
	}
}

/// <summary>
/// The code stays 0 unless the two-argument constructor or the setter gives one.
/// </summary>
internal sealed class ErrorWithCode : ApplicationException
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int errorCode;

	public ErrorWithCode()
	{
	}

	public ErrorWithCode(string message)
		: base(message)
	{
	}

	public ErrorWithCode(int code, string message)
		: base(message)
	{
		errorCode = code;
	}

	public int ErrorCode()
	{
		return errorCode;
	}

	public void ErrorCode(int value)
	{
		errorCode = value;
	}
}

/// <summary>
/// Both constructors use the same name and number; the first also passes the byte buffer and offset
/// on to the base. The record type is 123.
/// </summary>
internal sealed class StreamRecord : NamedStringRecord
{
	public StreamRecord(byte[] data, int offset)
		: base(data, offset, StringTable.GetString2(-231448040), 1073742016)
	{
	}

	public StreamRecord()
		: base(StringTable.GetString2(-231448040), 1073742016)
	{
	}

	[SpecialName]
	protected override byte GetRecordType()
	{
		return 123;
	}
}

/// <summary>
/// Builds and initializes the calculator once, then caches its leading and trailing byte counts so
/// the two accessors do not query it again.
/// </summary>
internal sealed class CipherAdapter : IBlockTransform
{
	private RowPaddingCalculator calculator;

	private readonly int leadingBytes;

	private readonly int trailingBytes;

	public CipherAdapter(bool forEncryption, FlaggedPair parameters)
	{
		calculator = new RowPaddingCalculator();
		calculator.Initialize(forEncryption, parameters);
		leadingBytes = calculator.LeadingBytes();
		trailingBytes = calculator.TrailingBytes();
	}

	[SpecialName]
	public int ProcessBlock()
	{
		return leadingBytes;
	}

	[SpecialName]
	public int GetBlockSize()
	{
		return trailingBytes;
	}

	/// <summary>
	/// Runs three steps in a fixed order: CreateRecord wraps the input slice, ApplyLayout
	/// transforms it, and WriteRecord copies it into output at outputOffset. Its return value is
	/// passed back.
	/// </summary>
	public int ProcessBlock(byte[] input, int inputOffset, int length, byte[] output, int outputOffset, RandomNumberGenerator random)
	{
		return calculator.WriteRecord(calculator.ApplyLayout(calculator.CreateRecord(input, inputOffset, length)), output, outputOffset);
	}
}

internal sealed class ComponentCollection : Collection<NameValuePair>
{
	public ComponentCollection()
	{
	}

	public void RemoveItem(NameValuePair item)
	{
		InnerList.Remove(item);
	}

	/// <summary>
	/// Searches the list in order and returns the first item whose key matches with ordinal,
	/// case-sensitive string equality, or null when none matches; a null key matches an item whose
	/// key is null.
	/// </summary>
	[IndexerName("Item")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public NameValuePair this[string key]
	{
		get
		{
			NameValuePair result = null;
			foreach (NameValuePair obj in InnerList)
			{
				if (obj.GetKey() == key)
				{
					result = obj;
					break;
				}
			}
			return result;
		}
	}
}

internal sealed class ErrorHolder
{
	private ApiException error;

	public ApiException Error
	{
		get
		{
			return error;
		}
		set
		{
			error = value;
		}
	}
}

internal sealed class FormatHelper : MarkerRecord5
{
	/// <summary>
	/// Hands the whole array to string.Format as its argument list, so the format string's
	/// placeholders must stay within values.Length.
	/// </summary>
	public override string FormatText(params string[] values)
	{
		return string.Format(StringTable.GetString2(-231385471), values);
	}

	/// <summary>
	/// Every byte is zero except the first, which is 14. GetLength must return at least 1, or the
	/// write to index 0 throws.
	/// </summary>
	public override byte[] SerializeBytes()
	{
		byte[] bytes = new byte[GetLength()];
		bytes[0] = 14;
		return bytes;
	}
}

internal sealed class BitReader
{
	private readonly byte[] data;

	private int bitPosition;

	public BitReader(byte[] data)
	{
		this.data = data;
		bitPosition = 0;
	}

	/// <summary>
	/// Reads most-significant bit first, moving across byte boundaries. With data[0] = 176
	/// (10110000), ReadBits(3) yields 1, 0, 1, which makes 5, and leaves the position at 3. A count
	/// of 0 or less returns 0. Above 31 the sign bit is reached, and above 32 the earliest bits are
	/// shifted out. Reading past the buffer throws IndexOutOfRangeException.
	/// </summary>
	public int ReadBits(int count)
	{
		int num = 0;
		for (int i = 0; i < count; i++)
		{
			int num2 = bitPosition / 8;
			int num3 = bitPosition % 8;
			int num4 = data[num2] >> 7 - num3 & 1;
			num = (num << 1) | num4;
			bitPosition++;
		}
		return num;
	}
}

/// <summary>
/// Fixes the base arguments, starting with 2, for this record.
/// </summary>
internal sealed class PairRecord : LabeledIntToken
{
	public PairRecord()
		: base(2, StringTable.GetString2(-231465069), 1073741886)
	{
	}
}

internal sealed class PrefixedRecord : TextNodeBase
{
	public PrefixedRecord()
		: base(1, StringTable.GetString2(-231454679), 16584)
	{
	}
}

internal sealed class DocumentCollection : Collection<NameFilter>
{
	public DocumentCollection()
	{
	}

	/// <summary>
	/// Returns the new item's index, Count - 1 after the add; the first append returns 0.
	/// </summary>
	public int Append(NameFilter filter)
	{
		InnerList.Add(filter);
		int result = InnerList.Count - 1;
		return result;
	}

	public void RemoveItem(NameFilter filter)
	{
		InnerList.Remove(filter);
	}
}

internal sealed class HeaderFooterWriter2
{
	private HeaderFooter headerFooter;

	private XmlStreamWriter writer;

	internal HeaderFooterWriter2(HeaderFooter headerFooter, XmlStreamWriter writer)
	{
		this.headerFooter = headerFooter;
		this.writer = writer;
	}

	/// <summary>
	/// The colour attribute has to be written right after StartElement, before any child element
	/// opens. The children follow in a fixed order: font, two margins, then the three header and
	/// three footer texts.
	/// </summary>
	internal void WriteHeaderFooter()
	{
		writer.StartElement(StringTable.GetString2(-231436868));
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231456883), DiagramValueConverter.FormatHtmlColor(headerFooter.HeaderFooterColor));
		WriteFont();
		WriteHeaderMargin();
		WriteFooterMargin();
		WriteHeaderLeft();
		WriteHeaderCenter();
		WriteHeaderRight();
		WriteFooterLeft();
		WriteFooterCenter();
		WriteFooterRight();
		writer.EndEmptyOrFullElement();
	}

	/// <summary>
	/// The five byte-sized font fields are cast to long to select the long WriteAttribute overload;
	/// the face name is written only when it is not empty.
	/// </summary>
	public void WriteFont()
	{
		writer.StartElement(StringTable.GetString2(-231473145));
		HeaderFooterFont headerFooterFont = headerFooter.HeaderFooterFont;
		writer.WriteAttribute(StringTable.GetString2(-231455389), headerFooterFont.Height);
		writer.WriteAttribute(StringTable.GetString2(-231455377), headerFooterFont.Width);
		writer.WriteAttribute(StringTable.GetString2(-231457176), headerFooterFont.Escapement);
		writer.WriteAttribute(StringTable.GetString2(-231457159), headerFooterFont.Orientation);
		writer.WriteAttribute(StringTable.GetString2(-231457205), headerFooterFont.Weight);
		writer.WriteAttribute(StringTable.GetString2(-231457192), headerFooterFont.Italic);
		writer.WriteAttribute(StringTable.GetString2(-231457235), headerFooterFont.Underline);
		writer.WriteAttribute(StringTable.GetString2(-231457219), headerFooterFont.StrikeOut);
		writer.WriteAttribute(StringTable.GetString2(-231457267), (long)headerFooterFont.CharSet);
		writer.WriteAttribute(StringTable.GetString2(-231457277), (long)headerFooterFont.OutPrecision);
		writer.WriteAttribute(StringTable.GetString2(-231457042), (long)headerFooterFont.ClipPrecision);
		writer.WriteAttribute(StringTable.GetString2(-231457030), (long)headerFooterFont.Quality);
		writer.WriteAttribute(StringTable.GetString2(-231457080), (long)headerFooterFont.PitchAndFamily);
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231436974), headerFooterFont.FaceName);
		writer.EndEmptyOrFullElement();
	}

	internal void WriteHeaderMargin()
	{
		writer.StartElement(StringTable.GetString2(-231472914));
		// The unit goes out as an attribute and the value as invariant-culture text, so the
		// decimal separator does not depend on the current culture.
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231456875), DiagramValueConverter.FormatMeasureConst(headerFooter.HeaderMargin.Unit));
		writer.WriteEscapedText(DataConversionHelper.DoubleToInvariantString(headerFooter.HeaderMargin.Value));
		writer.EndEmptyOrFullElement();
	}

	internal void WriteFooterMargin()
	{
		writer.StartElement(StringTable.GetString2(-231472903));
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231456875), DiagramValueConverter.FormatMeasureConst(headerFooter.FooterMargin.Unit));
		writer.WriteEscapedText(DataConversionHelper.DoubleToInvariantString(headerFooter.FooterMargin.Value));
		writer.EndEmptyOrFullElement();
	}

	internal void WriteHeaderLeft()
	{
		writer.WriteElement(StringTable.GetString2(-231472956), headerFooter.HeaderLeft);
	}

	internal void WriteHeaderCenter()
	{
		writer.WriteElement(StringTable.GetString2(-231472939), headerFooter.HeaderCenter);
	}

	internal void WriteHeaderRight()
	{
		writer.WriteElement(StringTable.GetString2(-231472992), headerFooter.HeaderRight);
	}

	internal void WriteFooterLeft()
	{
		writer.WriteElement(StringTable.GetString2(-231472974), headerFooter.FooterLeft);
	}

	internal void WriteFooterCenter()
	{
		writer.WriteElement(StringTable.GetString2(-231473021), headerFooter.FooterCenter);
	}

	internal void WriteFooterRight()
	{
		writer.WriteElement(StringTable.GetString2(-231456914), headerFooter.FooterRight);
	}
}

internal sealed class TreeExporter
{
	private TreeExporter()
	{
	}

	/// <summary>
	/// Writes the collection's own table first, with an empty part name, then one table per image
	/// part whose table has entries.
	/// </summary>
	public static void ExportTree(BaseCollection collection, bool indent)
	{
		ExportTable(collection, collection.sca(), string.Empty, indent);
		// Matching parts are gathered into a list first, so the enumeration over sbz() is not
		// running while ExportTable adds parts to it through wcy.
		ArrayList arrayList = new ArrayList();
		foreach (ImagePart item in collection.sbz())
		{
			if (item.hpw().Count() > 0)
			{
				arrayList.Add(item);
			}
		}
		foreach (ImagePart item2 in arrayList)
		{
			ExportTable(collection, item2.hpw(), item2.hpr(), indent);
		}
	}

	private static void ExportTable(BaseCollection collection, ReferenceTable table, string partName, bool indent)
	{
		// Splits at the last slash: "/a/b.xml" gives "/a/" and "b.xml". With no slash, or an empty
		// name, the index is -1, so the first half is empty and the second is the whole name.
		int num = partName.LastIndexOf('/');
		string arg = partName.Substring(0, num + 1);
		string arg2 = partName.Substring(num + 1);
		// The prefix string is inserted only when the folder does not already begin with it, so it
		// is not doubled.
		string nvp = string.Format(StringTable.GetString2(-231352512), (!arg.StartsWith(StringTable.GetString2(-231419428))) ? StringTable.GetString2(-231419428) : string.Empty, arg, arg2);
		ImagePart part = new ImagePart(nvp, StringTable.GetString2(-231414424));
		XmlDocumentWriter writer = new XmlDocumentWriter(part.hpu(), indent);
		writer.StartElement(StringTable.GetString2(-231441502));
		writer.WriteNamedAttribute(StringTable.GetString2(-231420461), StringTable.GetString2(-231352533));
		// One child element per entry, holding key, display name and location. The extra attribute
		// appears only for enabled entries.
		foreach (NamedResourceInfo item in table)
		{
			writer.StartElement(StringTable.GetString2(-231352317));
			writer.WriteNamedAttribute(StringTable.GetString2(-231352082), item.GetKey());
			writer.WriteNamedAttribute(StringTable.GetString2(-231412324), item.GetDisplayName());
			writer.WriteNamedAttribute(StringTable.GetString2(-231450996), item.GetLocation());
			if (item.IsEnabled())
			{
				writer.WriteNamedAttribute(StringTable.GetString2(-231352089), StringTable.GetString2(-231352080));
			}
			writer.EndElement();
		}
		// The document is closed before the part is added to the collection, so the part's content
		// is complete when it is registered.
		writer.CloseDocument();
		collection.sbz().wcy(part);
	}
}
