/*
 * Holds several unrelated internal helpers. One reads theme XML bytes into a ColorTheme's colors,
 * major and minor fonts, and fill and line formats, and falls back to workbook values when nothing
 * is recognized. One parses a byte payload and exposes its source, its reference entries and a
 * verification call. The others write a DataNode tree as JSON, build and paint a five-part drawn
 * shape, pair two values into a DER sequence, cache cursors per row or column of a range, and
 * build a fixed-layout record from workbook settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;

using Aspose.Cells;
using Aspose.Cells.Drawing;

/// <summary>
/// Fills the ColorTheme given at construction. Each Load call resets that theme first, so one Load
/// replaces the whole theme rather than merging into it. The workbook is passed to every FillFormat
/// and LineFormat it creates.
/// </summary>
internal sealed class DrawingFormatReader
{
	[FieldFlag]
	private ColorTheme theme;

	[FieldFlag]
	private Workbook workbook;

	/// <summary>
	/// Holds the table last given to Load, and the same object is stored on theme.attributeTable.
	/// It is passed to texture-fill reading and may be null.
	/// </summary>
	internal Hashtable extras;

	internal DrawingFormatReader(ColorTheme theme, Workbook workbook)
	{
		this.theme = theme;
		this.workbook = workbook;
	}

	/// <summary>
	/// Returns true only when the header is accepted and at least one recognized section is read.
	/// Parsing runs on a MemoryStream over the bytes, and the stream is disposed in the finally
	/// block whether parsing succeeds, fails or throws.
	/// </summary>
	internal bool Load(byte[] data, bool keepSource, Hashtable table)
	{
		// Null or empty input returns false before Reset, so the theme keeps its earlier contents.
		if (data == null || data.Length == 0)
		{
			return false;
		}
		// Reset runs before parsing so that sections missing from this data don't keep values from
		// an earlier load.
		theme.Reset();
		extras = table;
		theme.attributeTable = table;
		MemoryStream memoryStream = new MemoryStream(data);
		try
		{
			XmlTokenReader reader = new XmlTokenReader(memoryStream);
			// On a rejected header or when no recognized section is found, the theme is refilled
			// from the workbook and sourceData stays unset.
			if (!ReadContent(reader))
			{
				theme.LoadFromWorkbook(workbook);
				return false;
			}
		}
		finally
		{
			((IDisposable)memoryStream).Dispose();
		}
		// The raw bytes are kept only after a successful parse and only when the caller asks for
		// them.
		if (keepSource)
		{
			theme.sourceData = data;
		}
		return true;
	}

	/// <summary>
	/// Accepts two root shapes. One is a wrapper root whose children are scanned for one particular
	/// start element, with every other child skipped whole. The other is a root that is itself the
	/// expected element. Any other root name, or a wrapper without that child, returns false. The
	/// custom flag is set from a root attribute whatever the result.
	/// </summary>
	private bool ReadThemeHeader(XmlTokenReader reader)
	{
		reader.MoveToContent();
		if (reader.GetAttributeValue(StringTable.Get(-301380479), null) == StringTable.Get(-301148164))
		{
			theme.isCustom = true;
		}
		string text = reader.GetQualifiedName();
		if (text == StringTable.Get(-301161229))
		{
			reader.Read();
			while (DocumentHelpers.AdvanceToStart(reader))
			{
				if (reader.GetQualifiedName() == StringTable.Get(-301168287))
				{
					return true;
				}
				reader.SkipElementContent();
			}
			return false;
		}
		if (text == StringTable.Get(-301103332))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// After the header is accepted, reads the current element's children and sends three names to
	/// the color, font and format readers. Unknown children are skipped. A repeated section is read
	/// again: colors and fonts overwrite, while fill and line formats append.
	/// </summary>
	private bool ReadContent(XmlTokenReader reader)
	{
		if (!ReadThemeHeader(reader))
		{
			return false;
		}
		bool result = false;
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string text = reader.GetQualifiedName();
			if (text == StringTable.Get(-301168299))
			{
				result = true;
				ReadColorScheme(reader);
			}
			else if (text == StringTable.Get(-301148354))
			{
				result = true;
				ReadFontScheme(reader);
			}
			else if (text == StringTable.Get(-301148371))
			{
				result = true;
				ReadFormatScheme(reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		return result;
	}

	/// <summary>
	/// A self-closing element has no children, so it is skipped without Read. This same guard
	/// appears in every reader below.
	/// </summary>
	private void ReadFormatScheme(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		// Any exception ends format reading silently. Formats already appended stay, and Load can
		// still return true.
		try
		{
			reader.Read();
			while (DocumentHelpers.AdvanceToStart(reader))
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.Get(-301148387))
				{
					ReadLineStyles(reader);
				}
				else if (text == StringTable.Get(-301148404))
				{
					// When Load was given no table, a fresh empty one is passed, so texture
					// reading never receives null.
					ReadFillStyles(reader, ((extras != null) ? extras : new Hashtable()));
				}
				else
				{
					reader.SkipElementContent();
				}
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Each child with one of five recognized names becomes a new FillFormat, appended in document
	/// order. The list index therefore counts only recognized children: for unknown, recognized,
	/// recognized, the entries land at indices 0 and 1.
	/// </summary>
	private void ReadFillStyles(XmlTokenReader reader, Hashtable table)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			FillFormat fillFormat = null;
			if (reader.GetQualifiedName() == StringTable.Get(-301141953))
			{
				fillFormat = new FillFormat(null, workbook);
				ShapeXmlReader.ReadNoFill(reader, fillFormat);
			}
			else if (reader.GetQualifiedName() == StringTable.Get(-301129522))
			{
				fillFormat = new FillFormat(null, workbook);
				ShapeXmlReader.ReadSolidFill(reader, fillFormat);
			}
			else if (reader.GetQualifiedName() == StringTable.Get(-301150998))
			{
				fillFormat = new FillFormat(null, workbook);
				ShapeXmlReader.ReadPatternFill(reader, fillFormat);
			}
			else if (reader.GetQualifiedName() == StringTable.Get(-301151013))
			{
				fillFormat = new FillFormat(null, workbook);
				ShapeXmlReader.ReadGradientFill(reader, fillFormat);
			}
			else if (reader.GetQualifiedName() == StringTable.Get(-301151020))
			{
				fillFormat = new FillFormat(null, workbook);
				ShapeXmlReader.ReadTextureFill(reader, fillFormat, table);
			}
			else
			{
				reader.SkipElementContent();
			}
			// Unrecognized children leave fillFormat null and add nothing.
			if (fillFormat != null)
			{
				theme.GetFillFormats().Add(fillFormat);
			}
		}
	}

	private void ReadLineStyles(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.Get(-301418279))
			{
				LineFormat lineFormat = new LineFormat(null, workbook);
				// The format is added before it is read, so if ReadLineFormat throws, a partly
				// filled entry stays in the list once ReadFormatScheme catches the exception.
				theme.GetLineFormats().Add(lineFormat);
				ShapeXmlReader.ReadLineFormat(reader, lineFormat);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Two child names set MajorFont and MinorFont. Each gets a fresh StyleState, so a second
	/// occurrence discards the first.
	/// </summary>
	private void ReadFontScheme(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string text = reader.GetQualifiedName();
			if (text == StringTable.Get(-301148303))
			{
				theme.propertyBag.MajorFont = ReadFont(reader);
			}
			else if (text == StringTable.Get(-301148319))
			{
				theme.propertyBag.MinorFont = ReadFont(reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Three child names set the primary, east Asian and complex script typefaces from the same
	/// attribute. A null or empty value leaves the StyleState default. A fourth name stores a
	/// typeface in a per-script slot.
	/// </summary>
	private StyleState ReadFont(XmlTokenReader reader)
	{
		StyleState font = new StyleState();
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return font;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string text = reader.GetQualifiedName();
			if (text == StringTable.Get(-301425756))
			{
				string primary = reader.GetAttributeValue(StringTable.Get(-301129666), null);
				if (!string.IsNullOrEmpty(primary))
				{
					font.primaryText = primary;
				}
			}
			else if (text == StringTable.Get(-301425747))
			{
				string eastAsian = reader.GetAttributeValue(StringTable.Get(-301129666), null);
				if (!string.IsNullOrEmpty(eastAsian))
				{
					font.eastAsianText = eastAsian;
				}
			}
			else if (text == StringTable.Get(-301425738))
			{
				string complexScript = reader.GetAttributeValue(StringTable.Get(-301129666), null);
				if (!string.IsNullOrEmpty(complexScript))
				{
					font.complexScriptText = complexScript;
				}
			}
			else if (text == StringTable.Get(-301207661))
			{
				string script = reader.GetAttributeValue(StringTable.Get(-301242207), null);
				string typeface = reader.GetAttributeValue(StringTable.Get(-301129666), null);
				// Both attributes must be present. A script unknown to GetScriptIndex (-1) is
				// ignored. An empty typeface is stored here, unlike in the three branches above.
				if (script != null && typeface != null)
				{
					int num = theme.propertyBag.GetScriptIndex(script);
					if (num != -1)
					{
						font.properties[num] = typeface;
					}
				}
			}
			// Runs for every child, whatever its name, so nested content is never read and the
			// loop moves to the next sibling.
			reader.SkipElementContent();
		}
		return font;
	}

	/// <summary>
	/// Reads the scheme's name attribute into themeName, then parses each child as a color and
	/// stores it in theme.colors.
	/// </summary>
	private void ReadColorScheme(XmlTokenReader reader)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				if (reader.GetQualifiedName() == StringTable.Get(-301357850))
				{
					theme.themeName = reader.ReadValueString();
				}
			}
			// Walking the attributes moves the reader. ResetToRoot returns it to the element so
			// that IsEmptyElement and Read apply to the element itself.
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			ColorFormat color = ReadColor(reader);
			// Null, from a self-closing or empty color, leaves the theme slot unchanged.
			if (color != null)
			{
				// The slot comes from the child's element name, so a repeated name overwrites the
				// earlier color.
				int num = EnumStringConverter.ParseCodeToIndex(color.Name);
				theme.colors[num] = color;
			}
		}
	}

	/// <summary>
	/// Builds a ColorFormat from one color element. Two child kinds set its text value, which is
	/// parsed into FillColor. Returns null for a self-closing element or a color that ends up
	/// empty.
	/// </summary>
	private ColorFormat ReadColor(XmlTokenReader reader)
	{
		ColorFormat color = new ColorFormat();
		color.Name = reader.GetQualifiedName();
		// Starting from Color.Empty means a color whose children set nothing is later dropped by
		// the emptiness check.
		color.SetColor(Color.Empty);
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return null;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string text = null;
			string elementName = reader.GetQualifiedName();
			// First child kind: one attribute supplies the text and another is always copied into
			// Description. The color is marked automatic either way.
			if (elementName == StringTable.Get(-301168315))
			{
				if (reader.HasAttributes())
				{
					while (reader.MoveToNextAttribute())
					{
						string attributeName = reader.GetQualifiedName();
						if (attributeName == StringTable.Get(-301166928))
						{
							text = reader.ReadValueString();
						}
						else if (attributeName == StringTable.Get(-301377566))
						{
							color.Description = reader.ReadValueString();
						}
					}
					reader.ResetToRoot();
				}
				// When only Description is present, the text falls back to one of two fixed
				// strings, depending on whether Description equals one particular value.
				if (color.Description != null && text == null)
				{
					if (color.Description == StringTable.Get(-301074995))
					{
						text = StringTable.Get(-301151656);
					}
					else
					{
						text = StringTable.Get(-301449528);
					}
				}
				color.SetAutomatic(true);
			}
			else if (elementName == StringTable.Get(-301131177))
			{
				ArrayList arrayList = new ArrayList();
				if (reader.HasAttributes())
				{
					while (reader.MoveToNextAttribute())
					{
						if (reader.GetQualifiedName() == StringTable.Get(-301377566))
						{
							text = reader.ReadValueString();
						}
						else
						{
							arrayList.Add(new AttributeEntry(reader.GetQualifiedName(), reader.ReadValueString()));
						}
					}
					reader.ResetToRoot();
				}
				if (arrayList.Count > 0)
				{
					color.Attributes.Set(XmlElementKind.AttrList, arrayList);
				}
			}
			else
			{
				reader.SkipElementContent();
				// The unknown child is already skipped, so continue avoids a second
				// SkipElementContent and the text parse.
				continue;
			}
			// FillColor changes only when a branch produced text. Otherwise it keeps its prior
			// value.
			if (text != null)
			{
				color.FillColor = EnumStringConverter.ParseColorKind(text);
			}
			reader.SkipElementContent();
		}
		// When ColorHelper2 reports the result empty, null is returned and ReadColorScheme stores
		// nothing.
		if (ColorHelper2.IsEmptyColor(color.GetColor()))
		{
			return null;
		}
		return color;
	}
}

/// <summary>
/// Wraps an OperandPair2 and sends calls to its source or its reference. The reference may be null.
/// Then GetSignature and GetSignatureBytes return null, GetItems returns null, and VerifyAgainst
/// throws.
/// </summary>
internal sealed class DocumentWrapper : KeyedSetProvider
{
	private OperandPair2 content;

	public DocumentWrapper(OperandPair2 content)
	{
		this.content = content;
	}

	public DocumentWrapper(byte[] data) : this(new ByteSource3(data))
	{
	}

	public DocumentWrapper(Stream stream) : this(new ByteSource3(stream))
	{
	}

	/// <summary>
	/// Parse failures of these two types become an IOException whose message is a fixed prefix plus
	/// the original message. Other exception types pass through unchanged.
	/// </summary>
	private DocumentWrapper(ByteSource3 source)
	{
		try
		{
			content = OperandPair2.FromObject(source.ReadObject());
		}
		catch (ArgumentException ex)
		{
			throw new IOException(StringTable.Get(-301834088) + ex.Message);
		}
		catch (InvalidCastException ex)
		{
			throw new IOException(StringTable.Get(-301834088) + ex.Message);
		}
	}

	/// <summary>
	/// Encodes only the source, using a fixed format string. An IOException is rethrown as a
	/// ReaderException with the original as the inner exception.
	/// </summary>
	public byte[] ToBytes()
	{
		try
		{
			return content.GetSource().ToBytesOf(StringTable.Get(-301979465));
		}
		catch (IOException ex)
		{
			throw new ReaderException(StringTable.Get(-301834106), ex);
		}
	}

	/// <summary>
	/// One more than the source's version value: version 0 gives 1.
	/// </summary>
	public int GetPartCount()
	{
		return content.GetSource().GetVersion().ToInt32() + 1;
	}

	public ByteBuffer7 GetCoreProperties()
	{
		return ByteBuffer7.FromObject(content.GetSource().GetHolder());
	}

	public OrderedKeyMap GetPackageSettings()
	{
		return OrderedKeyMap.FromObject(content.GetSource().GetAttributes());
	}

	/// <summary>
	/// The base class takes its names from the package settings map.
	/// </summary>
	protected override OrderedKeyMap GetNameSource()
	{
		return GetPackageSettings();
	}

	public FunctionWrapper GetSignature()
	{
		return content.GetReference()?.GetSigner();
	}

	public string GetSignerName()
	{
		return content.GetReference()?.GetSigner().GetExpression().GetText();
	}

	public byte[] GetSignatureBytes()
	{
		return content.GetReference()?.GetSignatureValue();
	}

	/// <summary>
	/// Reads the reference without a null check, so callers must first make sure HasContent is
	/// true, as GetItems does. A null entries collection yields an empty list.
	/// </summary>
	private List<DataSource> GetItemList()
	{
		List<DataSource> list = new List<DataSource>();
		Asn1Collection entries = content.GetReference().GetEntries();
		if (entries != null)
		{
			foreach (WritableContent item in entries)
			{
				list.Add(new DataSource(BoundRangeWrapper.FromObject(item)));
			}
		}
		return list;
	}

	public DataSource[] GetItems()
	{
		if (!HasContent())
		{
			return null;
		}
		return GetItemList().ToArray();
	}

	public bool HasContent()
	{
		return content.GetReference() != null;
	}

	/// <summary>
	/// Builds a SourceReader from the signer and flag, then checks the source with the reference's
	/// algorithm and returns what Verify returns.
	/// </summary>
	public bool VerifyAgainst(FlagOperand flag)
	{
		ReferenceInfo reference = content.GetReference();
		if (reference == null)
		{
			throw new ReaderException(StringTable.Get(-301834012));
		}
		try
		{
			return ConversionHelper2.Verify(new SourceReader(reference.GetSigner(), flag), content.GetSource(), reference.GetAlgorithm());
		}
		catch (Exception ex)
		{
			throw new ReaderException(StringTable.Get(-301834193) + ex.ToString(), ex);
		}
	}

	/// <summary>
	/// Unlike ToBytes, this encodes the whole content, not just the source.
	/// </summary>
	public byte[] GetRawBytes()
	{
		return content.ToBytes();
	}
}

/// <summary>
/// Writes a DataNode tree to a StreamWriter. A non-empty indent string turns on multi-line output.
/// </summary>
internal sealed class JsonWriter
{
	private StreamWriter writer;

	private string indent;

	internal bool IsIndented;

	/// <summary>
	/// When set, each object key is wrapped on both sides in a fixed string. Keys are never
	/// escaped.
	/// </summary>
	private bool quoteNames;

	internal JsonWriter(StreamWriter writer, string indent, bool quoteNames)
	{
		this.indent = indent;
		IsIndented = !string.IsNullOrEmpty(indent);
		this.writer = writer;
		this.quoteNames = quoteNames;
	}

	/// <summary>
	/// Wraps the value in double quotes and backslash-escapes double quote, backslash, CR, LF,
	/// backspace and tab. Every other character is copied as is, so a"b becomes "a\"b". A null
	/// value throws at value.Length.
	/// </summary>
	internal static string EscapeString(string value)
	{
		StringBuilder builder = new StringBuilder(value.Length + 2);
		builder.Append('"');
		char[] chars = value.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			char ch = chars[i];
			switch (ch)
			{
				case '"':
				case '\\':
					builder.Append('\\');
					builder.Append(ch);
					break;
				case '\r':
					builder.Append('\\');
					builder.Append('r');
					break;
				case '\n':
					builder.Append('\\');
					builder.Append('n');
					break;
				case '\b':
					builder.Append('\\');
					builder.Append('b');
					break;
				case '\t':
					builder.Append('\\');
					builder.Append('t');
					break;
				default:
					builder.Append(ch);
					break;
			}
		}
		builder.Append('"');
		return builder.ToString();
	}

	/// <summary>
	/// Nodes of any kind other than the five listed write nothing. Strings marked isRaw are written
	/// without quotes or escaping.
	/// </summary>
	internal void WriteValue(DataNode node, string currentIndent)
	{
		switch (node.GetKind())
		{
			case ValueKind2.IsArray:
				WriteArray((ArrayNode)node, currentIndent);
				break;
			case ValueKind2.IsObject:
				WriteObject((NamedValueList)node, currentIndent);
				break;
			case ValueKind2.IsBoolean:
				writer.Write(((BoolVariant)node).Value ? StringTable.Get(-301353507) : StringTable.Get(-301353503));
				break;
			case ValueKind2.IsNumber:
				writer.Write(NumberFormatter.Format(((NumberConstant)node).Value));
				break;
			case ValueKind2.IsString:
				TextOperand textNode = (TextOperand)node;
				writer.Write(textNode.isRaw ? textNode.text : EscapeString(textNode.text));
				break;
		}
	}

	/// <summary>
	/// Each entry goes on a new line prefixed with currentIndent, and its value gets indent +
	/// currentIndent. With indent "  " and a top call using "  ", keys are prefixed "  ", a nested
	/// object's keys "    ", and the closing brace sits on its own line at "  ".
	/// </summary>
	private void WriteObject(NamedValueList node, string currentIndent)
	{
		writer.Write('{');
		for (int i = 0; i < node.Entries.Count; i++)
		{
			if (IsIndented)
			{
				writer.WriteLine();
				writer.Write(currentIndent);
			}
			NamedNode entry = node.Entries[i];
			string name = entry.Name;
			if (quoteNames)
			{
				name = StringTable.Get(-301352431) + name + StringTable.Get(-301352431);
			}
			writer.Write(name);
			writer.Write(':');
			WriteValue(entry.Value, IsIndented ? indent + currentIndent : null);
			// Commas separate entries, with none after the last.
			if (i != node.Entries.Count - 1)
			{
				writer.Write(',');
			}
		}
		// Runs even for an empty object, so indented output for one is "{", a newline, the indent,
		// then "}".
		if (IsIndented)
		{
			writer.WriteLine();
			writer.Write(currentIndent);
		}
		writer.Write('}');
	}

	/// <summary>
	/// Items follow the bracket on the same line, unlike object entries. Only the closing bracket
	/// moves to a new line.
	/// </summary>
	private void WriteArray(ArrayNode node, string currentIndent)
	{
		writer.Write('[');
		for (int i = 0; i < node.Items.Count; i++)
		{
			WriteValue(node.Items[i], IsIndented ? indent + currentIndent : null);
			if (i != node.Items.Count - 1)
			{
				writer.Write(',');
			}
		}
		if (IsIndented)
		{
			writer.WriteLine();
			writer.Write(currentIndent);
		}
		writer.Write(']');
	}
}

/// <summary>
/// Draws a shape from five separate paths, filled from the left handle's fill and outlined with the
/// right handle's line.
/// </summary>
internal sealed class ArrowPainter : ShapeBase
{
	/// <summary>
	/// Both sizes are recomputed from the frame adjustments on every BuildPath call, so they are
	/// never stale between parts.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private float centerWidth;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private float bandHeight;

	internal ArrowPainter(RenderContext context, float x, float y, ShapeRenderer2 renderer) : base(context, x, y, renderer)
	{
	}

	/// <summary>
	/// All five paths and brushes are built before drawing. Fills go in order 0 to 4, so later
	/// parts cover earlier ones, and outlines follow so they sit on top of every fill. Brushes are
	/// created even when nothing is filled. Text is drawn last.
	/// </summary>
	internal override void Render()
	{
		float left = RenderContext2.GetLeft();
		float top = RenderContext2.GetTop();
		float width = RenderContext2.GetWidth();
		float height = RenderContext2.GetHeight();
		LinePen pen = BrushFactory2.CreateLinePen(RenderContext2.GetRightHandle());
		GraphicsPath path0 = BuildPath(left, top, width, height, 0);
		Brush brush0 = BrushFactory2.GetFillBrush(RenderContext2.GetLeftHandle(), path0);
		GraphicsPath path1 = BuildPath(left, top, width, height, 1);
		Brush brush1 = BrushFactory2.GetFillBrush(RenderContext2.GetLeftHandle(), path1);
		GraphicsPath path2 = BuildPath(left, top, width, height, 2);
		Brush brush2 = BrushFactory2.GetFillBrush(RenderContext2.GetLeftHandle(), path2);
		GraphicsPath path3 = BuildPath(left, top, width, height, 3);
		// Parts 3 and 4 use a gradient brush with the arguments 0.8f and 0f. Parts 0 to 2 use the
		// plain fill brush.
		Brush brush3 = BrushFactory2.GetGradientFillBrush(RenderContext2.GetLeftHandle(), path3, 0.8f, 0f);
		GraphicsPath path4 = BuildPath(left, top, width, height, 4);
		Brush brush4 = BrushFactory2.GetGradientFillBrush(RenderContext2.GetLeftHandle(), path4, 0.8f, 0f);
		if (!RenderContext2.GetLeftHandle().IsNoFill())
		{
			GraphicsCanvas.FillPath(brush0, path0);
			GraphicsCanvas.FillPath(brush1, path1);
			GraphicsCanvas.FillPath(brush2, path2);
			GraphicsCanvas.FillPath(brush3, path3);
			GraphicsCanvas.FillPath(brush4, path4);
		}
		if (!RenderContext2.GetRightHandle().IsNoLine())
		{
			GraphicsCanvas.DrawPath(pen, path0);
			GraphicsCanvas.DrawPath(pen, path1);
			GraphicsCanvas.DrawPath(pen, path2);
			GraphicsCanvas.DrawPath(pen, path3);
			GraphicsCanvas.DrawPath(pen, path4);
		}
		brush0.Dispose();
		brush1.Dispose();
		brush2.Dispose();
		brush3.Dispose();
		brush4.Dispose();
		path0.Dispose();
		path1.Dispose();
		path2.Dispose();
		path3.Dispose();
		path4.Dispose();
		pen.Dispose();
		base.RenderText();
	}

	internal GraphicsPath BuildPath(float left, float top, float width, float height, int part)
	{
		GraphicsPath path = new GraphicsPath();
		// With two adjustments, the first row value sets bandHeight and the second sets
		// centerWidth, which is scaled from a third of the width.
		if (RenderContext2.GetFrame().Adjustments.Count == 2)
		{
			bandHeight = RenderContext2.GetHeight() * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale;
			centerWidth = RenderContext2.GetWidth() / 3f * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale;
		}
		else if (RenderContext2.GetFrame().Adjustments.Count == 1)
		{
			// With one adjustment, its column picks which size it sets: 327 sets bandHeight, 328
			// sets centerWidth. The other size, and both for any other column, use the defaults
			// 5452 and 18753 over ShapeScale.
			if (((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 327)
			{
				bandHeight = RenderContext2.GetHeight() * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale;
			}
			else
			{
				bandHeight = RenderContext2.GetHeight() * 5452f / ShapeScale;
			}
			if (((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 328)
			{
				centerWidth = RenderContext2.GetWidth() / 3f * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale;
			}
			else
			{
				centerWidth = RenderContext2.GetWidth() / 3f * 18753f / ShapeScale;
			}
		}
		else
		{
			bandHeight = RenderContext2.GetHeight() * 5452f / ShapeScale;
			centerWidth = RenderContext2.GetWidth() / 3f * 18753f / ShapeScale;
		}
		// Example: width 300 and centerWidth 100 give inset 50. Height 120 and bandHeight 30 give
		// bandTop 90 and band 30. Band equals bandHeight when the height argument matches
		// GetHeight, which is how Render calls it.
		float inset = width / 2f - centerWidth;
		float bandTop = height - bandHeight;
		float band = height - bandTop;
		// Central panel between the two insets, with rounded corners 0.0555*width wide and band/2
		// tall. The 0.0277 offsets are about half an arc width, so the lines meet the arcs.
		if (part == 0)
		{
			path.AddArc(left + inset, top + bandTop, 0.0555f * width, band / 2f, 180f, 90f);
			path.AddLine(left + inset + 0.0277f * width, top + bandTop, left + width - 0.0277f * width - inset, top + bandTop);
			path.AddArc(left + width - 0.0555f * width - inset, top + bandTop, 0.0555f * width, band / 2f, -90f, 90f);
			path.StartFigure();
			path.AddLine(left + width - inset, top + height - 3f * band / 4f, left + width - inset, top + band / 4f);
			path.AddArc(left + width - 0.0555f * width - inset, top, 0.0555f * width, band / 2f, 0f, -90f);
			path.AddLine(left + width - inset - 0.0277f * width, top, left + inset + 0.0277f * width, top);
			path.AddArc(left + inset, top, 0.0555f * width, band / 2f, 270f, -90f);
			path.AddLine(left + inset, top + band / 4f, left + inset, top + height - 3f * band / 4f);
		}
		else if (part == 1)
		{
			path.AddLine(left, top + band, left + inset, top + band);
			path.AddLine(left + inset, top + band, left + inset, top + height - 3f * band / 4f);
			path.AddArc(left + inset, top + bandTop, 0.0555f * width, band / 2f, 180f, -90f);
			path.AddLine(left + inset + 0.0277f * width, top + height - band / 2f, left + inset + 0.1f * width, top + height - band / 2f);
			path.AddArc(left + inset + 0.0722f * width, top + bandTop + band / 2f, 0.0555f * width, band / 2f, 270f, 180f);
			path.AddLine(left, top + height, left + 0.125f * width, top + band + bandTop / 2f);
			path.AddLine(left + 0.125f * width, top + band + bandTop / 2f, left, top + band);
			path.CloseFigure();
		}
		else if (part == 2)
		{
			path.AddLine(left + width, top + band, left + width - inset, top + band);
			path.AddLine(left + width - inset, top + band, left + width - inset, top + height - 3f * band / 4f);
			path.AddArc(left + width - 0.0555f * width - inset, top + bandTop, 0.0555f * width, band / 2f, 0f, 90f);
			path.AddArc(left + width - inset - 0.1277f * width, top + bandTop + band / 2f, 0.0555f * width, band / 2f, 270f, -180f);
			path.AddLine(left + width, top + height, left + 0.875f * width, top + band + bandTop / 2f);
			path.AddLine(left + 0.875f * width, top + band + bandTop / 2f, left + width, top + band);
			path.CloseFigure();
		}
		else if (part == 3)
		{
			path.AddArc(left + inset, top + bandTop, 0.0555f * width, band / 2f, 270f, -180f);
			path.AddArc(left + inset + 0.0722f * width, top + bandTop + band / 2f, 0.0555f * width, band / 2f, 270f, 90f);
			path.StartFigure();
			path.AddLine(left + inset + 0.1277f * width, top + height - band / 4f, left + inset + 0.1277f * width, top + bandTop);
			path.AddLine(left + inset + 0.1277f * width, top + bandTop, left + inset + 0.0277f * width, top + bandTop);
		}
		else
		{
			path.AddArc(left + width - 0.0555f * width - inset, top + bandTop, 0.0555f * width, band / 2f, 270f, 180f);
			path.AddArc(left + width - inset - 0.1277f * width, top + bandTop + band / 2f, 0.0555f * width, band / 2f, 270f, -90f);
			path.StartFigure();
			path.AddLine(left + width - inset - 0.1277f * width, top + height - band / 4f, left + width - inset - 0.1277f * width, top + bandTop);
			path.AddLine(left + width - inset - 0.1277f * width, top + bandTop, left + width - inset - 0.0277f * width, top + bandTop);
		}
		return path;
	}
}

internal sealed partial class ItemPairAdapter : WritableContent
{
	/// <summary>
	/// Neither member can be null, because the two-argument constructor throws on null for both.
	/// </summary>
	private readonly ByteBuffer4 first;

	private readonly Asn1Integer second;

	public ItemPairAdapter(ByteBuffer4 first, Asn1Integer second)
	{
		this.first = first ?? throw new ArgumentNullException(StringTable.Get(-301736336));
		this.second = second ?? throw new ArgumentNullException(StringTable.Get(-301736339));
	}

	/// <summary>
	/// Null gives null and an existing adapter is returned as is. Anything else is converted
	/// through Asn1Collection.FromObject, which may throw for unsuitable input.
	/// </summary>
	public static ItemPairAdapter Wrap(object value)
	{
		if (value == null)
		{
			return null;
		}
		ItemPairAdapter adapter = value as ItemPairAdapter;
		if (adapter != null)
		{
			return adapter;
		}
		return new ItemPairAdapter(Asn1Collection.FromObject(value));
	}

	public static ItemPairAdapter WrapWithFlag(CellRangeExpression source, bool flag)
	{
		return new ItemPairAdapter(Asn1Collection.FromStream(source, flag));
	}

	/// <summary>
	/// Unlike Wrap, a null item throws. An item that FromItem can't turn into a collection gives
	/// null.
	/// </summary>
	public static ItemPairAdapter WrapItem(WritableContent item)
	{
		if (item == null)
		{
			throw new ArgumentNullException(StringTable.Get(-301736358));
		}
		ItemPairAdapter adapter = item as ItemPairAdapter;
		if (adapter != null)
		{
			return adapter;
		}
		Asn1Collection collection = Asn1Collection.FromItem(item);
		if (collection != null)
		{
			return new ItemPairAdapter(collection);
		}
		return null;
	}

	/// <summary>
	/// Differs from WrapWithFlag only in using FromStreamOptional instead of FromStream.
	/// </summary>
	public static ItemPairAdapter WrapReadOnly(CellRangeExpression source, bool flag)
	{
		return new ItemPairAdapter(Asn1Collection.FromStreamOptional(source, flag));
	}

	public Asn1Integer GetSecond()
	{
		return second;
	}

	public ByteBuffer4 GetFirst()
	{
		return first;
	}

	/// <summary>
	/// The sequence holds first and then second, and that order decides the encoded layout.
	/// </summary>
	public override BinaryObject Open()
	{
		return new DerSequence(first, second);
	}
}

/// <summary>
/// Caches one cursor per row, or per column, of the evaluation range.
/// </summary>
internal sealed class RowColumnCache : ArrayRangeView2, ArgumentBase
{
	private readonly bool byRow;

	private readonly Cursor2[] cursors;

	internal RowColumnCache(EvalContext3 context, bool byRow)
	{
		this.byRow = byRow;
		// The slot count comes from the range at construction, so contexts from a larger range
		// would index past the end.
		cursors = new Cursor2[byRow ? context.Range.GetRowCount() : context.Range.GetColumnCount()];
	}

	/// <summary>
	/// The slot is the offset from the range start: a range starting at row 5 with a context at row
	/// 7 uses slot 2 when byRow is set.
	/// </summary>
	public Cursor2 GetItem(EvalContext3 context)
	{
		int index = byRow ? context.Row - context.Range.StartRow : context.Column - context.Range.StartColumn;
		Cursor2 cursor = cursors[index];
		// An empty slot returns null and nothing is created.
		if (cursor == null)
		{
			return cursor;
		}
		// The stored cursor is asked for its item with this context, and that result replaces it
		// in the slot for later calls.
		cursor = ((ArrayRangeView2)cursor).GetItem(context);
		cursors[index] = cursor;
		return cursor;
	}

	public void SetItem(EvalContext3 context, Cursor2 cursor)
	{
		cursors[byRow ? context.Row - context.Range.StartRow : context.Column - context.Range.StartColumn] = cursor;
	}

	/// <summary>
	/// Replaces each filled slot with its resolved cursor. Only a cursor that actually changed is
	/// marked active, and the cache itself is returned.
	/// </summary>
	public ArrayRangeView2 Resolve(EvalContext3 context)
	{
		for (int i = 0; i < cursors.Length; i++)
		{
			if (cursors[i] != null)
			{
				Cursor2 cursor = cursors[i];
				Cursor2 resolved = (Cursor2)cursor.Resolve(context);
				if (resolved != cursor)
				{
					((ArgumentBase)resolved).IsActive = true;
					cursors[i] = resolved;
				}
			}
		}
		return this;
	}

	public CacheKind Kind
	{
		get
		{
			if (!byRow)
			{
				return CacheKind.Column;
			}
			return CacheKind.Row;
		}
	}

	public void Reset(EvalContext3 context)
	{
	}

	/// <summary>
	/// Always reads true. Setting it pushes the value to every non-null cached cursor.
	/// </summary>
	public bool IsActive
	{
		get
		{
			return true;
		}
		set
		{
			foreach (Cursor2 cursor in cursors)
			{
				if (cursor != null)
				{
					((ArgumentBase)cursor).IsActive = value;
				}
			}
		}
	}
}

/// <summary>
/// Builds a tagged block of type 91 from the workbook's author and write-protection settings.
/// </summary>
internal sealed class WriteProtectionRecord : TaggedBlock
{
	[BoolFlag(true)]
	internal WriteProtectionRecord(Workbook workbook)
	{
		SetTag(91);
		string author = workbook.Settings.Author;
		// A null author is replaced by a fixed string, so the block always has a name.
		if (author == null)
		{
			author = StringTable.Get(-301272129);
		}
		// Encoding.ASCII writes '?' for any non-ASCII character, so the stored name can differ
		// from the setting.
		byte[] authorBytes = Encoding.ASCII.GetBytes(author);
		// Seven header bytes plus the name: a 4-character author gives size 11, with the name in
		// bytes 7 to 10.
		SetSize((short)(7 + authorBytes.Length));
		Data = new byte[GetSize()];
		WriteProtection protection = workbook.Settings.WriteProtection;
		if (protection.RecommendReadOnly)
		{
			Data[0] = 1;
		}
		// Copies the first two bytes of the hash's BitConverter bytes into offsets 2 and 3. Bytes
		// 1, 5 and 6 stay zero.
		Array.Copy(BitConverter.GetBytes(protection.GetPasswordHash()), 0, Data, 2, 2);
		// The name length is stored in one byte, so any length over 255 wraps.
		Data[4] = (byte)authorBytes.Length;
		Array.Copy(authorBytes, 0, Data, 7, authorBytes.Length);
	}
}
