/*
 * Loads an XML spreadsheet document, the format the formula parser here is set up for, from a
 * stream into an existing Workbook. Load peeks at the first characters to choose an encoding, then
 * reads the document twice: the first pass only creates one worksheet per worksheet element, and
 * the second sends each top-level element to a loader for properties, settings, styles, names,
 * palette colours or worksheets. Styles are entered into styleIndexes as they are read, and rows,
 * columns and cells resolve their style ids through that map when they are read, so a style must
 * appear in the document before anything that uses it. One formula parser is created lazily,
 * switched between header and row modes, handed back and forth with SheetLoader2, and used after
 * the second pass to parse defined-name formulas that were stored as text.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;

using Aspose.Cells;
using Aspose.Cells.Properties;

internal sealed class WorkbookLoader3
{
	/// <summary>
	/// Passed as the fallback value to the attribute lookups for the autofilter range and the
	/// top/bottom counts; the class itself never assigns it.
	/// </summary>
	private string defaultAttributeValue;
	/// <summary>
	/// Target of every Load* method. CheckRoot sets it, so both passes in Load and all helpers
	/// write into the workbook handed to Load.
	/// </summary>
	private Workbook workbook;
	/// <summary>
	/// Becomes true once a style whose Name matches the fixed default-style name has been loaded;
	/// from then on every new style in LoadStyle starts as a copy of the style at index 15 instead
	/// of a blank style.
	/// </summary>
	private bool hasDefaultStyle;
	/// <summary>
	/// Null until first needed. It is created by CreateFormulaParser or taken back from
	/// SheetLoader2, and callers switch it between header mode (names) and row mode (cells) and
	/// rebind its worksheet before use.
	/// </summary>
	private FormulaParser3 formulaParser;
	/// <summary>
	/// Never null after the first lines of Load; LoadTable reads its AutoFitterOptions and
	/// LoadAutoFilter reads its AutoFilter flag.
	/// </summary>
	private LoadOptions loadOptions;
	/// <summary>
	/// Maps an original worksheet name to the name ValidateName produced for it. Created only when
	/// a rename happens; LoadWorksheet checks it to decide that a sheet must be found by position,
	/// because the original name no longer matches any sheet.
	/// </summary>
	private Hashtable renamedSheets;
	/// <summary>
	/// Position of the worksheet element being loaded in the second pass. It starts at -1 and
	/// LoadWorksheet increments it first, so the first worksheet element gets 0, matching the order
	/// in which LoadSheetList added the sheets.
	/// </summary>
	private int sheetIndex;
	/// <summary>
	/// Next palette slot EnsurePaletteColor will overwrite. It counts down from 55 and goes back to
	/// 55 once it would drop below 0, so after 56 new colours the earliest slots are reused.
	/// </summary>
	private int paletteIndex = 55;
	/// <summary>
	/// Maps a style id attribute to the index of that style in the workbook's style collection.
	/// Rows, columns and cells look ids up here; an id that is not present leaves the default style
	/// in place. Load replaces it with an empty table on each call.
	/// </summary>
	private Hashtable styleIndexes = new Hashtable();
	/// <summary>
	/// Maps a style id to the index that later styles naming it as their parent should copy from.
	/// For named styles this differs from the styleIndexes entry, because LoadStyle stores the
	/// shared style and the cell copy at separate indexes.
	/// </summary>
	private Hashtable styleParents = new Hashtable();

	public WorkbookLoader3()
	{
		// -1 so that the first increment in LoadWorksheet yields sheet position 0.
		this.sheetIndex = -1;
	}

	/// <summary>
	/// Builds the parser used for names, cell formulas and validation formulas. Error checking is
	/// off and R1C1 is on, so formula text is read in R1C1 form and not rejected for errors at
	/// parse time.
	/// </summary>
	private void CreateFormulaParser()
	{
		this.formulaParser = new FormulaParser3(this.workbook, CellFlags2.Normal, false, FileFormatType.SpreadsheetML);
		this.formulaParser.CheckErrors = false;
		this.formulaParser.UseR1C1 = true;
	}

	/// <summary>
	/// Entry point. Picks an encoding, checks the root, creates the sheets in a first pass, reads
	/// everything in a second pass over the same stream, then parses defined names whose formula
	/// text has no parsed data yet. The stream must be seekable, because its Position is read and
	/// set twice.
	/// </summary>
	public void Load(Stream stream, Workbook workbook, LoadOptions options)
	{
		this.loadOptions = options;
		// A null options argument is replaced by defaults, so later reads of AutoFitterOptions and
		// AutoFilter need no null check.
		if (this.loadOptions == null)
		{
			this.loadOptions = new LoadOptions();
		}
		// -1 is treated as "not set"; any other FileVersion already on the workbook is left alone.
		if (workbook.Settings.FileVersion == -1)
		{
			workbook.Settings.FileVersion = 9;
		}
		// A fresh table per call, so style ids from an earlier load into the same loader never
		// resolve.
		this.styleIndexes = new Hashtable();
		// Starting offset of the document; every rewind goes back here rather than to 0, so a
		// document embedded after other data in the stream still works.
		long position = stream.Position;
		Encoding encoding = null;
		// The StreamReader is only used to peek; it buffers ahead of the 60 characters it returns,
		// which is why the stream is rewound to the saved position before the XML reader is
		// opened.
		StreamReader text = new StreamReader(stream);
		char[] array = new char[60];
		int num = text.Read(array, 0, array.Length);
		int num2 = 0;
		// Finds the first '<' among the peeked characters; if none is found, num2 ends equal to
		// num and the declaration check below fails.
		while (num2 < num)
		{
			if (array[num2] == '<')
			{
				break;
			}
			num2++;
		}
		// The encoding is only looked for when the first markup is a processing instruction
		// ("<?"); otherwise encoding stays null.
		if (num2 + 1 < num && array[num2] == '<' && array[num2 + 1] == '?')
		{
			string text2 = new string(array, 0, num);
			string text3 = StringTable.GetString(-300973977);
			int num3 = text2.IndexOf(text3);
			// The encoding is taken only when its value is closed by a double quote in these
			// characters.
			if (num3 != -1 && text2.IndexOf('"', num3 + text3.Length) != -1)
			{
				num3 += text3.Length;
				int num4 = text2.IndexOf('"', num3);
				// The name is the text between the end of the marker and the next double quote;
				// for example, if the marker ends at index 30 and the quote is at 35, the five
				// characters 30 to 34 become the name.
				string text4 = text2.Substring(num3, num4 - num3);
				// One particular encoding name, compared in lower case, is honoured only when the
				// 60th buffer slot holds a character above 128; otherwise encoding stays null for
				// that name.
				if (text4.ToLower() == StringTable.GetString(-300973994))
				{
					if (array[array.Length - 1] > 128)
					{
						encoding = Encoding.GetEncoding(text4);
					}
				}
				else
				{
					// Any other declared name goes straight to Encoding.GetEncoding, which throws
					// for a name it does not recognise.
					encoding = Encoding.GetEncoding(text4);
				}
			}
		}
		stream.Position = position;
		XmlTokenReader reader = StreamHelper.OpenReader(stream, encoding);
		// When the document has no element root, CheckRoot returns false and nothing is loaded;
		// the workbook's existing sheets are not cleared in that case.
		if (this.CheckRoot(workbook, reader))
		{
			// The first pass creates one worksheet per worksheet element so that LoadWorksheet can
			// find each sheet by name or position during the second pass.
			this.LoadSheetList(reader, workbook);
			stream.Position = position;
			// The reader is reopened from the saved start; CheckRoot is called again to position
			// the new reader on the root before LoadWorkbook reads its children.
			reader = StreamHelper.OpenReader(stream, encoding);
			this.CheckRoot(workbook, reader);
			this.LoadWorkbook(reader);
			// LoadNames and LoadSheetNamedRanges store only the formula text; parsing is deferred
			// until here, when every sheet and name exists.
			if (workbook.Worksheets.InternalNames.Count > 0)
			{
				if (this.formulaParser != null)
				{
					this.formulaParser.SetHeaderParseMode();
				}
				NameCollection nameCollection = workbook.Worksheets.InternalNames;
				// Walks the names from last to first; only names that have text and no parsed
				// bytes are parsed.
				for (int i = nameCollection.Count - 1; i > -1; i--)
				{
					Name name = nameCollection[i];
					if (name.RefersToText != null && name.FormulaData.Data == null)
					{
						if (this.formulaParser == null)
						{
							this.CreateFormulaParser();
							this.formulaParser.SetHeaderParseMode();
						}
						// SheetIndex is treated as 1-based with 0 meaning workbook scope: a name
						// with SheetIndex 2 is parsed against Worksheets[1], and a name with 0
						// clears the parser's sheet state.
						if (name.SheetIndex > 0)
						{
							this.formulaParser.SetWorksheet(workbook.Worksheets[name.SheetIndex - 1]);
						}
						else
						{
							this.formulaParser.ClearCachedState();
						}
						// The parser is pointed at the name's own FormulaData before parsing, and
						// the resulting bytes are stored back into that same object.
						this.formulaParser.NameTarget = name.FormulaData;
						name.FormulaData.Data = this.formulaParser.ParseFormulaToBytes(name.RefersToText);
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets the workbook field as a side effect, then moves to the first content node. Returns
	/// false when that node is not an element, and throws an IO CellsException when the root
	/// element's qualified name is not the expected one.
	/// </summary>
	private bool CheckRoot(Workbook workbook, XmlTokenReader reader)
	{
		this.workbook = workbook;
		reader.MoveToContent();
		if (reader.GetNodeType() != NodeKind2.Element)
		{
			return false;
		}
		if (reader.GetQualifiedName() != StringTable.GetString(-301338789))
		{
			throw new CellsException(ExceptionType.IO, StringTable.GetString(-300974015));
		}
		return true;
	}

	/// <summary>
	/// First pass. Clears all existing worksheets and adds one sheet for each top-level worksheet
	/// element, in document order, naming it from its name attribute; an empty root leaves the
	/// workbook with no sheets.
	/// </summary>
	private void LoadSheetList(XmlTokenReader reader, Workbook workbook)
	{
		workbook.Worksheets.Clear();
		if (reader.IsEmptyElement())
		{
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301403069))
			{
				string text = null;
				if (reader.HasAttributes())
				{
					while (reader.MoveToNextAttribute())
					{
						if (reader.GetQualifiedName() == StringTable.GetString(-301357869))
						{
							text = reader.ReadValueString();
						}
					}
					// ResetToRoot moves the reader from the attributes back to the element, so the
					// SkipElementContent below skips the whole element and not just an attribute.
					reader.ResetToRoot();
				}
				// A sheet is added even when the name attribute is missing or empty, so sheet
				// positions stay aligned with the element count that LoadWorksheet uses.
				Worksheet worksheet = workbook.Worksheets[workbook.Worksheets.Add()];
				if (!string.IsNullOrEmpty(text))
				{
					// When ValidateName changes the name, a warning goes to the workbook's
					// WarningCallback and the old-to-new pair is recorded; if two sheets had the
					// same original name, the later rename overwrites the earlier entry.
					string text2 = worksheet.ValidateName(text, false);
					if (text2 != text)
					{
						WarningInfo warning = new WarningInfo(ExceptionType.InvalidData, StringTable.GetString(-300973683));
						workbook.Settings.WarningCallback.Warning(warning);
						if (this.renamedSheets == null)
						{
							this.renamedSheets = new Hashtable();
						}
						this.renamedSheets[text] = text2;
						text = text2;
					}
					worksheet.SetName(text);
				}
			}
			// The sheet's content is skipped here; it is read in the second pass.
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Second pass over the root's children. Each known child is handed to its loader and unknown
	/// children are skipped. Because styleIndexes is filled while styles are read, a styles element
	/// placed after a worksheet would leave that sheet's style ids unresolved.
	/// </summary>
	private void LoadWorkbook(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			return;
		}
		reader.Read();
		WorkbookInvoker.RunScript(this.workbook);
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301264586))
			{
				this.LoadDocumentProperties(reader);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301264486))
			{
				this.LoadCustomProperties(reader);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301264611))
			{
				this.LoadWorkbookSettings(reader);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300970928))
			{
				this.LoadStyles(reader);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300973593))
			{
				this.LoadNames(reader, this.workbook);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301403069))
			{
				this.LoadWorksheet(reader);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300973613))
			{
				this.LoadColors(reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Reads the colours container. Like the other loaders here, it enters the element with Read,
	/// handles children until the end tag, and consumes the end tag with SkipNode; an empty element
	/// is skipped whole.
	/// </summary>
	private void LoadColors(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() == NodeKind2.Element && reader.GetQualifiedName() == StringTable.GetString(-300973762))
			{
				this.LoadColorList(reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		reader.SkipNode();
	}

	/// <summary>
	/// Reads one colour list and passes each colour entry to LoadPaletteColor; other children are
	/// skipped.
	/// </summary>
	private void LoadColorList(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() == NodeKind2.Element && reader.GetQualifiedName() == StringTable.GetString(-301255986))
			{
				this.LoadPaletteColor(reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		reader.SkipNode();
	}

	/// <summary>
	/// Reads the index and RGB child texts of one palette entry and writes that colour into the
	/// workbook palette at that index. Both values must be present; any exception from parsing is
	/// swallowed, so a bad entry leaves the palette unchanged.
	/// </summary>
	private void LoadPaletteColor(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		string text = null;
		string text2 = null;
		reader.Read();
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() != NodeKind2.Element)
			{
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300973783))
			{
				text = reader.ReadElementText();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301248194))
			{
				text2 = reader.ReadElementText();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		reader.SkipNode();
		if (text != null && text2 != null)
		{
			try
			{
				// A leading '#' is removed before ParseColor, so "#FF0000" is parsed as "FF0000".
				// An empty RGB text throws on text2[0] inside the try and is ignored.
				if (text2[0] == '#')
				{
					text2 = text2.Substring(1);
				}
				System.Drawing.Color color = EnumStringConverter.ParseColor(text2);
				int num = int.Parse(text);
				this.workbook.ChangePalette(color, num);
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Reads workbook-scoped defined names. A name is added only when both its name and refers-to
	/// attributes are present; the refers-to text is stored raw and parsed at the end of Load. A
	/// hidden attribute is applied when present.
	/// </summary>
	private void LoadNames(XmlTokenReader reader, Workbook workbook)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		// An existing parser is reset and put into header mode; when no parser exists yet, nothing
		// is created here.
		if (this.formulaParser != null)
		{
			this.formulaParser.ClearCachedState();
			this.formulaParser.SetHeaderParseMode();
		}
		reader.Read();
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() != NodeKind2.Element)
			{
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300973787) && reader.HasAttributes())
			{
				string text = null;
				string text2 = null;
				bool flag = false;
				while (reader.MoveToNextAttribute())
				{
					if (reader.GetQualifiedName() == StringTable.GetString(-301357869))
					{
						text = reader.ReadValueString();
					}
					else if (reader.GetQualifiedName() == StringTable.GetString(-300973804))
					{
						text2 = reader.GetValue();
					}
					else if (reader.GetQualifiedName() == StringTable.GetString(-301339125))
					{
						flag = reader.ReadValueBool(false);
					}
				}
				if (text != null && text2 != null)
				{
					// -1 is passed as the sheet argument for these workbook-level names, as
					// opposed to AddLocal in LoadSheetNamedRanges.
					int num = workbook.Worksheets.InternalNames.AddName(-1, text);
					Name name = workbook.Worksheets.InternalNames[num];
					name.RefersToText = text2;
					name.SetHidden(flag);
				}
				// Returns from the attributes to the element before skipping it, so the whole name
				// element is consumed.
				reader.ResetToRoot();
				reader.SkipElementContent();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		reader.SkipNode();
	}

	/// <summary>
	/// Text containing a 'T' separator goes to ParseDateTimeText; other text goes to DateTime.Parse
	/// with the current culture. Any exception is swallowed and the current UTC time is returned,
	/// so an unreadable date never stops the load.
	/// </summary>
	private static DateTime ParseDate(string text)
	{
		try
		{
			if (text.IndexOf('T') != -1)
			{
				return DateTimeHelper.ParseDateTimeText(text);
			}
			return DateTime.Parse(text);
		}
		catch
		{
		}
		return DateTime.UtcNow;
	}

	/// <summary>
	/// Maps each known child element to one built-in document property. A FormatException thrown
	/// for one property is caught inside the loop, so the remaining properties are still read.
	/// </summary>
	private void LoadDocumentProperties(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		BuiltInDocumentPropertyCollection builtInDocumentProperties = this.workbook.Worksheets.BuiltInDocumentProperties;
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() != NodeKind2.Element)
			{
				reader.SkipElementContent();
				continue;
			}
			try
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.GetString(-301373072))
				{
					builtInDocumentProperties.Title = reader.ReadElementText();
				}
				else if (text == StringTable.GetString(-301400646))
				{
					builtInDocumentProperties.Subject = reader.ReadElementText();
				}
				else if (text == StringTable.GetString(-301291166))
				{
					builtInDocumentProperties.Author = reader.ReadElementText();
				}
				else if (text == StringTable.GetString(-301253246))
				{
					builtInDocumentProperties.Keywords = reader.ReadElementText();
				}
				else if (text == StringTable.GetString(-301253140))
				{
					builtInDocumentProperties.Comments = reader.ReadElementText();
				}
				else if (text == StringTable.GetString(-301253229))
				{
					builtInDocumentProperties.LastSavedBy = reader.ReadElementText();
				}
				else if (text == StringTable.GetString(-300960154))
				{
					// The revision text is applied only when IsValidRevision accepts it; otherwise
					// the existing revision is kept.
					string text2 = reader.ReadElementText();
					if (BuiltInDocumentPropertyCollection.IsValidRevision(text2))
					{
						builtInDocumentProperties.SetRevision(text2);
					}
				}
				else if (text == StringTable.GetString(-300960169))
				{
					builtInDocumentProperties.NameOfApplication = reader.ReadElementText();
				}
				else if (text == StringTable.GetString(-301136687))
				{
					// The numeric properties are read with ReadElementInt and a default of 0.
					builtInDocumentProperties.TotalEditingTime = reader.ReadElementInt(0);
				}
				else if (text == StringTable.GetString(-301304523))
				{
					builtInDocumentProperties.LastPrintedUniversalTime = ParseDate(reader.ReadElementText());
				}
				else if (text == StringTable.GetString(-300959832))
				{
					builtInDocumentProperties.CreatedUniversalTime = ParseDate(reader.ReadElementText());
				}
				else if (text == StringTable.GetString(-300959846))
				{
					builtInDocumentProperties.LastSavedUniversalTime = ParseDate(reader.ReadElementText());
				}
				else if (text == StringTable.GetString(-301136737))
				{
					builtInDocumentProperties.Pages = reader.ReadElementInt(0);
				}
				else if (text == StringTable.GetString(-301136757))
				{
					builtInDocumentProperties.Words = reader.ReadElementInt(0);
				}
				else if (text == StringTable.GetString(-301136761))
				{
					builtInDocumentProperties.Characters = reader.ReadElementInt(0);
				}
				else if (text == StringTable.GetString(-301253133))
				{
					builtInDocumentProperties.Category = reader.ReadElementText();
				}
				else if (text == StringTable.GetString(-301253563))
				{
					builtInDocumentProperties.Manager = reader.ReadElementText();
				}
				else if (text == StringTable.GetString(-301253193))
				{
					builtInDocumentProperties.Company = reader.ReadElementText();
				}
				else if (text == StringTable.GetString(-301136850))
				{
					builtInDocumentProperties.HyperlinkBase = reader.ReadElementText();
				}
				else if (text == StringTable.GetString(-301180763))
				{
					builtInDocumentProperties.Bytes = reader.ReadElementInt(0);
				}
				else if (text == StringTable.GetString(-301136650))
				{
					builtInDocumentProperties.Lines = reader.ReadElementInt(0);
				}
				else if (text == StringTable.GetString(-301136670))
				{
					builtInDocumentProperties.Paragraphs = reader.ReadElementInt(0);
				}
				else
				{
					reader.SkipElementContent();
				}
			}
			catch (FormatException)
			{
			}
		}
		reader.SkipNode();
	}

	/// <summary>
	/// Reads custom properties. Each child element is one property named by its element name, with
	/// optional type and formula attributes. Escape decoding is on while reading and turned off
	/// after the end tag. A value that cannot be parsed for its declared type ends the load with an
	/// InvalidData exception that carries the element's line number.
	/// </summary>
	private void LoadCustomProperties(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.SetEscapeDecoding(true);
		reader.Read();
		EvalContext3 context = null;
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			if (reader.GetNodeType() != NodeKind2.Element)
			{
				reader.SkipElementContent();
				continue;
			}
			// Fetched on each pass of the loop, but it is the same collection for every property.
			CustomDocumentPropertyCollection properties = this.workbook.Worksheets.CustomDocumentProperties;
			string text = null;
			string text2 = null;
			if (reader.HasAttributes())
			{
				while (reader.MoveToNextAttribute())
				{
					string localName = reader.GetQualifiedName();
					if (localName == StringTable.GetString(-301241856))
					{
						text2 = reader.ReadValueString();
					}
					else if (localName == StringTable.GetString(-301240584))
					{
						text = reader.ReadValueString();
					}
				}
				reader.ResetToRoot();
			}
			// A type equal to one fixed value is treated the same as no type, so the property is
			// stored as plain text.
			if (text == StringTable.GetString(-301353596))
			{
				text = null;
			}
			// Taken before the element text is read, so an error message points at the property's
			// start tag.
			int lineNumber = reader.GetLineNumber();
			string name = reader.GetQualifiedName();
			string text3 = reader.ReadElementText();
			DocumentProperty documentProperty = null;
			// A property with a formula is created through AddFormulaProperty; the value read
			// below then only sets its value instead of adding a second property.
			if (text2 != null)
			{
				// One evaluation context, non-recursive, is created on first use and shared by
				// every formula property in this element.
				if (context == null)
				{
					CalculationOptions calculationOptions = new CalculationOptions();
					calculationOptions.Recursive = false;
					context = new EvalContext3(this.workbook, CalcTarget.Workbook, calculationOptions);
					context.CheckErrors = ExceptionFormatter.ShouldLog();
				}
				documentProperty = properties.AddFormulaProperty(name, text2, context);
			}
			if (text == null)
			{
				if (documentProperty == null)
				{
					properties.Add(name, text3);
				}
				else
				{
					documentProperty.SetValue(text3);
				}
				continue;
			}
			try
			{
				// Typed values are converted here: a date type through ParseDateTimeText, a
				// numeric type through ParseDouble, and a boolean type is true for any text other
				// than one fixed value. Any other type keeps the text.
				if (text == StringTable.GetString(-301255697))
				{
					if (documentProperty == null)
					{
						properties.Add(name, DateTimeHelper.ParseDateTimeText(text3));
					}
					else
					{
						documentProperty.SetValue(DateTimeHelper.ParseDateTimeText(text3));
					}
				}
				else if (text == StringTable.GetString(-301406199))
				{
					if (documentProperty == null)
					{
						properties.Add(name, EnumStringConverter.ParseDouble(text3));
					}
					else
					{
						documentProperty.SetValue(EnumStringConverter.ParseDouble(text3));
					}
				}
				else if (text == StringTable.GetString(-301353481))
				{
					if (documentProperty == null)
					{
						properties.Add(name, text3 != StringTable.GetString(-301355666));
					}
					else
					{
						documentProperty.SetValue(text3 != StringTable.GetString(-301355666));
					}
				}
				else
				{
					if (documentProperty == null)
					{
						properties.Add(name, text3);
					}
					else
					{
						documentProperty.SetValue(text3);
					}
				}
			}
			catch (FormatException)
			{
				// ThrowInvalidData throws, so the load stops with an InvalidData exception naming
				// the value, its type and the line.
				this.ThrowInvalidData(StringTable.GetString(-301352431) + text3 + StringTable.GetString(-300973710) + text, lineNumber);
				break;
			}
		}
		reader.SkipNode();
		reader.SetEscapeDecoding(false);
	}

	/// <summary>
	/// Reads workbook window and calculation settings. Empty flag elements turn scroll bars or tabs
	/// off. The active sheet index uses int.Parse, whose FormatException is not caught here. Only
	/// two calculation-mode texts are recognised; any other text leaves the mode unchanged.
	/// </summary>
	private void LoadWorkbookSettings(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() != NodeKind2.Element)
			{
				reader.SkipElementContent();
			}
			else
			{
				string text = null;
				string localName = reader.GetQualifiedName();
				if (localName == StringTable.GetString(-301263185))
				{
					this.workbook.Settings.IsHScrollBarVisible = false;
					reader.SkipElementContent();
				}
				else if (localName == StringTable.GetString(-301263223))
				{
					this.workbook.Settings.IsVScrollBarVisible = false;
					reader.SkipElementContent();
				}
				else if (localName == StringTable.GetString(-301264570))
				{
					this.workbook.Settings.ShowTabs = false;
					reader.SkipElementContent();
				}
				else if (localName == StringTable.GetString(-300973734))
				{
					text = reader.ReadElementText();
					this.workbook.Worksheets.ActiveSheetIndex = int.Parse(text);
				}
				else if (localName == StringTable.GetString(-300973752))
				{
					text = reader.ReadElementText();
					if (text == StringTable.GetString(-300960047))
					{
						this.workbook.Settings.FormulaSettings.CalculationMode = CalcModeType.AutomaticExceptTable;
					}
					else if (text == StringTable.GetString(-300960206))
					{
						this.workbook.Settings.FormulaSettings.CalculationMode = CalcModeType.Manual;
					}
				}
				else
				{
					reader.SkipElementContent();
				}
			}
		}
		reader.SkipNode();
	}

	/// <summary>
	/// Hands every style element to LoadStyle and skips every other child.
	/// </summary>
	private void LoadStyles(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301351426))
			{
				this.LoadStyle(reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Builds one Style from a style element and registers it. The id attribute is required; a
	/// missing id or an id already loaded makes the element be skipped, so the first definition of
	/// an id wins. The style starts from the default style (once one is known) or from its parent,
	/// then takes its children's settings, and is finally stored at an index chosen by its name or
	/// id.
	/// </summary>
	private void LoadStyle(XmlTokenReader reader)
	{
		string text = null;
		string parent = null;
		string styleName = null;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string localName = reader.GetQualifiedName();
				if (localName == StringTable.GetString(-301405704))
				{
					text = reader.ReadValueString();
				}
				else if (localName == StringTable.GetString(-300972385))
				{
					parent = reader.ReadValueString();
				}
				else if (localName == StringTable.GetString(-301357869))
				{
					styleName = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		StyleCollection2 styles = (StyleCollection2)this.workbook.Worksheets.GetStyles();
		// Ids already present in styleIndexes are skipped, so a duplicate id never replaces an
		// earlier style.
		if (text == null || this.styleIndexes.Contains(text))
		{
			reader.SkipElementContent();
			return;
		}
		Style style = new Style(this.workbook.Worksheets);
		if (this.hasDefaultStyle)
		{
			style.CopyFromIndex(this.workbook.Worksheets, 15);
		}
		int num = 0;
		// A parent that has not been loaded yet is ignored, and the style keeps ParentIndex 0.
		if (parent != null && this.styleParents.ContainsKey(parent))
		{
			num = (int)this.styleParents[parent];
			Style style2 = styles.GetStyle(num);
			if (style2 == null)
			{
				// ThrowInvalidData throws, so the copy below never runs with a null parent style.
				this.ThrowInvalidData(StringTable.GetString(-300972406) + parent + StringTable.GetString(-301352431), reader.GetLineNumber());
			}
			style.CopyFrom(style2, null);
			style.SetInherited(true);
			// Walks up the parent chain while the index is positive and inside the collection. For
			// example, if the parent is at index 20, whose ParentIndex is 16, whose ParentIndex is
			// 0, num ends at 16: the outermost ancestor with a positive index.
			for (int count = styles.Count; style2.ParentIndex > 0 && style2.ParentIndex < count; style2 = style2.ParentStyle)
			{
				num = style2.ParentIndex;
			}
		}
		style.SetStyleName(styleName);
		style.ParentIndex = num;
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
		}
		else
		{
			reader.Read();
			while (DocumentHelpers.AdvanceToStart(reader))
			{
				string localName = reader.GetQualifiedName();
				if (localName == StringTable.GetString(-300972320))
				{
					this.LoadAlignment(reader, style);
				}
				else if (localName == StringTable.GetString(-300972336))
				{
					this.LoadBorders(reader, style);
				}
				else if (localName == StringTable.GetString(-301351532))
				{
					// When the style has a parent, the font is marked as modified before it is
					// read, so the font copied from the parent is treated as the style's own.
					if (parent != null)
					{
						style.SetModified(StyleModifyFlag.Font);
					}
					this.LoadFont(reader, style);
				}
				else if (localName == StringTable.GetString(-300972350))
				{
					this.LoadInterior(reader, style);
				}
				else if (localName == StringTable.GetString(-300958370))
				{
					this.LoadNumberFormat(reader, style);
				}
				else if (localName == StringTable.GetString(-300972493))
				{
					this.LoadProtection(reader, style);
				}
				else
				{
					reader.SkipElementContent();
				}
			}
		}
		// The style with the default name becomes the workbook default: it is stored at index 0,
		// an inherited copy becomes the workbook's default style, its id maps to index 15 and to
		// parent 0, and hasDefaultStyle makes every later style start from index 15.
		if (style.Name != null && style.Name == StringTable.GetString(-301362751))
		{
			this.hasDefaultStyle = true;
			styles.SetStyle(0, style);
			style.SetInherited(false);
			Style style4 = new Style(this.workbook.Worksheets);
			style4.CopyFrom(style, null);
			style4.SetInherited(true);
			this.workbook.Worksheets.SetDefaultStyle(style4);
			this.styleIndexes.Add(text, 15);
			this.styleParents[text] = 0;
			return;
		}
		// The id equal to one fixed value is stored at index 15, replacing what was there, and is
		// also recorded with parent 0.
		if (text == StringTable.GetString(-301383558))
		{
			styles.SetStyle(15, style);
			this.styleIndexes.Add(text, 15);
			this.styleParents[text] = 0;
			return;
		}
		// A named style is stored twice. ReplaceOrAppendStyle gives the index later child styles
		// copy from, and AddStyleAt returns the index that cells using this id will get.
		if (!string.IsNullOrEmpty(styleName))
		{
			int index = styles.ReplaceOrAppendStyle(style);
			this.styleParents[text] = index;
			int added = styles.AddStyleAt(style, index, null);
			this.styleIndexes.Add(text, added);
			return;
		}
		// An unnamed style is appended once, and both maps point to the same index.
		int text2 = this.workbook.Worksheets.AddStyle(style);
		this.styleIndexes.Add(text, text2);
		this.styleParents[text] = text2;
	}

	/// <summary>
	/// Reads the locked and formula-hidden attributes into the style. The default passed to both
	/// reads is true, then the element is skipped.
	/// </summary>
	private void LoadProtection(XmlTokenReader reader, Style style)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string localName = reader.GetQualifiedName();
				if (localName == StringTable.GetString(-300972510))
				{
					style.IsLocked = reader.ReadValueBool(true);
				}
				else if (localName == StringTable.GetString(-300972526))
				{
					style.IsFormulaHidden = reader.ReadValueBool(true);
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	/// <summary>
	/// Reads alignment attributes into the style. The horizontal and vertical values start as
	/// whatever the reader reports for the element node itself, and attribute values replace them.
	/// Nothing is applied when the element has no attributes.
	/// </summary>
	private void LoadAlignment(XmlTokenReader reader, Style style)
	{
		string text = reader.GetValue();
		string right = reader.GetValue();
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string localName = reader.GetQualifiedName();
				if (localName == StringTable.GetString(-301359640))
				{
					text = reader.GetValue();
				}
				else if (localName == StringTable.GetString(-301359649))
				{
					right = reader.GetValue();
				}
				else if (localName == StringTable.GetString(-300972431))
				{
					// The rotation is read as a double and truncated, so 45.9 becomes 45. A
					// non-empty vertical-text attribute sets 255; attributes are handled in
					// document order, so whichever of the two comes last wins.
					style.RotationAngle = (int)reader.ReadValueDouble(0.0);
				}
				else if (localName == StringTable.GetString(-300972449))
				{
					EnumNames.SetReadingOrder(style, reader.GetValue());
				}
				else if (localName == StringTable.GetString(-300972468))
				{
					if (!reader.IsValueEmpty())
					{
						style.RotationAngle = 255;
					}
				}
				else if (localName == StringTable.GetString(-300972111))
				{
					style.ShrinkToFit = reader.ReadValueBool(false);
				}
				else if (localName == StringTable.GetString(-300972544))
				{
					style.IsTextWrapped = reader.ReadValueBool(false);
				}
				else if (localName == StringTable.GetString(-300972436))
				{
					// The indent is truncated the same way: 2.7 gives level 2.
					style.SetIndentLevel((int)reader.ReadValueDouble(0.0));
				}
			}
			// An empty or missing horizontal value gives General, and an empty or missing vertical
			// value gives Bottom, so these are reset even when the style copied other values from
			// its parent.
			if (string.IsNullOrEmpty(text))
			{
				style.HorizontalAlignment = TextAlignmentType.General;
			}
			else
			{
				EnumNames.SetHorizontalAlignment(style, text);
			}
			if (string.IsNullOrEmpty(right))
			{
				style.VerticalAlignment = TextAlignmentType.Bottom;
			}
			else
			{
				EnumNames.SetVerticalAlignment(style, right);
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	/// <summary>
	/// Reads border definitions. An empty borders element on a style with a parent whose borders
	/// are marked modified clears all borders, removing the inherited ones. Each border element
	/// with attributes sets one side; a missing position means the left border, a missing line
	/// style takes a fixed default, and a missing weight is 1.0.
	/// </summary>
	private void LoadBorders(XmlTokenReader reader, Style style)
	{
		if (reader.IsEmptyElement())
		{
			if (style.ParentIndex > 0 && style.IsModified(StyleModifyFlag.Borders))
			{
				style.Borders.SetStyle(CellBorderType.None);
			}
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-300972121) && reader.HasAttributes())
			{
				BorderType borderType = BorderType.LeftBorder;
				string lineStyle = StringTable.GetString(-301366022);
				double num = 1.0;
				string color = null;
				while (reader.MoveToNextAttribute())
				{
					string localName = reader.GetQualifiedName();
					if (localName == StringTable.GetString(-301428954))
					{
						borderType = EnumNames.ParseBorderPosition(reader.GetValue());
					}
					else if (localName == StringTable.GetString(-300972142))
					{
						lineStyle = reader.ReadValueString();
					}
					else if (localName == StringTable.GetString(-301251640))
					{
						num = reader.ReadValueDouble(0.0);
					}
					else if (localName == StringTable.GetString(-301255986))
					{
						color = reader.GetValue();
					}
				}
				reader.ResetToRoot();
				// Line style and weight are combined into one CellBorderType by ParseLineStyle.
				style.Borders[borderType].LineStyle = EnumNames.ParseLineStyle(lineStyle, num);
				if (color != null)
				{
					// A border colour not in the palette is written into a palette slot by
					// EnsurePaletteColor.
					style.Borders[borderType].Color = this.EnsurePaletteColor(Aspose.Cells.Drawing.ColorHelper.FromHtml(color));
				}
			}
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Reads font attributes into the style's font. Bold, italic and strikeout are cleared when
	/// their attribute is missing, so a font element without them is not bold, italic or struck out
	/// even if the style copied them from a parent. A missing or empty font name takes a fixed
	/// default.
	/// </summary>
	private void LoadFont(XmlTokenReader reader, Style style)
	{
		Font font = style.Font;
		string fontName = null;
		bool hasBold = false;
		bool hasItalic = false;
		bool hasStrikeout = false;
		if (reader.HasAttributes())
		{
			string color = null;
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.GetString(-301406556))
				{
					hasBold = true;
					font.IsBold = reader.ReadValueBool(false);
				}
				else if (text == StringTable.GetString(-301251629))
				{
					// The size goes into DoubleSize, with 10.0 used as the default.
					font.DoubleSize = reader.ReadValueDouble(10.0);
				}
				else if (text == StringTable.GetString(-300972158))
				{
					hasStrikeout = true;
					font.IsStrikeout = reader.ReadValueBool(false);
				}
				else if (text == StringTable.GetString(-300972042))
				{
					EnumNames.SetFontVerticalAlign(font, reader.GetValue());
				}
				else if (text == StringTable.GetString(-301255986))
				{
					color = reader.ReadValueString();
					// An empty colour, or one equal to a fixed keyword in any letter case, leaves
					// the current colour; any other colour is parsed as HTML and added to the
					// palette if needed.
					if (!string.IsNullOrEmpty(color) && !StringHelper.EqualsIgnoreCase(color, StringTable.GetString(-300972070)))
					{
						font.Color = this.EnsurePaletteColor(Aspose.Cells.Drawing.ColorHelper.FromHtml(color));
					}
				}
				else if (text == StringTable.GetString(-301251861))
				{
					fontName = reader.ReadValueString();
				}
				else if (text == StringTable.GetString(-301406575))
				{
					hasItalic = true;
					font.IsItalic = reader.ReadValueBool(false);
				}
				else if (text == StringTable.GetString(-301406580))
				{
					EnumNames.SetFontUnderline(font, reader.GetValue());
				}
			}
			reader.ResetToRoot();
		}
		// These resets run even when the element has no attributes at all.
		if (!hasBold && font.IsBold)
		{
			font.IsBold = false;
		}
		if (!hasItalic && font.IsItalic)
		{
			font.IsItalic = false;
		}
		if (!hasStrikeout && font.IsStrikeout)
		{
			font.IsStrikeout = false;
		}
		fontName = string.IsNullOrEmpty(fontName) ? StringTable.GetString(-301358822) : fontName;
		font.SetFontName(fontName, false, FontSchemeType.None);
		reader.SkipElementContent();
	}

	/// <summary>
	/// Reads fill attributes. The colours are applied only after all attributes are read, so the
	/// pattern is known whatever the attribute order. For a non-solid pattern the pattern colour
	/// goes to ForegroundColor and the interior colour to BackgroundColor; for a solid pattern the
	/// interior colour goes to ForegroundColor.
	/// </summary>
	private void LoadInterior(XmlTokenReader reader, Style style)
	{
		if (reader.HasAttributes())
		{
			string bgColorName = null;
			string fgColorName = null;
			while (reader.MoveToNextAttribute())
			{
				string localName = reader.GetQualifiedName();
				if (localName == StringTable.GetString(-301248254))
				{
					EnumNames.SetPattern(style, reader.GetValue());
				}
				else if (localName == StringTable.GetString(-301255986))
				{
					bgColorName = reader.GetValue();
				}
				else if (localName == StringTable.GetString(-300972086))
				{
					fgColorName = reader.GetValue();
				}
			}
			reader.ResetToRoot();
			if (style.Pattern != BackgroundType.Solid)
			{
				// Colours that are empty or equal to a fixed keyword, in any letter case, are
				// ignored, as in LoadFont.
				if (!string.IsNullOrEmpty(fgColorName) && !StringHelper.EqualsIgnoreCase(fgColorName, StringTable.GetString(-300972070)))
				{
					style.ForegroundColor = this.EnsurePaletteColor(Aspose.Cells.Drawing.ColorHelper.FromHtml(fgColorName));
				}
				if (!string.IsNullOrEmpty(bgColorName) && !StringHelper.EqualsIgnoreCase(bgColorName, StringTable.GetString(-300972070)))
				{
					style.BackgroundColor = this.EnsurePaletteColor(Aspose.Cells.Drawing.ColorHelper.FromHtml(bgColorName));
				}
			}
			else if (!string.IsNullOrEmpty(bgColorName) && !StringHelper.EqualsIgnoreCase(bgColorName, StringTable.GetString(-300972070)))
			{
				style.ForegroundColor = this.EnsurePaletteColor(Aspose.Cells.Drawing.ColorHelper.FromHtml(bgColorName));
			}
		}
		reader.SkipElementContent();
	}

	/// <summary>
	/// Maps a number format attribute to a built-in number or a custom format string. A missing
	/// attribute resets Number to 0, while an empty string leaves the style's format unchanged.
	/// </summary>
	private void LoadNumberFormat(XmlTokenReader reader, Style style)
	{
		string format = null;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				if (reader.GetQualifiedName() == StringTable.GetString(-301256048))
				{
					format = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (format == null)
		{
			reader.SkipElementContent();
			style.Number = 0;
			return;
		}
		if (format.Length == 0)
		{
		}
		else if (format == StringTable.GetString(-301360344))
		{
			style.Number = 0;
		}
		else if (format == StringTable.GetString(-300972225))
		{
			style.Number = 1;
		}
		else if (format == StringTable.GetString(-300972254))
		{
			style.Number = 22;
		}
		else if (format == StringTable.GetString(-300972265))
		{
			// One named format takes the current culture's long date pattern, so its result
			// depends on the culture of the machine doing the load.
			style.SetCustomFormat(DateTimeFormatInfo.CurrentInfo.LongDatePattern);
		}
		else if (format == StringTable.GetString(-300972169))
		{
			style.Number = 15;
		}
		else if (format == StringTable.GetString(-300972213))
		{
			style.Number = 14;
		}
		else if (format == StringTable.GetString(-300972281))
		{
			style.Number = 19;
		}
		else if (format == StringTable.GetString(-300972187))
		{
			style.Number = 18;
		}
		else if (format == StringTable.GetString(-300972870))
		{
			style.Number = 20;
		}
		else if (format == StringTable.GetString(-301088841))
		{
			style.SetCustomFormat(StringTable.GetString(-300972843));
		}
		else if (format == StringTable.GetString(-300972913))
		{
			style.SetCustomFormat(StringTable.GetString(-300973014));
		}
		else if (format == StringTable.GetString(-300972813))
		{
			style.Number = 2;
		}
		else if (format == StringTable.GetString(-301415533))
		{
			style.Number = 4;
		}
		else if (format == StringTable.GetString(-301338975))
		{
			style.Number = 10;
		}
		else if (format == StringTable.GetString(-300972887))
		{
			style.Number = 11;
		}
		else if (format == StringTable.GetString(-300972817))
		{
			style.SetCustomFormat(StringTable.GetString(-300972973));
		}
		else if (format == StringTable.GetString(-300972904))
		{
			style.SetCustomFormat(StringTable.GetString(-300972988));
		}
		else if (format == StringTable.GetString(-300972838))
		{
			style.SetCustomFormat(StringTable.GetString(-300972640));
		}
		else
		{
			// Any other text is used as a custom format; when it begins with one fixed prefix, its
			// first five characters are removed first.
			if (format.StartsWith(StringTable.GetString(-300972662)))
			{
				format = format.Substring(5);
			}
			style.SetCustomFormat(format);
		}
		reader.SkipElementContent();
	}

	/// <summary>
	/// Loads one worksheet element into the sheet created for it in the first pass. It sets
	/// protection, binds the parser to the sheet, and sends each child to its loader. The counter
	/// is advanced even when the element is empty, so positions stay aligned with the sheets
	/// LoadSheetList added.
	/// </summary>
	private void LoadWorksheet(XmlTokenReader reader)
	{
		this.sheetIndex++;
		string name = null;
		bool flag = false;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				if (reader.GetQualifiedName() == StringTable.GetString(-301357869))
				{
					name = reader.ReadValueString();
				}
				else if (reader.GetQualifiedName() == StringTable.GetString(-300972510))
				{
					flag = reader.ReadValueBool(false);
				}
			}
			reader.ResetToRoot();
		}
		Worksheet worksheet = null;
		// A sheet without a name, or one whose name was changed by validation, is found by
		// position; any other sheet is found by name.
		if (name == null || (this.renamedSheets != null && this.renamedSheets[name] != null))
		{
			worksheet = this.workbook.Worksheets[this.sheetIndex];
		}
		else
		{
			worksheet = this.workbook.Worksheets[name];
		}
		// An empty sheet element returns before protection is touched, so the sheet keeps its
		// current protection state.
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		// The protected attribute protects everything; its absence unprotects the sheet.
		if (flag)
		{
			worksheet.Protect(ProtectionType.All);
		}
		else
		{
			worksheet.Unprotect();
		}
		if (this.formulaParser != null)
		{
			this.formulaParser.SetWorksheet(worksheet);
		}
		// A SheetLoader2 is created only for the first non-empty element of its kind and reused
		// for later ones. It gets the current parser and hands back the one it ends with, so a
		// parser it creates is reused by names and validations.
		SheetLoader2 sheetLoader = null;
		reader.Read();
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() != NodeKind2.Element)
			{
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301277690))
			{
				this.LoadTable(worksheet, reader);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301264527))
			{
				this.LoadWorksheetOptions(worksheet, reader, flag);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300972666))
			{
				this.LoadPageBreaks(worksheet, reader);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300973593))
			{
				this.LoadSheetNamedRanges(worksheet, reader);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300970096))
			{
				this.LoadAutoFilter(worksheet, reader);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300960760))
			{
				this.LoadDataValidation(reader, worksheet);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301264550))
			{
				if (reader.IsEmptyElement())
				{
					reader.SkipElementContent();
				}
				else
				{
					if (sheetLoader == null)
					{
						sheetLoader = new SheetLoader2(worksheet);
						sheetLoader.Parser = this.formulaParser;
					}
					sheetLoader.Load(reader);
					this.formulaParser = sheetLoader.Parser;
				}
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		reader.SkipNode();
	}

	/// <summary>
	/// Reads one column element and returns the column position after it. The incoming column is
	/// the previous position; it is advanced by one, and an index attribute can override it. Width,
	/// hidden flag, style and custom-width flag are applied to span+1 columns, offset by
	/// FirstIndex. For example, index 3, span 2 and FirstIndex -1 set columns 2, 3 and 4 and return
	/// 5.
	/// </summary>
	private int LoadColumn(Worksheet worksheet, XmlTokenReader reader, int column, LayoutState layout, double scale, int defaultStyle)
	{
		column++;
		int span = 0;
		int styleIndex = 15;
		// When the table declared a default column width, that width is the starting value for
		// each column; it is divided by the DPI scale before conversion, like the width attribute
		// below.
		double width = layout.HasMaximum ? ColumnWidthConverter.DisplayToWidthUnits(layout.MinValue / scale, worksheet.ParentWorksheets) : 0.0;
		bool isHidden = false;
		bool hasWidth = layout.HasMaximum;
		bool isCustomWidth = true;
		string styleId = null;
		// A column element without attributes changes no column and only advances the position by
		// one.
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string localName = reader.GetQualifiedName();
				if (localName == StringTable.GetString(-300973783))
				{
					column = reader.ReadValueInt(column);
				}
				else if (localName == StringTable.GetString(-300972555))
				{
					span = reader.ReadValueInt(0);
				}
				else if (localName == StringTable.GetString(-300972574))
				{
					styleId = reader.ReadValueString();
				}
				else if (localName == StringTable.GetString(-301263493))
				{
					if (!reader.IsValueEmpty())
					{
						hasWidth = true;
						width = ColumnWidthConverter.DisplayToWidthUnits(reader.ReadValueDouble(0.0) / scale, worksheet.ParentWorksheets);
					}
				}
				else if (localName == StringTable.GetString(-301339125))
				{
					isHidden = reader.ReadValueBool(false);
				}
				else if (localName == StringTable.GetString(-300972580))
				{
					isCustomWidth = reader.ReadValueBool(true);
				}
			}
			reader.ResetToRoot();
			// The span is limited so that the last column stays at or below 16383.
			span = ClampSpan(span, column + layout.FirstIndex, 16383);
			// The column's own style id wins. Without one, the table's default style is used;
			// otherwise style index 15 is kept. An id missing from styleIndexes also leaves 15.
			if (styleId != null)
			{
				object obj = this.styleIndexes[styleId];
				if (obj != null)
				{
					styleIndex = (int)obj;
				}
			}
			else if (defaultStyle != -1)
			{
				styleIndex = defaultStyle;
			}
			for (int k = 0; k <= span; k++)
			{
				Column col = worksheet.Cells.Columns[k + column + layout.FirstIndex];
				if (hasWidth)
				{
					col.RawWidth = width;
				}
				col.IsHidden = isHidden;
				col.SetStyleIndex(styleIndex);
				col.SetCustomWidth(isCustomWidth);
			}
			// Visible custom-width columns are noted in layout.Notes, which LoadTable later
			// auto-fits when AutoFitterOptions are given. When the last noted range ends exactly
			// where this column starts, that range grows by span+1 instead of a new range being
			// added.
			if (isCustomWidth && !isHidden)
			{
				bool merged = false;
				if (layout.Notes.Count > 0)
				{
					ColumnRange last = (ColumnRange)layout.Notes[layout.Notes.Count - 1];
					if (last.Start + last.Count == layout.FirstIndex + column - 1)
					{
						last.Count += span + 1;
						merged = true;
					}
				}
				if (!merged)
				{
					ColumnRange range = new ColumnRange();
					range.Start = layout.FirstIndex + column;
					range.Count = span;
					range.IsCustom = isCustomWidth;
					layout.Notes.Add(range);
				}
			}
		}
		column += span;
		reader.SkipElementContent();
		return column;
	}

	/// <summary>
	/// Adds a comment at the cell's row and column, shifted by the table's LastIndex and FirstIndex
	/// offsets, reads its visibility attribute, and fills its text from a rich-text data child. Any
	/// other children are skipped.
	/// </summary>
	private void LoadComment(Worksheet worksheet, XmlTokenReader reader, LayoutState layout, int row, int column)
	{
		int index = worksheet.CommentList.Add(row + layout.LastIndex, column + layout.FirstIndex);
		Comment comment = worksheet.CommentList[index];
		while (reader.MoveToNextAttribute())
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-300972607))
			{
				comment.IsVisible = reader.ReadValueBool(false);
			}
		}
		reader.ResetToRoot();
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() != NodeKind2.Element)
			{
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301371324))
			{
				// Closing-tag parsing and text mode are on only while the rich text is read, then
				// switched off again before the loop continues.
				reader.parseClosingTags = true;
				reader.SetInTextMode(true);
				ArrayList runs = new ArrayList();
				Font font = comment.Font;
				// The current font starts as a copy of the comment's font, which ReadRichText then
				// changes as formatting tags open and close; the comment font itself is the base
				// the Font end tag restores.
				Font current = new Font(worksheet.ParentWorksheets, null, false);
				current.CopyFrom(font, null);
				this.ReadRichText(reader, runs, font, current, worksheet.ParentWorksheets, false);
				this.ApplyCommentText(comment, runs, worksheet.ParentWorksheets);
				reader.parseClosingTags = false;
				reader.SetInTextMode(false);
				if (reader.GetNodeType() == NodeKind2.Text)
				{
					reader.SkipElementContent();
				}
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		reader.SkipNode();
	}

	/// <summary>
	/// Reads the table's defaults into the layout state: default column width, default row height,
	/// default style id and the two index offsets. SelectedIndex stays -1 unless the default style
	/// id resolves.
	/// </summary>
	private void LoadTableAttributes(Worksheet worksheet, XmlTokenReader reader, LayoutState layout, double scale)
	{
		layout.SelectedIndex = -1;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string localName = reader.GetQualifiedName();
				if (localName == StringTable.GetString(-300972752))
				{
					if (!reader.IsValueEmpty())
					{
						// The default width is divided by the DPI scale and converted; a result of
						// 0 hides the standard column instead of setting a zero width.
						layout.MinValue = reader.ReadValueDouble(8.43);
						layout.HasMaximum = true;
						double width = ColumnWidthConverter.DisplayToWidthUnits(layout.MinValue / scale, worksheet.ParentWorksheets);
						if (width == 0.0)
						{
							worksheet.Cells.Columns.GetStandardColumn().IsHidden = true;
						}
						else
						{
							worksheet.Cells.Columns.SetStandardWidth(width);
						}
					}
				}
				else if (localName == StringTable.GetString(-301263076))
				{
					if (!reader.IsValueEmpty())
					{
						worksheet.Cells.StandardHeight = layout.MaxValue = reader.ReadValueDouble(12.75);
						layout.HasMinimum = true;
					}
				}
				else if (localName == StringTable.GetString(-300972574))
				{
					if (!reader.IsValueEmpty())
					{
						layout.Label = reader.ReadValueString();
						object value = this.styleIndexes[layout.Label];
						if (value != null)
						{
							worksheet.Cells.Columns.GetStandardColumn().SetStyleIndex((int)value);
							layout.SelectedIndex = worksheet.Cells.Columns.GetStandardColumn().GetStyleIndex();
						}
					}
				}
				else if (localName == StringTable.GetString(-300972769))
				{
					// The offsets are the attribute value minus 2. The default value 1 gives -1,
					// so an element with index 1 lands at position 0; a value of 5 gives 3, so
					// index 1 lands at 4. LastIndex is the row offset and FirstIndex the column
					// offset.
					layout.FirstIndex = reader.ReadValueInt(1) - 2;
				}
				else if (localName == StringTable.GetString(-300972792))
				{
					layout.LastIndex = reader.ReadValueInt(1) - 2;
				}
			}
			reader.ResetToRoot();
		}
	}

	/// <summary>
	/// Loads a table element: column definitions, then rows with their cells, values, formulas,
	/// hyperlinks, merges and comments, written straight into the sheet's cell store. After the
	/// rows it flushes and ends the load, then auto-fits the noted custom-width columns (only when
	/// AutoFitterOptions are given) and every row marked for auto-fit.
	/// </summary>
	private void LoadTable(Worksheet worksheet, XmlTokenReader reader)
	{
		double dpi = 0.0;
		// The screen DPI comes from a throwaway 10×10 bitmap. The scale is 72 divided by that DPI;
		// at 96 DPI it is 0.75, so a width of 48 is treated as 64 before conversion.
		using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(10, 10))
		{
			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
			{
				dpi = graphics.DpiX;
			}
		}
		int defaultStyle = -1;
		double scale = 72.0 / dpi;
		LayoutState layout = new LayoutState();
		string text = null;
		if (this.formulaParser != null)
		{
			this.formulaParser.SetRowParseMode();
		}
		if (reader.HasAttributes())
		{
			this.LoadTableAttributes(worksheet, reader, layout, scale);
			defaultStyle = layout.SelectedIndex;
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		int column = 0;
		int row = 0;
		Cells cells = worksheet.Cells;
		// Capacity is reserved before the rows are inserted; the figures are hints and do not
		// limit the row count.
		cells.EnsureCapacity(4096, 4096, 64);
		RowCollection rows = cells.Rows;
		CellCollection cellCollection = cells.GetCellCollection();
		Row currentRow = null;
		TreeNode node = null;
		int position = -1;
		// defaultRow is a template for row 0; rowInfo is reused for every row and reset from the
		// template first, so settings from the previous row never leak into the next.
		BorderStyles defaultRow = new BorderStyles();
		defaultRow.Initialize(0, worksheet.Cells);
		BorderStyles rowInfo = new BorderStyles();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301353024))
			{
				column = this.LoadColumn(worksheet, reader, column, layout, scale, defaultStyle);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301248549))
			{
				// Rows without an index attribute follow the previous row; an index attribute
				// replaces the counter, and the stored row index adds the LastIndex offset.
				row++;
				rowInfo.CopyFrom(defaultRow);
				rowInfo.Index = layout.LastIndex + row;
				bool isDefault = true;
				int span = 0;
				string styleId = null;
				if (reader.HasAttributes())
				{
					while (reader.MoveToNextAttribute())
					{
						string rowAttribute = reader.GetQualifiedName();
						if (rowAttribute == StringTable.GetString(-300973783))
						{
							row = reader.ReadValueInt(row);
							rowInfo.Index = layout.LastIndex + row;
						}
						else if (rowAttribute == StringTable.GetString(-300972555))
						{
							span = reader.ReadValueInt(0);
						}
						else if (rowAttribute == StringTable.GetString(-300972574))
						{
							if (!reader.IsValueEmpty())
							{
								styleId = reader.ReadValueString();
							}
						}
						else if (rowAttribute == StringTable.GetString(-301263608))
						{
							if (!reader.IsValueEmpty())
							{
								// The height is stored in twentieths, rounded: 12.75 gives 12.75 ×
								// 20 + 0.5 = 255.5, truncated to 255. A height of 0 hides the row.
								rowInfo.Height = (short)(reader.ReadValueDouble(12.75) * 20.0 + 0.5);
								rowInfo.SetAutoHeight(false);
								if (rowInfo.Height == 0)
								{
									rowInfo.SetHidden(true);
								}
								isDefault = false;
							}
						}
						else if (rowAttribute == StringTable.GetString(-301339125))
						{
							rowInfo.SetHidden(reader.ReadValueBool(false));
							isDefault = false;
						}
						else if (rowAttribute == StringTable.GetString(-300972678))
						{
							if (!reader.IsValueEmpty())
							{
								// A true auto-fit value queues the row for fitting after the
								// table, using the span read so far; a span attribute that comes
								// later in the element is not included. A false value turns auto
								// height off.
								if (reader.ReadValueBool(true))
								{
									ColumnRange autoFitRange = new ColumnRange();
									autoFitRange.Start = layout.LastIndex + row;
									autoFitRange.Count = span;
									autoFitRange.IsCustom = true;
									layout.Entries.Add(autoFitRange);
								}
								else
								{
									rowInfo.SetAutoHeight(false);
									isDefault = false;
								}
							}
						}
					}
					reader.ResetToRoot();
				}
				// The span is limited so that the last row stays at or below 1048575.
				span = ClampSpan(span, rowInfo.Index, 1048575);
				object rowStyle = styleId == null ? null : this.styleIndexes[styleId];
				if (rowStyle != null)
				{
					rowInfo.StyleIndex = (int)rowStyle;
					rowInfo.SetFormatted(true);
					isDefault = false;
				}
				// A row record is written only when the row has a height, hidden flag, style or
				// disabled auto height; otherwise only the counter advances, and the record is
				// created later if a cell needs it.
				if (!isDefault)
				{
					if (node != null)
					{
						node.Matches(0, 0, rowInfo.Index);
					}
					// A negative result means the row is not stored yet and encodes where to
					// insert it: -4 means insert at position 3. A non-negative result is an
					// existing record, whose key is replaced with rowInfo.
					position = cellCollection.FindPositionInRange(rowInfo.Index, position);
					if (position < 0)
					{
						position = cellCollection.InsertAt(-position - 1, rowInfo, 64);
						node = cellCollection.GetNodeAt(position, true);
					}
					else
					{
						node = cellCollection.GetNodeAt(position, true);
						node.SetKey(rowInfo, 30);
					}
					// The same settings are copied to each spanned row. For example, row index 5
					// with span 2 writes records 5, 6 and 7 and leaves the counter on the last of
					// them.
					if (span > 0)
					{
						for (int extra = 0; extra < span; extra++)
						{
							row++;
							rowInfo.Index++;
							position = cellCollection.FindPositionInRange(rowInfo.Index, position);
							if (position < 0)
							{
								position = cellCollection.InsertAt(-position - 1, rowInfo, 64);
								node = cellCollection.GetNodeAt(position, true);
							}
							else
							{
								node = cellCollection.GetNodeAt(position, true);
								node.SetKey(rowInfo, 30);
							}
						}
					}
					currentRow = new Row(cells, rows, node, false);
				}
				else
				{
					row += span;
				}
				if (reader.IsEmptyElement())
				{
					reader.SkipElementContent();
				}
				else
				{
					reader.Read();
					int cellIndex = 0;
					while (DocumentHelpers.AdvanceToStart(reader))
					{
						// Cells without an index attribute follow the previous cell; the index
						// attribute replaces the counter, and the column written is the index plus
						// FirstIndex.
						cellIndex++;
						if (reader.GetQualifiedName() == StringTable.GetString(-301224194))
						{
							int mergeAcross = 0;
							int mergeDown = 0;
							bool merged = false;
							int cellStyle = -1;
							string formula = null;
							string href = null;
							string screenTip = null;
							string arrayRange = null;
							while (reader.MoveToNextAttribute())
							{
								if (reader.GetQualifiedName() == StringTable.GetString(-300972574))
								{
									text = reader.ReadValueString();
									object styleValue = this.styleIndexes[text];
									if (styleValue != null)
									{
										cellStyle = (int)styleValue;
									}
								}
								else if (reader.GetQualifiedName() == StringTable.GetString(-300973783))
								{
									cellIndex = reader.ReadValueInt(0);
								}
								else if (reader.GetQualifiedName() == StringTable.GetString(-300972690))
								{
									mergeAcross = reader.ReadValueInt(0);
									merged = true;
								}
								else if (reader.GetQualifiedName() == StringTable.GetString(-300972708))
								{
									mergeDown = reader.ReadValueInt(0);
									merged = true;
								}
								else if (reader.GetQualifiedName() == StringTable.GetString(-301339006))
								{
									formula = reader.GetValue();
								}
								else if (reader.GetQualifiedName() == StringTable.GetString(-300972724))
								{
									arrayRange = reader.GetValue();
								}
								else if (reader.GetQualifiedName() == StringTable.GetString(-301263154))
								{
									href = reader.ReadValueString();
								}
								else if (reader.GetQualifiedName() == StringTable.GetString(-300967245))
								{
									screenTip = reader.ReadValueString();
								}
							}
							// Merge sizes are limited so that the merged block stays inside the
							// column and row limits passed here.
							mergeAcross = ClampSpan(mergeAcross, cellIndex + layout.FirstIndex, 16383);
							mergeDown = ClampSpan(mergeDown, row + layout.LastIndex, 1048575);
							// The first cell of a row that had no record of its own creates that
							// record now, so the cell has a row to live in.
							if (isDefault)
							{
								isDefault = false;
								if (node != null)
								{
									node.Matches(0, 0, rowInfo.Index);
								}
								position = cellCollection.FindPositionInRange(rowInfo.Index, position);
								if (position < 0)
								{
									position = cellCollection.InsertAt(-position - 1, rowInfo, 64);
									node = cellCollection.GetNodeAt(position, true);
								}
								else
								{
									node = cellCollection.GetNodeAt(position, true);
									node.SetKey(rowInfo, 30);
								}
								currentRow = new Row(cells, rows, node, false);
							}
							Cell cell = currentRow.GetOrCreateCell(cellIndex + layout.FirstIndex);
							if (formula != null)
							{
								if (this.formulaParser == null)
								{
									this.CreateFormulaParser();
									this.formulaParser.SetWorksheet(worksheet);
									this.formulaParser.SetRowParseMode();
								}
								// The parser is given the cell's own row and column so that
								// relative R1C1 references resolve against this cell.
								this.formulaParser.CurrentRow = cell.Row;
								this.formulaParser.CurrentColumn = cell.Data.ColumnIndex;
								byte[] data = this.formulaParser.ParseFormulaToBytes(formula);
								if (data != null)
								{
									// For an array formula the range text is parsed relative to
									// the cell. The parser's array flag is set only around the
									// call and cleared again.
									if (arrayRange != null)
									{
										this.formulaParser.IsArrayResult = true;
										CellArea area = EnumNames.ParseArrayRange(arrayRange, cell.Row, cell.Column);
										cell.SetArrayFormulaData(data, area, this.formulaParser, null, -1, -1);
										this.formulaParser.IsArrayResult = false;
									}
									else
									{
										cell.SetFormulaData(data, null, this.formulaParser.IsStructuredRef);
									}
								}
							}
							Hyperlink hyperlink = null;
							// A leading '#' is removed from the link target. The display text is
							// set empty here and replaced with the cell value if a data child
							// follows.
							if (!string.IsNullOrEmpty(href))
							{
								if (href[0] == '#')
								{
									href = href.Substring(1);
								}
								int linkIndex = worksheet.HyperlinkList.AddInternal(cell.Row, cell.Column, 1, 1, href, false, CellFormatInfo.None);
								hyperlink = worksheet.HyperlinkList[linkIndex];
								hyperlink.SetTextToDisplay(string.Empty);
								hyperlink.ScreenTip = screenTip;
							}
							if (cellStyle != -1)
							{
								cell.SetStyleIndex(cellStyle);
							}
							// Merge attributes of 0 add no merge. Otherwise the block is
							// mergeDown+1 rows by mergeAcross+1 columns: mergeAcross 2 and
							// mergeDown 1 on row 10, column 4 merge rows 10 to 11 and columns 4 to
							// 6.
							if (merged && mergeDown + mergeAcross != 0)
							{
								worksheet.Cells.MergeTable.AddMerge(worksheet.Cells, row + layout.LastIndex, cellIndex + layout.FirstIndex, mergeDown + 1, mergeAcross + 1, true);
								cell.UpdateMergeStyle();
								// With an explicit style, every cell in the merged block gets that
								// style, so formats such as fills and borders cover the whole
								// block and not just the top-left cell.
								if (cellStyle != -1)
								{
									if (mergeAcross > 0)
									{
										for (int mergeColumn = cellIndex + layout.FirstIndex + 1; mergeColumn <= cellIndex + layout.FirstIndex + mergeAcross; mergeColumn++)
										{
											currentRow.GetOrCreateCell(mergeColumn).SetStyleIndex(cellStyle);
										}
									}
									if (mergeDown > 0)
									{
										for (int mergeRowIndex = row + layout.LastIndex + 1; mergeRowIndex <= row + layout.LastIndex + mergeDown; mergeRowIndex++)
										{
											Row mergedRow = rows.GetRowAt(mergeRowIndex, false, true, false);
											for (int k = cellIndex + layout.FirstIndex; k <= cellIndex + layout.FirstIndex + mergeAcross; k++)
											{
												mergedRow.GetOrCreateCell(k).SetStyleIndex(cellStyle);
											}
										}
									}
									cell.UpdateMergeStyle();
								}
							}
							reader.ResetToRoot();
							if (reader.IsEmptyElement())
							{
								reader.SkipElementContent();
								// The counter skips the merged columns, so after cell 4 with
								// mergeAcross 2 it is 6 and the next cell without an index lands
								// on 7.
								cellIndex += mergeAcross;
							}
							else
							{
								reader.Read();
								while (reader.GetNodeType() != NodeKind2.EndElement)
								{
									reader.MoveToContent();
									if (reader.GetNodeType() != NodeKind2.Element)
									{
										reader.SkipElementContent();
									}
									else if (reader.GetQualifiedName() == StringTable.GetString(-301371324))
									{
										string dataType = null;
										bool quotePrefix = false;
										while (reader.MoveToNextAttribute())
										{
											if (reader.GetQualifiedName() == StringTable.GetString(-301381960))
											{
												dataType = reader.GetValue();
											}
											else if (reader.GetQualifiedName() == StringTable.GetString(-300967257))
											{
												quotePrefix = reader.ReadValueBool(false);
											}
										}
										reader.ResetToRoot();
										// A data element without a type gets one fixed type, and
										// only that type is read in text mode where nested
										// formatting markup can appear.
										if (dataType == null)
										{
											dataType = StringTable.GetString(-301362443);
										}
										bool isRichText = false;
										text = null;
										if (!reader.IsEmptyElement())
										{
											if (dataType != StringTable.GetString(-301362443))
											{
												text = reader.ReadElementText();
											}
											else
											{
												reader.SetInTextMode(true);
												reader.parseClosingTags = true;
												// Text with one particular attribute value is read
												// as formatted runs starting from the cell's style
												// font; any other text is collected as plain text,
												// with nested tags dropped.
												if (reader.GetAttributeValue(StringTable.GetString(-301380479), null) == StringTable.GetString(-300961340))
												{
													ArrayList runs = new ArrayList();
													Font baseFont = cell.GetStyleInternal().GetFontInternal();
													Font richFont = new Font(worksheet.ParentWorksheets, null, false);
													richFont.CopyFrom(baseFont, null);
													this.ReadRichText(reader, runs, baseFont, richFont, worksheet.ParentWorksheets, false);
													isRichText = true;
													this.ApplyRichText(cell, runs, worksheet.ParentWorksheets);
												}
												else
												{
													StringBuilder builder = new StringBuilder();
													this.ReadPlainText(reader, builder, false);
													text = builder.ToString();
												}
												reader.SetInTextMode(false);
												reader.parseClosingTags = false;
												// When the reader stopped on a text node after
												// leaving text mode, that node is skipped so the
												// loop resumes on an element or the end tag.
												if (reader.GetNodeType() == NodeKind2.Text)
												{
													reader.SkipElementContent();
												}
											}
										}
										else
										{
											reader.SkipElementContent();
										}
										// Rich text has already been written by ApplyRichText; the
										// conversions below apply only to plain values.
										if (!isRichText)
										{
											object value = null;
											if (dataType == StringTable.GetString(-301362443))
											{
												if (text == null)
												{
													value = string.Empty;
												}
												else
												{
													value = text;
												}
											}
											else if (dataType == StringTable.GetString(-301338954))
											{
												// Numeric text: empty gives 0. A single digit gives
												// its value ('7' gives 7.0), and a single non-digit
												// gives WorkbookConstants.BoxedOne. Longer text
												// starting with '%' or '.', '-' followed by a
												// non-digit, or ending in a non-digit is kept as
												// text, so "3%" and ".5" stay strings while "12.5"
												// becomes 12.5. Text whose first character code is
												// above 256 leaves the value null.
												if (string.IsNullOrEmpty(text))
												{
													value = WorkbookConstants.BoxedZeroDouble;
												}
												else if (text.Length == 1)
												{
													if (char.IsDigit(text[0]))
													{
														value = (double)(text[0] - 48);
													}
													else
													{
														value = WorkbookConstants.BoxedOne;
													}
												}
												else
												{
													bool isNumber = true;
													char first = text[0];
													if (first == '%' || first == '.')
													{
														value = text;
														isNumber = false;
													}
													else if (first == '-')
													{
														if (text.Length > 1 && !char.IsDigit(text[1]))
														{
															value = text;
															isNumber = false;
														}
													}
													else if (text[0] > 256)
													{
														isNumber = false;
													}
													else if (!char.IsDigit(text[text.Length - 1]))
													{
														value = text;
														isNumber = false;
													}
													if (isNumber)
													{
														value = EnumStringConverter.ParseDouble(text);
													}
												}
											}
											else if (dataType == StringTable.GetString(-300971688))
											{
												if (text == null || text == string.Empty)
												{
													value = 0.0;
												}
												else
												{
													// For date text, 'T' becomes a space and trailing
													// spaces are removed before the workbook's value
													// parser reads it; if the parser returns null, the
													// original text is stored.
													string dateText = text.Replace('T', ' ').TrimEnd();
													value = worksheet.GetWorkbook().Settings.GetFormatSettings().GetValueParser().ParseObject(dateText);
													if (value == null)
													{
														value = text;
													}
												}
											}
											else if (dataType == StringTable.GetString(-300971703))
											{
												if (text == null || text == string.Empty)
												{
													value = false;
												}
												else
												{
													// Boolean text is false only when it equals one
													// fixed value; any other non-empty text is true.
													// Types not listed leave the value null.
													value = text == StringTable.GetString(-301355666) ? WorkbookConstants.BoxedFalse : WorkbookConstants.BoxedTrue;
												}
											}
											else if (dataType == StringTable.GetString(-301354159))
											{
												value = text;
											}
											// A formula cell keeps its formula and only takes the
											// value as its cached result; any other cell stores
											// the value directly.
											if (cell.IsFormula())
											{
												((FormulaCell)cell.Data.Value).SetCachedValue(cells, value);
											}
											else
											{
												cell.PutValue(value);
											}
											if (hyperlink != null)
											{
												hyperlink.SetTextToDisplay(value.ToString());
											}
										}
										// The quote-prefix flag is applied through a copy of the
										// cell's style, which is then set back on the cell.
										if (quotePrefix)
										{
											Style cellStyleObject = cell.GetStyle();
											cellStyleObject.SetQuotePrefix(true);
											cell.SetStyle(cellStyleObject);
										}
									}
									else if (reader.GetQualifiedName() == StringTable.GetString(-301224213))
									{
										// The comment goes to the current row and cell counter,
										// shifted by the table offsets inside LoadComment.
										this.LoadComment(worksheet, reader, layout, row, cellIndex);
									}
									else
									{
										reader.SkipElementContent();
									}
								}
								cellIndex += mergeAcross;
								reader.SkipNode();
							}
						}
						else
						{
							reader.SkipElementContent();
						}
					}
				}
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		// The rows collected above are flushed to the store and the load is ended before any
		// auto-fit, so the fitters see the finished cells.
		cellCollection.Flush(-10, 0, 0, 0);
		cells.EndLoad();
		// The caller's AutoFitterOptions object is changed in place (ForLoading and IgnoreHidden
		// are set), and each noted column range is fitted over all rows.
		AutoFitterOptions options = this.loadOptions.AutoFitterOptions;
		if (options != null)
		{
			options.ForLoading = true;
			options.IgnoreHidden = true;
			foreach (ColumnRange notedRange in layout.Notes)
			{
				SheetAutoFitter fitter = new SheetAutoFitter();
				fitter.AutoFitRange(worksheet.Cells, 0, 1048575, notedRange.Start, notedRange.Start + notedRange.Count, options);
			}
		}
		// Rows queued for auto-fit are always fitted, with new options when the caller gave none;
		// each range's count is limited so that it ends at or before row 1048575.
		if (options == null)
		{
			options = new AutoFitterOptions();
			options.ForLoading = true;
			options.IgnoreHidden = true;
		}
		foreach (ColumnRange entryRange in layout.Entries)
		{
			worksheet.AutoFitRows(entryRange.Start, entryRange.Start + ClampSpan(entryRange.Count, entryRange.Start, 1048575), options);
		}
	}

	/// <summary>
	/// Reads worksheet view, print and protection options. Most flags are empty elements whose
	/// presence changes one setting. Fit-to-page, freezing and split panes are collected during the
	/// loop and applied after it.
	/// </summary>
	private void LoadWorksheetOptions(Worksheet worksheet, XmlTokenReader reader, bool locked)
	{
		bool isPercentScale = true;
		bool isFrozen = false;
		int topRow = 0;
		int leftColumn = 0;
		int splitRow = -1;
		int splitColumn = -1;
		int activePane = -1;
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string localName = reader.GetQualifiedName();
			if (localName == StringTable.GetString(-301263284))
			{
				worksheet.IsGridlinesVisible = false;
				reader.SkipElementContent();
			}
			else if (localName == StringTable.GetString(-300971344))
			{
				this.LoadPageSetup(worksheet, reader);
			}
			else if (localName == StringTable.GetString(-301263729))
			{
				this.LoadPrint(worksheet, reader);
			}
			else if (localName == StringTable.GetString(-301263651))
			{
				// Presence of this element means the page setup fits to pages instead of scaling
				// by percent; the choice is applied after the loop.
				isPercentScale = false;
				reader.SkipElementContent();
			}
			else if (localName == StringTable.GetString(-300971112))
			{
				worksheet.DisplayZeros = false;
				reader.SkipElementContent();
			}
			else if (localName == StringTable.GetString(-301339130))
			{
				string view = reader.ReadElementText();
				if (view == StringTable.GetString(-301263667))
				{
					worksheet.SetViewType(false, false);
				}
				else if (view == StringTable.GetString(-301263821))
				{
					worksheet.SetViewType(false, true);
				}
			}
			else if (localName == StringTable.GetString(-301263632))
			{
				worksheet.IsRowColumnHeadersVisible = false;
				reader.SkipElementContent();
			}
			else if (localName == StringTable.GetString(-301263621))
			{
				worksheet.Zoom = reader.ReadElementInt(0);
			}
			else if (localName == StringTable.GetString(-301262994))
			{
				isFrozen = true;
				reader.SkipElementContent();
			}
			else if (localName == StringTable.GetString(-301263012))
			{
				splitRow = reader.ReadElementInt(0);
			}
			else if (localName == StringTable.GetString(-301263099))
			{
				topRow = reader.ReadElementInt(0);
			}
			else if (localName == StringTable.GetString(-301262976))
			{
				splitColumn = reader.ReadElementInt(0);
			}
			else if (localName == StringTable.GetString(-301263034))
			{
				leftColumn = reader.ReadElementInt(0);
			}
			else if (localName == StringTable.GetString(-301262860))
			{
				// Tab colour indexes of 64 or more are ignored.
				int tabColor = reader.ReadElementInt(0);
				if (tabColor < 64)
				{
					worksheet.SetTabColorIndex(tabColor);
				}
			}
			else if (localName == StringTable.GetString(-301262936))
			{
				string text3 = reader.ReadElementText();
				if (text3 != null)
				{
					// The first visible row and column use int.Parse, so non-numeric text throws.
					// The column is capped at 16383.
					worksheet.FirstVisibleRow = int.Parse(text3);
				}
			}
			else if (localName == StringTable.GetString(-301262900))
			{
				string text4 = reader.ReadElementText();
				if (text4 != null)
				{
					int firstColumn = int.Parse(text4);
					if (firstColumn > 16383)
					{
						firstColumn = 16383;
					}
					worksheet.FirstVisibleColumn = firstColumn;
				}
			}
			else if (localName == StringTable.GetString(-301263700))
			{
				activePane = reader.ReadElementInt(3);
			}
			else if (localName == StringTable.GetString(-301263725))
			{
				this.LoadPanes(worksheet, reader);
			}
			else if (localName == StringTable.GetString(-300967202))
			{
				// Each of these permission elements sets AllowEditingContent to the opposite of
				// the sheet's protected flag and grants one permission. The last two read a
				// boolean text and invert it: true gives a disallowed permission.
				worksheet.GetProtection().AllowEditingContent = !locked;
				worksheet.ProtectionSettings.AllowFiltering = true;
				reader.SkipElementContent();
			}
			else if (localName == StringTable.GetString(-300967186))
			{
				worksheet.GetProtection().AllowEditingContent = !locked;
				worksheet.ProtectionSettings.AllowSorting = true;
				reader.SkipElementContent();
			}
			else if (localName == StringTable.GetString(-300967354))
			{
				worksheet.GetProtection().AllowEditingContent = !locked;
				worksheet.ProtectionSettings.AllowFormattingColumn = true;
				reader.SkipElementContent();
			}
			else if (localName == StringTable.GetString(-300966998))
			{
				worksheet.GetProtection().AllowEditingContent = !locked;
				worksheet.ProtectionSettings.AllowFormattingRow = true;
				reader.SkipElementContent();
			}
			else if (localName == StringTable.GetString(-300967220))
			{
				worksheet.GetProtection().AllowEditingContent = !locked;
				worksheet.ProtectionSettings.AllowDeletingRow = true;
				reader.SkipElementContent();
			}
			else if (localName == StringTable.GetString(-300967370))
			{
				worksheet.GetProtection().AllowEditingContent = !locked;
				worksheet.ProtectionSettings.AllowDeletingColumn = true;
				reader.SkipElementContent();
			}
			else if (localName == StringTable.GetString(-300967308))
			{
				worksheet.GetProtection().AllowEditingContent = !locked;
				worksheet.ProtectionSettings.AllowFormattingCell = true;
				reader.SkipElementContent();
			}
			else if (localName == StringTable.GetString(-300967400))
			{
				worksheet.GetProtection().AllowEditingContent = !locked;
				worksheet.ProtectionSettings.AllowInsertingColumn = true;
				reader.SkipElementContent();
			}
			else if (localName == StringTable.GetString(-300967422))
			{
				worksheet.GetProtection().AllowEditingContent = !locked;
				worksheet.ProtectionSettings.AllowInsertingRow = true;
				reader.SkipElementContent();
			}
			else if (localName == StringTable.GetString(-300967294))
			{
				worksheet.GetProtection().AllowEditingContent = !locked;
				worksheet.ProtectionSettings.AllowInsertingHyperlink = true;
				reader.SkipElementContent();
			}
			else if (localName == StringTable.GetString(-300967010))
			{
				worksheet.GetProtection().AllowEditingContent = !locked;
				worksheet.ProtectionSettings.AllowUsingPivotTable = true;
				reader.SkipElementContent();
			}
			else if (localName == StringTable.GetString(-300967036))
			{
				worksheet.GetProtection().AllowEditingContent = !locked;
				worksheet.ProtectionSettings.AllowEditingObject = !EnumStringConverter.ParseBoolFlag(reader.ReadElementText(), false);
			}
			else if (localName == StringTable.GetString(-300967331))
			{
				worksheet.GetProtection().AllowEditingContent = !locked;
				worksheet.ProtectionSettings.AllowEditingScenario = !EnumStringConverter.ParseBoolFlag(reader.ReadElementText(), false);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		// Fit-to-page is recorded whether or not the element appeared, so a sheet without it
		// scales by percent.
		worksheet.GetPageSetup().IsPercentScale = isPercentScale;
		if (isFrozen)
		{
			worksheet.SetFreezePanes(true);
		}
		// Pane positions are applied only when a split row or column was given; the top row and
		// left column then default to 0. Convert.ToByte throws for an active pane value outside
		// 0–255.
		if (splitRow != -1 || splitColumn != -1)
		{
			PaneCollection panes = worksheet.GetWindow().GetPanes();
			panes.SetTopRow(topRow);
			panes.SetLeftColumn(leftColumn);
			if (splitColumn != -1)
			{
				panes.SetSplitColumn(splitColumn);
			}
			if (splitRow != -1)
			{
				panes.SetSplitRow(splitRow);
			}
			if (activePane != -1)
			{
				panes.SetActivePane(Convert.ToByte(activePane));
			}
		}
	}

	/// <summary>
	/// Reads pane selections. The window's selections are replaced by a new, empty collection
	/// before any pane is read, so earlier selections are lost even when no pane qualifies. Each
	/// pane needs a number; its active cell and range are optional.
	/// </summary>
	private void LoadPanes(Worksheet worksheet, XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		CellReferenceCollection selections = new CellReferenceCollection(worksheet.GetWindow());
		worksheet.GetWindow().Selections = selections;
		reader.Read();
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() != NodeKind2.Element)
			{
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300971586))
			{
				if (reader.IsEmptyElement())
				{
					reader.SkipElementContent();
				}
				else
				{
					int number = -1;
					int activeRow = -1;
					int activeColumn = -1;
					string range = null;
					reader.Read();
					while (reader.GetNodeType() != NodeKind2.EndElement)
					{
						reader.MoveToContent();
						if (reader.GetNodeType() != NodeKind2.Element)
						{
							reader.SkipElementContent();
						}
						else if (reader.GetQualifiedName() == StringTable.GetString(-301338954))
						{
							number = reader.ReadElementInt(0);
						}
						else if (reader.GetQualifiedName() == StringTable.GetString(-300971605))
						{
							activeRow = reader.ReadElementInt(0);
						}
						else if (reader.GetQualifiedName() == StringTable.GetString(-300971621))
						{
							activeColumn = reader.ReadElementInt(0);
						}
						else if (reader.GetQualifiedName() == StringTable.GetString(-300971637))
						{
							range = reader.ReadElementText();
						}
						else
						{
							reader.SkipElementContent();
						}
					}
					reader.SkipNode();
					if (number != -1)
					{
						CellRangeSelection selection = new CellRangeSelection(number);
						selections.Add(selection);
						if (activeRow != -1)
						{
							selection.SetRow(activeRow);
						}
						if (activeColumn != -1)
						{
							selection.SetColumn(activeColumn);
						}
						// The area index points to the first area added below.
						selection.SetAreaIndex(0);
						// A range text is split on commas and each non-empty trimmed part becomes
						// one area, so a text "A, B" gives two areas.
						if (!string.IsNullOrEmpty(range))
						{
							foreach (string part in range.Split(new char[] { ',' }))
							{
								string trimmed = part.Trim();
								if (trimmed.Length > 0)
								{
									CellArea area = EnumNames.ParseCellArea(trimmed);
									selection.GetAreas().Add(area);
								}
							}
						}
						else
						{
							// Without a range, the area is the active cell alone; a coordinate
							// that was not given stays 0.
							CellArea area = default(CellArea);
							if (activeRow != -1)
							{
								area.EndRow = activeRow;
								area.StartRow = activeRow;
							}
							if (activeColumn != -1)
							{
								area.EndColumn = activeColumn;
								area.StartColumn = activeColumn;
							}
							selection.GetAreas().Add(area);
						}
					}
				}
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		reader.SkipNode();
	}

	/// <summary>
	/// Reads manual page breaks. Both break lists are cleared first, even when the element is
	/// empty. Column breaks need a column and row breaks need a row; child elements that are empty
	/// are skipped, so their values stay -1.
	/// </summary>
	private void LoadPageBreaks(Worksheet worksheet, XmlTokenReader reader)
	{
		worksheet.GetHorizontalPageBreaks().Clear();
		worksheet.GetVerticalPageBreaks().Clear();
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() != NodeKind2.Element)
			{
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300966929))
			{
				if (reader.IsEmptyElement())
				{
					reader.SkipElementContent();
				}
				else
				{
					reader.Read();
					while (reader.GetNodeType() != NodeKind2.EndElement)
					{
						reader.MoveToContent();
						if (reader.GetNodeType() != NodeKind2.Element)
						{
							reader.SkipElementContent();
						}
						else if (reader.GetQualifiedName() == StringTable.GetString(-300966945))
						{
							if (reader.IsEmptyElement())
							{
								reader.SkipElementContent();
							}
							else
							{
								reader.Read();
								int column = -1;
								int startRow = -1;
								int endRow = -1;
								while (reader.GetNodeType() != NodeKind2.EndElement)
								{
									reader.MoveToContent();
									if (reader.GetNodeType() != NodeKind2.Element || reader.IsEmptyElement())
									{
										reader.SkipElementContent();
									}
									else if (reader.GetQualifiedName() == StringTable.GetString(-301353024))
									{
										column = reader.ReadElementInt(0);
									}
									else if (reader.GetQualifiedName() == StringTable.GetString(-300966968))
									{
										startRow = reader.ReadElementInt(0);
									}
									else if (reader.GetQualifiedName() == StringTable.GetString(-300967111))
									{
										endRow = reader.ReadElementInt(0);
									}
									else
									{
										reader.SkipElementContent();
									}
								}
								if (column != -1)
								{
									// When a start or end row is given, a missing start becomes 0
									// and a missing end becomes 1048575; with neither, the shorter
									// Add(0, column) overload is used.
									if (startRow != -1 || endRow != -1)
									{
										if (startRow == -1)
										{
											startRow = 0;
										}
										if (endRow == -1)
										{
											endRow = 1048575;
										}
										worksheet.GetVerticalPageBreaks().Add(startRow, endRow, column);
									}
									else
									{
										worksheet.GetVerticalPageBreaks().Add(0, column);
									}
								}
								reader.SkipNode();
							}
						}
						else
						{
							reader.SkipElementContent();
						}
					}
					reader.SkipNode();
				}
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300967116))
			{
				if (reader.IsEmptyElement())
				{
					reader.SkipElementContent();
				}
				else
				{
					reader.Read();
					while (reader.GetNodeType() != NodeKind2.EndElement)
					{
						reader.MoveToContent();
						if (reader.GetNodeType() != NodeKind2.Element)
						{
							reader.SkipElementContent();
						}
						else if (reader.GetQualifiedName() == StringTable.GetString(-300967132))
						{
							if (reader.IsEmptyElement())
							{
								reader.SkipElementContent();
							}
							else
							{
								reader.Read();
								int row = -1;
								int startColumn = -1;
								int endColumn = -1;
								while (reader.GetNodeType() != NodeKind2.EndElement)
								{
									reader.MoveToContent();
									if (reader.GetNodeType() != NodeKind2.Element || reader.IsEmptyElement())
									{
										reader.SkipElementContent();
									}
									else if (reader.GetQualifiedName() == StringTable.GetString(-301248549))
									{
										row = reader.ReadElementInt(0);
									}
									else if (reader.GetQualifiedName() == StringTable.GetString(-300967147))
									{
										startColumn = reader.ReadElementInt(0);
									}
									else if (reader.GetQualifiedName() == StringTable.GetString(-300967162))
									{
										endColumn = reader.ReadElementInt(0);
									}
									else
									{
										reader.SkipElementContent();
									}
								}
								if (row != -1)
								{
									// Horizontal breaks follow the same pattern: a missing start
									// column becomes 0, a missing end column becomes 255, and with
									// neither the shorter overload is used.
									if (startColumn != -1 || endColumn != -1)
									{
										if (startColumn == -1)
										{
											startColumn = 0;
										}
										if (endColumn == -1)
										{
											endColumn = 255;
										}
										worksheet.GetHorizontalPageBreaks().Add(row, startColumn, endColumn);
									}
									else
									{
										worksheet.GetHorizontalPageBreaks().Add(row, 0);
									}
								}
								reader.SkipNode();
							}
						}
						else
						{
							reader.SkipElementContent();
						}
					}
					reader.SkipNode();
				}
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		reader.SkipNode();
	}

	/// <summary>
	/// Reads an autofilter. Its range attribute is parsed first and set as the filter range, then
	/// each filter-column child adds criteria. HasChanges is cleared afterwards, and the filter is
	/// applied only when the load options ask for it and filters exist.
	/// </summary>
	private void LoadAutoFilter(Worksheet worksheet, XmlTokenReader reader)
	{
		CellArea area = EnumNames.ParseCellArea(reader.GetAttributeValue(StringTable.GetString(-301407043), this.defaultAttributeValue));
		worksheet.AutoFilter.SetRangeInternal(area.StartRow, area.StartColumn, area.EndRow, area.EndColumn, false, true);
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		int num = -1;
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() != NodeKind2.Element)
			{
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300970105))
			{
				// Each column receives the index of the previous one, so a column without an index
				// attribute follows it.
				num = this.LoadAutoFilterColumn(reader, worksheet.AutoFilter, num);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		worksheet.AutoFilter.HasChanges = false;
		reader.SkipNode();
		if (this.loadOptions.AutoFilter && worksheet.HasAutofilter && worksheet.AutoFilter.HasFilters())
		{
			worksheet.AutoFilter.Refresh();
		}
	}

	/// <summary>
	/// Reads one filter column and returns its index. Without an index attribute the index is
	/// previous+1; the attribute is 1-based, so previous -1 and index "3" give 2. A column without
	/// a type adds no criteria but still advances the index.
	/// </summary>
	private int LoadAutoFilterColumn(XmlTokenReader reader, AutoFilter filter, int previous)
	{
		string type = null;
		int index = previous + 1;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string localName = reader.GetQualifiedName();
				if (localName == StringTable.GetString(-300973783))
				{
					index = reader.ReadValueInt(previous + 2) - 1;
				}
				else if (localName == StringTable.GetString(-301381960))
				{
					type = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (type == null)
		{
			reader.SkipElementContent();
			return index;
		}
		// Two custom types read either a single condition or an and/or group. When a group holds
		// more than two conditions, each later one replaces the second.
		if (type == StringTable.GetString(-301179925) || type == StringTable.GetString(-300970041))
		{
			if (reader.IsEmptyElement())
			{
				reader.SkipElementContent();
				return index;
			}
			reader.Read();
			while (reader.GetNodeType() != NodeKind2.EndElement)
			{
				reader.MoveToContent();
				if (reader.GetNodeType() != NodeKind2.Element)
				{
					reader.SkipElementContent();
					continue;
				}
				string element = reader.GetQualifiedName();
				if (element == StringTable.GetString(-300970190))
				{
					object[] condition = this.ReadFilterCondition(reader);
					// A condition without a value attribute adds no criterion.
					if (condition[1] != null)
					{
						filter.Custom(index, (FilterOperatorType)condition[0], condition[1]);
					}
				}
				else if (element == StringTable.GetString(-300970125) || element == StringTable.GetString(-300970225))
				{
					bool isAnd = element == StringTable.GetString(-300970225);
					if (reader.IsEmptyElement())
					{
						reader.SkipElementContent();
					}
					else
					{
						reader.Read();
						object[] first = null;
						object[] second = null;
						while (reader.GetNodeType() != NodeKind2.EndElement)
						{
							reader.MoveToContent();
							if (reader.GetNodeType() != NodeKind2.Element)
							{
								reader.SkipElementContent();
							}
							else if (reader.GetQualifiedName() == StringTable.GetString(-300970190))
							{
								if (first == null)
								{
									first = this.ReadFilterCondition(reader);
								}
								else
								{
									second = this.ReadFilterCondition(reader);
								}
							}
							else
							{
								reader.SkipElementContent();
							}
						}
						if (second != null)
						{
							filter.Custom(index, (FilterOperatorType)first[0], first[1], isAnd, (FilterOperatorType)second[0], second[1]);
						}
						else if (first != null && first[1] != null)
						{
							filter.Custom(index, (FilterOperatorType)first[0], first[1]);
						}
						reader.SkipNode();
					}
				}
				else
				{
					reader.SkipElementContent();
				}
			}
			reader.SkipNode();
			return index;
		}
		// The four top/bottom types differ only in the two flags passed to FilterTop10; the count
		// attribute defaults to 10.
		if (type == StringTable.GetString(-301258370))
		{
			int count = reader.GetAttributeInt(StringTable.GetString(-301366828), this.defaultAttributeValue, 10);
			filter.FilterTop10(index, true, false, count);
			reader.SkipElementContent();
			return index;
		}
		if (type == StringTable.GetString(-301360273))
		{
			int count = reader.GetAttributeInt(StringTable.GetString(-301366828), this.defaultAttributeValue, 10);
			filter.FilterTop10(index, false, false, count);
			reader.SkipElementContent();
			return index;
		}
		if (type == StringTable.GetString(-301340090))
		{
			int count = reader.GetAttributeInt(StringTable.GetString(-301366828), this.defaultAttributeValue, 10);
			filter.FilterTop10(index, true, true, count);
			reader.SkipElementContent();
			return index;
		}
		if (type == StringTable.GetString(-301340063))
		{
			int count = reader.GetAttributeInt(StringTable.GetString(-301366828), this.defaultAttributeValue, 10);
			filter.FilterTop10(index, false, true, count);
			reader.SkipElementContent();
			return index;
		}
		if (type == StringTable.GetString(-301339901))
		{
			filter.MatchBlanks(index);
			reader.SkipElementContent();
			return index;
		}
		if (type == StringTable.GetString(-301339778))
		{
			filter.MatchNonBlanks(index);
			reader.SkipElementContent();
			return index;
		}
		reader.SkipElementContent();
		return index;
	}

	/// <summary>
	/// Reads one condition element and returns a two-element array: the operator, then the value.
	/// Unknown or missing operator text gives Equal, and one fixed value gives None. A numeric
	/// value becomes a double and any other value stays a string; a missing value leaves the second
	/// slot null.
	/// </summary>
	private object[] ReadFilterCondition(XmlTokenReader reader)
	{
		string text = null;
		string value = null;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string localName = reader.GetQualifiedName();
				if (localName == StringTable.GetString(-300967055))
				{
					text = reader.GetValue();
				}
				else if (localName == StringTable.GetString(-301366828))
				{
					value = reader.GetValue();
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
		FilterOperatorType filterOperatorType = FilterOperatorType.Equal;
		object[] array = new object[2];
		if (text == StringTable.GetString(-300970144))
		{
			filterOperatorType = FilterOperatorType.GreaterThan;
		}
		else if (text == StringTable.GetString(-300970154))
		{
			filterOperatorType = FilterOperatorType.GreaterOrEqual;
		}
		else if (text == StringTable.GetString(-300970819))
		{
			filterOperatorType = FilterOperatorType.LessThan;
		}
		else if (text == StringTable.GetString(-300970834))
		{
			filterOperatorType = FilterOperatorType.LessOrEqual;
		}
		else if (text == StringTable.GetString(-300970864))
		{
			filterOperatorType = FilterOperatorType.NotEqual;
		}
		else if (text == StringTable.GetString(-300970875))
		{
			filterOperatorType = FilterOperatorType.Equal;
		}
		else if (text == StringTable.GetString(-301366022))
		{
			filterOperatorType = FilterOperatorType.None;
		}
		else
		{
			filterOperatorType = FilterOperatorType.Equal;
		}
		array[0] = filterOperatorType;
		if (value != null)
		{
			if (DoubleFormatter.IsNumeric(value))
			{
				double num = EnumStringConverter.ParseDouble(value);
				array[1] = num;
			}
			else
			{
				array[1] = value;
			}
		}
		return array;
	}

	/// <summary>
	/// Reads sheet-scoped defined names under either of two element names. Each name is added as
	/// local to this sheet with its text upper-cased, and the refers-to text is stored for parsing
	/// at the end of Load. Any exception while adding is swallowed and that name is dropped.
	/// </summary>
	private void LoadSheetNamedRanges(Worksheet worksheet, XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		if (this.formulaParser != null)
		{
			this.formulaParser.SetHeaderParseMode();
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-300973787) || reader.GetQualifiedName() == StringTable.GetString(-300967070))
			{
				if (reader.HasAttributes())
				{
					string text = null;
					string text2 = null;
					bool flag = false;
					while (reader.MoveToNextAttribute())
					{
						string localName = reader.GetQualifiedName();
						if (localName == StringTable.GetString(-301357869))
						{
							text = reader.ReadValueString();
						}
						else if (localName == StringTable.GetString(-300973804))
						{
							text2 = reader.GetValue();
						}
						else if (localName == StringTable.GetString(-301339125))
						{
							flag = reader.ReadValueBool(false);
						}
					}
					reader.ResetToRoot();
					if (text != null && text2 != null)
					{
						try
						{
							int num = this.workbook.Worksheets.InternalNames.AddLocal(worksheet.Index, text);
							Name name = this.workbook.Worksheets.InternalNames[num];
							name.SetText(text.ToUpper());
							name.RefersToText = text2;
							name.SetHidden(flag);
						}
						catch
						{
						}
					}
				}
				reader.SkipElementContent();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Reads page layout attributes: one orientation value means landscape and any other value
	/// portrait, then the centring flags and first page number.
	/// </summary>
	private void LoadLayout(Worksheet worksheet, XmlTokenReader reader)
	{
		if (!reader.HasAttributes())
		{
			reader.SkipElementContent();
			return;
		}
		while (reader.MoveToNextAttribute())
		{
			string localName = reader.GetQualifiedName();
			if (localName == StringTable.GetString(-300967087))
			{
				if (reader.ValueEquals(StringTable.GetString(-301218563)))
				{
					worksheet.GetPageSetup().Orientation = PageOrientationType.Landscape;
				}
				else
				{
					worksheet.GetPageSetup().Orientation = PageOrientationType.Portrait;
				}
			}
			else if (localName == StringTable.GetString(-300967097))
			{
				worksheet.GetPageSetup().CenterHorizontally = reader.ReadValueBool(true);
			}
			else if (localName == StringTable.GetString(-300967768))
			{
				worksheet.GetPageSetup().CenterVertically = reader.ReadValueBool(true);
			}
			else if (localName == StringTable.GetString(-300967789))
			{
				worksheet.GetPageSetup().FirstPageNumber = reader.ReadValueInt(1);
			}
		}
		reader.ResetToRoot();
		reader.SkipElementContent();
	}

	/// <summary>
	/// Reads the footer text and margin. The text is split into sections at &amp;L, &amp;C and
	/// &amp;R in either letter case, starting in section 1; other '&amp;' codes stay in the text.
	/// For example, "&amp;LPage&amp;RTotal" sets section 0 to "Page" and section 2 to "Total". The
	/// margin is multiplied by 2.54, so 0.5 becomes 1.27.
	/// </summary>
	private void LoadFooter(Worksheet worksheet, XmlTokenReader reader)
	{
		if (!reader.HasAttributes())
		{
			reader.SkipElementContent();
			return;
		}
		while (reader.MoveToNextAttribute())
		{
			string localName = reader.GetQualifiedName();
			if (localName == StringTable.GetString(-301371324))
			{
				string text = reader.ReadValueString();
				if (text == null)
				{
					continue;
				}
				int section = 1;
				int start = 0;
				for (int i = 0; i < text.Length; i++)
				{
					if (text[i] == '&' && i + 1 < text.Length)
					{
						int next;
						switch (text[i + 1])
						{
							case 'L':
							case 'l':
								next = 0;
								break;
							case 'C':
							case 'c':
								next = 1;
								break;
							case 'R':
							case 'r':
								next = 2;
								break;
							default:
								// This continue moves the outer for loop to the next character;
								// the '&' and its code remain part of the current section's text.
								continue;
						}
						if (i - start > 0)
						{
							worksheet.GetPageSetup().SetFooter(section, text.Substring(start, i - start));
						}
						section = next;
						start = i + 2;
					}
				}
				if (start < text.Length)
				{
					worksheet.GetPageSetup().SetFooter(section, text.Substring(start));
				}
			}
			else if (localName == StringTable.GetString(-300967803))
			{
				if (!reader.IsValueEmpty())
				{
					worksheet.GetPageSetup().FooterMargin = reader.ReadValueDouble(0.5) * 2.54;
				}
			}
		}
		reader.ResetToRoot();
		reader.SkipElementContent();
	}

	/// <summary>
	/// Same splitting and margin scaling as LoadFooter, applied to the header.
	/// </summary>
	private void LoadHeader(Worksheet worksheet, XmlTokenReader reader)
	{
		if (!reader.HasAttributes())
		{
			reader.SkipElementContent();
			return;
		}
		while (reader.MoveToNextAttribute())
		{
			string localName = reader.GetQualifiedName();
			if (localName == StringTable.GetString(-301371324))
			{
				string text = reader.ReadValueString();
				if (text == null)
				{
					continue;
				}
				int section = 1;
				int start = 0;
				for (int i = 0; i < text.Length; i++)
				{
					if (text[i] == '&' && i + 1 < text.Length)
					{
						int next;
						switch (text[i + 1])
						{
							case 'L':
							case 'l':
								next = 0;
								break;
							case 'C':
							case 'c':
								next = 1;
								break;
							case 'R':
							case 'r':
								next = 2;
								break;
							default:
								continue;
						}
						if (i - start > 0)
						{
							worksheet.GetPageSetup().SetHeader(section, text.Substring(start, i - start));
						}
						section = next;
						start = i + 2;
					}
				}
				if (start < text.Length)
				{
					worksheet.GetPageSetup().SetHeader(section, text.Substring(start));
				}
			}
			else if (localName == StringTable.GetString(-300967803))
			{
				if (!reader.IsValueEmpty())
				{
					worksheet.GetPageSetup().HeaderMargin = reader.ReadValueDouble(0.5) * 2.54;
				}
			}
		}
		reader.ResetToRoot();
		reader.SkipElementContent();
	}

	/// <summary>
	/// Reads four margin attributes and multiplies each by 2.54; empty values are ignored, so those
	/// margins keep their current values.
	/// </summary>
	private void LoadPageMargins(Worksheet worksheet, XmlTokenReader reader)
	{
		if (!reader.HasAttributes())
		{
			reader.SkipElementContent();
			return;
		}
		while (reader.MoveToNextAttribute())
		{
			string localName = reader.GetQualifiedName();
			if (localName == StringTable.GetString(-301360273))
			{
				if (!reader.IsValueEmpty())
				{
					worksheet.GetPageSetup().BottomMargin = reader.ReadValueDouble(0.25) * 2.54;
				}
			}
			else if (localName == StringTable.GetString(-301214877))
			{
				if (!reader.IsValueEmpty())
				{
					worksheet.GetPageSetup().LeftMargin = reader.ReadValueDouble(0.25) * 2.54;
				}
			}
			else if (localName == StringTable.GetString(-301214901))
			{
				if (!reader.IsValueEmpty())
				{
					worksheet.GetPageSetup().RightMargin = reader.ReadValueDouble(0.25) * 2.54;
				}
			}
			else if (localName == StringTable.GetString(-301258370))
			{
				if (!reader.IsValueEmpty())
				{
					worksheet.GetPageSetup().TopMargin = reader.ReadValueDouble(0.25) * 2.54;
				}
			}
		}
		reader.ResetToRoot();
		reader.SkipElementContent();
	}

	/// <summary>
	/// Hands the layout, margins, header and footer children to their loaders and skips the rest.
	/// </summary>
	private void LoadPageSetup(Worksheet worksheet, XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-300971360))
			{
				this.LoadLayout(worksheet, reader);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300971519))
			{
				this.LoadPageMargins(worksheet, reader);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300971457))
			{
				this.LoadHeader(worksheet, reader);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300971498))
			{
				this.LoadFooter(worksheet, reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Reads print options. Fit-to-pages counts use int.Parse, so non-numeric text throws. Comment
	/// and error printing modes fall back to no comments and displayed errors for unknown text, and
	/// a scale is applied only when it is above 0.
	/// </summary>
	private void LoadPrint(Worksheet worksheet, XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		bool validPrinterInfo = false;
		int paperSize = -1;
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() != NodeKind2.Element)
			{
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301263835))
			{
				string wide = reader.ReadElementText();
				worksheet.GetPageSetup().FitToPagesWide = int.Parse(wide);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301263850))
			{
				string tall = reader.ReadElementText();
				worksheet.GetPageSetup().FitToPagesTall = int.Parse(tall);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301338911))
			{
				worksheet.GetPageSetup().Order = PrintOrderType.OverThenDown;
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301263471))
			{
				worksheet.GetPageSetup().BlackAndWhite = true;
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301263395))
			{
				worksheet.GetPageSetup().PrintDraft = true;
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301263432))
			{
				string comments = reader.ReadElementText();
				if (comments == StringTable.GetString(-301241646))
				{
					worksheet.GetPageSetup().PrintComments = PrintCommentsType.PrintSheetEnd;
				}
				else if (comments == StringTable.GetString(-301241632))
				{
					worksheet.GetPageSetup().PrintComments = PrintCommentsType.PrintInPlace;
				}
				else
				{
					worksheet.GetPageSetup().PrintComments = PrintCommentsType.PrintNoComments;
				}
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301263453))
			{
				string errors = reader.ReadElementText();
				if (errors == StringTable.GetString(-301464441))
				{
					worksheet.GetPageSetup().PrintErrors = PrintErrorsType.PrintErrorsNA;
				}
				else if (errors == StringTable.GetString(-301360757))
				{
					worksheet.GetPageSetup().PrintErrors = PrintErrorsType.PrintErrorsDash;
				}
				else if (errors == StringTable.GetString(-301241612))
				{
					worksheet.GetPageSetup().PrintErrors = PrintErrorsType.PrintErrorsBlank;
				}
				else
				{
					worksheet.GetPageSetup().PrintErrors = PrintErrorsType.PrintErrorsDisplayed;
				}
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301263754))
			{
				int scale = NumberFormatter.ParseInt(reader.ReadElementText());
				if (scale > 0)
				{
					worksheet.GetPageSetup().SetScale(scale);
				}
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300971079))
			{
				validPrinterInfo = true;
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301263774))
			{
				paperSize = reader.ReadElementInt(0);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301376445))
			{
				worksheet.GetPageSetup().PrintQuality = reader.ReadElementInt(0);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301263866))
			{
				worksheet.GetPageSetup().PrintGridlines = true;
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301263787))
			{
				worksheet.GetPageSetup().PrintHeadings = true;
				reader.SkipElementContent();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		reader.SkipNode();
		// The paper size is applied only when the printer-info element was present; a missing size
		// or 119 gives Letter, and any other number is cast straight to PaperSizeType.
		if (validPrinterInfo)
		{
			if (paperSize == -1 || paperSize == 119)
			{
				worksheet.GetPageSetup().PaperSize = PaperSizeType.PaperLetter;
				return;
			}
			worksheet.GetPageSetup().PaperSize = (PaperSizeType)paperSize;
		}
	}

	/// <summary>
	/// Reads one data validation. The validation is added to the sheet before its children are
	/// read, so an element with unknown children still adds one. Type, operator, messages and flags
	/// are set as they appear, and the formulas are set last, once type and operator are known.
	/// </summary>
	private void LoadDataValidation(XmlTokenReader reader, Worksheet worksheet)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		Validation validation = worksheet.ValidationList[worksheet.ValidationList.Add()];
		string formula1 = null;
		string formula2 = null;
		bool hideDropDown = false;
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301407043))
			{
				string range = reader.ReadElementText();
				if (!string.IsNullOrEmpty(range))
				{
					EnumNames.ParseAreas(range, (CellAreaList)validation.AreaList);
				}
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301381960))
			{
				string type = reader.ReadElementText();
				if (type == StringTable.GetString(-300958536))
				{
					validation.Type = ValidationType.Date;
				}
				else if (type == StringTable.GetString(-301103402))
				{
					validation.Type = ValidationType.List;
				}
				else if (type == StringTable.GetString(-300958539))
				{
					validation.Type = ValidationType.Time;
				}
				else if (type == StringTable.GetString(-301179925) || type == StringTable.GetString(-300970041))
				{
					validation.Type = ValidationType.Custom;
				}
				else if (type == StringTable.GetString(-300960653))
				{
					validation.Type = ValidationType.Decimal;
				}
				else if (type == StringTable.GetString(-300960659))
				{
					validation.Type = ValidationType.TextLength;
				}
				else if (type == StringTable.GetString(-300960676))
				{
					validation.Type = ValidationType.WholeNumber;
				}
				else if (type == StringTable.GetString(-300960696))
				{
					validation.Type = ValidationType.AnyValue;
				}
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300960327))
			{
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301256006))
			{
				string op = reader.ReadElementText();
				if (op == StringTable.GetString(-301194827))
				{
					validation.Operator = OperatorType.Between;
				}
				else if (op == StringTable.GetString(-300960371))
				{
					validation.Operator = OperatorType.GreaterThan;
				}
				else if (op == StringTable.GetString(-300960339))
				{
					validation.Operator = OperatorType.NotBetween;
				}
				else if (op == StringTable.GetString(-301194841))
				{
					validation.Operator = OperatorType.Equal;
				}
				else if (op == StringTable.GetString(-300960356))
				{
					validation.Operator = OperatorType.NotEqual;
				}
				else if (op == StringTable.GetString(-300960257))
				{
					validation.Operator = OperatorType.LessThan;
				}
				else if (op == StringTable.GetString(-301194861))
				{
					validation.Operator = OperatorType.GreaterOrEqual;
				}
				else if (op == StringTable.GetString(-301194768))
				{
					validation.Operator = OperatorType.LessOrEqual;
				}
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300960268))
			{
				validation.IgnoreBlank = false;
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301406516))
			{
				// A minimum or maximum read before any operator sets the operator to Between; an
				// operator element that comes later replaces it.
				if (validation.Operator == OperatorType.None)
				{
					validation.Operator = OperatorType.Between;
				}
				formula1 = reader.ReadElementText();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301406506))
			{
				if (validation.Operator == OperatorType.None)
				{
					validation.Operator = OperatorType.Between;
				}
				formula2 = reader.ReadElementText();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301366828))
			{
				// A value element replaces the first formula with the text behind a fixed prefix.
				formula1 = StringTable.GetString(-301352423) + reader.ReadElementText();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300960283))
			{
				hideDropDown = true;
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300960299))
			{
				string mode = reader.ReadElementText();
				if (mode == StringTable.GetString(-301355666))
				{
					validation.SetImeMode(DataValidationFlag.NoControl);
				}
				else if (mode == StringTable.GetString(-301362082))
				{
					validation.SetImeMode(DataValidationFlag.On);
				}
				else if (mode == StringTable.GetString(-301377800))
				{
					validation.SetImeMode(DataValidationFlag.Off);
				}
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300960313))
			{
				validation.ShowInput = false;
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300960457))
			{
				validation.InputTitle = reader.ReadElementText();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300960474))
			{
				validation.InputMessage = reader.ReadElementText();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300960501))
			{
				validation.ShowError = false;
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300960389))
			{
				string alert = reader.ReadElementText();
				if (alert == StringTable.GetString(-300967696))
				{
					validation.AlertStyle = ValidationAlertType.Stop;
				}
				else if (alert == StringTable.GetString(-300960406))
				{
					validation.AlertStyle = ValidationAlertType.Information;
				}
				else if (alert == StringTable.GetString(-300960409))
				{
					validation.AlertStyle = ValidationAlertType.Warning;
				}
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300960420))
			{
				validation.ErrorMessage = reader.ReadElementText();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-300960447))
			{
				validation.ErrorTitle = reader.ReadElementText();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		if (hideDropDown)
		{
			validation.InCellDropDown = false;
		}
		// A parser is created only when none exists yet; an existing parser is reused with the
		// worksheet LoadWorksheet bound it to.
		if (this.formulaParser == null)
		{
			this.CreateFormulaParser();
			this.formulaParser.SetWorksheet(worksheet);
		}
		validation.SetFormulas(formula1, formula2, this.formulaParser);
	}

	/// <summary>
	/// Limits a span so that start + span does not pass last. For example, span 5 at start 16380
	/// with last 16383 gives 3; a start beyond last gives 0.
	/// </summary>
	private static int ClampSpan(int span, int start, int last)
	{
		int room = last - start;
		if (room < 0)
		{
			room = 0;
		}
		return span > room ? room : span;
	}

	/// <summary>
	/// Returns the colour unchanged. When the palette does not hold it, the colour is written over
	/// the slot at paletteIndex and that index moves down by one: the first new colour takes slot
	/// 55, the next 54, and after slot 0 the index goes back to 55.
	/// </summary>
	private System.Drawing.Color EnsurePaletteColor(System.Drawing.Color rgb)
	{
		if (this.workbook.IsColorInPalette(rgb))
		{
			return rgb;
		}
		if (this.paletteIndex < 0)
		{
			this.paletteIndex = 55;
		}
		this.workbook.ChangePalette(rgb, this.paletteIndex--);
		return rgb;
	}

	/// <summary>
	/// Joins the text of the non-empty runs and records one font setting per run at its offset:
	/// runs "ab" and "c" give settings at 0 (length 2) and at 2 (length 1). A formula cell gets
	/// only the joined text as a cached string, without the fonts.
	/// </summary>
	private void ApplyRichText(Cell cell, ArrayList runs, WorksheetCollection worksheets)
	{
		StringBuilder builder = new StringBuilder();
		ArrayList settings = new ArrayList();
		for (int i = 0; i < runs.Count; i++)
		{
			TextStyle3 run = (TextStyle3)runs[i];
			if (!string.IsNullOrEmpty(run.Text))
			{
				FontSetting setting = new FontSetting(builder.Length, run.Text.Length, worksheets);
				builder.Append(run.Text);
				setting.SetFont(run.TextFont);
				settings.Add(setting);
			}
		}
		if (cell.IsFormula())
		{
			FormulaCell formulaCell = (FormulaCell)cell.Data.Value;
			formulaCell.ValueKind = ValueKind5.String;
			formulaCell.CachedValue = builder.ToString();
			return;
		}
		cell.SetRichText(builder.ToString(), settings);
	}

	/// <summary>
	/// Same joining as ApplyRichText, but each run's font setting comes from the comment's text
	/// body for its range before the full text value is set.
	/// </summary>
	private void ApplyCommentText(Comment comment, ArrayList runs, WorksheetCollection worksheets)
	{
		StringBuilder builder = new StringBuilder();
		for (int i = 0; i < runs.Count; i++)
		{
			TextStyle3 run = (TextStyle3)runs[i];
			if (run.Text != null && !(run.Text == string.Empty))
			{
				FontSetting setting = comment.GetTextBody().GetCharacters(builder.Length, run.Text.Length);
				builder.Append(run.Text);
				setting.SetFont(run.TextFont);
			}
		}
		comment.GetTextBody().TextValue = builder.ToString();
	}

	/// <summary>
	/// Reads formatted text recursively. font holds the current formatting and changes as tags open
	/// and close; baseFont is the starting font that a Font end tag restores. Each text node
	/// becomes a run with its own copy of the current font. When started is false the reader is on
	/// the start tag and is moved inside it first.
	/// </summary>
	private void ReadRichText(XmlTokenReader reader, ArrayList runs, Font baseFont, Font font, WorksheetCollection worksheets, bool started)
	{
		if (!started)
		{
			if (reader.IsEmptyElement())
			{
				reader.SkipElementContent();
				return;
			}
			reader.Read();
		}
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() != NodeKind2.Element)
			{
				if (reader.GetNodeType() == NodeKind2.Text)
				{
					TextStyle3 run = new TextStyle3();
					run.Text = reader.ReadValueString();
					// One fixed text value is replaced by another before the run is stored.
					if (run.Text == StringTable.GetString(-301373166))
					{
						run.Text = StringTable.GetString(-301352415);
					}
					run.TextFont = new Font(worksheets, null, false);
					run.TextFont.CopyFrom(font, null);
					runs.Add(run);
				}
				reader.SkipElementContent();
			}
			else
			{
				string localName = reader.GetQualifiedName();
				if (localName != null && localName.Length == 1)
				{
					switch (localName[0])
					{
						case 'U':
							font.Underline = FontUnderlineType.Single;
							// For the underline tag, a style attribute longer than 14 characters
							// is compared from its 16th character on, and three values choose
							// double, accounting or double accounting; anything else keeps single.
							string underline = reader.GetAttributeValue(StringTable.GetString(-301351426), null);
							if (underline != null && underline.Length > 14)
							{
								underline = underline.Substring(15);
								if (underline == StringTable.GetString(-301365089))
								{
									font.Underline = FontUnderlineType.Double;
								}
								else if (underline == StringTable.GetString(-301252700))
								{
									font.Underline = FontUnderlineType.Accounting;
								}
								else if (underline == StringTable.GetString(-301252676))
								{
									font.Underline = FontUnderlineType.DoubleAccounting;
								}
							}
							break;
						case 'I':
							font.IsItalic = true;
							break;
						case 'B':
							font.IsBold = true;
							break;
						case 'S':
							font.IsStrikeout = true;
							break;
					}
				}
				else if (localName == StringTable.GetString(-301351456))
				{
					font.IsSubscript = true;
				}
				else if (localName == StringTable.GetString(-301351446))
				{
					font.IsSuperscript = true;
				}
				else if (localName == StringTable.GetString(-301351532))
				{
					if (reader.HasAttributes())
					{
						while (reader.MoveToNextAttribute())
						{
							string attribute = reader.GetQualifiedName();
							if (attribute == StringTable.GetString(-300967699))
							{
								font.SetFontName(reader.ReadValueString(), false, FontSchemeType.None);
							}
							else if (attribute == StringTable.GetString(-301255986))
							{
								font.Color = Aspose.Cells.Drawing.ColorHelper.FromHtml(reader.ReadValueString());
							}
							else if (attribute == StringTable.GetString(-301251629))
							{
								font.DoubleSize = reader.ReadValueDouble(0.0);
							}
						}
						reader.ResetToRoot();
					}
				}
				// Every child element, known or not, is read by a recursive call; that call undoes
				// its own formatting when it reaches its end tag.
				this.ReadRichText(reader, runs, baseFont, font, worksheets, false);
			}
		}
		// The end tag name decides what to undo. Single-letter tags turn their flag off, and the
		// Font end tag restores name, colour and size from baseFont, not from an enclosing Font
		// element.
		string endName = reader.GetQualifiedName();
		if (endName != null && endName.Length == 1)
		{
			switch (endName[0])
			{
				case 'U':
					font.Underline = FontUnderlineType.None;
					break;
				case 'I':
					font.IsItalic = false;
					break;
				case 'B':
					font.IsBold = false;
					break;
				case 'S':
					font.IsStrikeout = false;
					break;
			}
		}
		else if (endName == StringTable.GetString(-301351456))
		{
			font.IsSubscript = false;
		}
		else if (endName == StringTable.GetString(-301351446))
		{
			font.IsSuperscript = false;
		}
		else if (endName == StringTable.GetString(-301351532))
		{
			font.SetFontName(baseFont.Name, false, FontSchemeType.None);
			font.Color = baseFont.Color;
			font.Size = baseFont.Size;
		}
		reader.SkipNode();
	}

	/// <summary>
	/// Appends the text of every text node in document order, recursing into child elements and
	/// dropping their tags, then consumes the end tag. When started is false the reader is first
	/// moved inside the start tag.
	/// </summary>
	private void ReadPlainText(XmlTokenReader reader, StringBuilder builder, bool started)
	{
		if (!started)
		{
			if (reader.IsEmptyElement())
			{
				reader.SkipElementContent();
				return;
			}
			reader.Read();
		}
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() != NodeKind2.Element)
			{
				builder.Append(reader.ReadValueString());
				reader.SkipElementContent();
			}
			else
			{
				this.ReadPlainText(reader, builder, false);
			}
		}
		reader.SkipNode();
	}

	/// <summary>
	/// Always throws an InvalidData CellsException whose message includes the line number and the
	/// description; it never returns, so callers can rely on the code after the call not running.
	/// </summary>
	private string ThrowInvalidData(string description, int linenumber)
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301407617) + NumberFormatter.FormatInt(linenumber) + StringTable.GetString(-301394131) + description + StringTable.GetString(-300967718));
	}
}
