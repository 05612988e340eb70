/*
 * Holds the shared state for writing a workbook as an OpenDocument spreadsheet. The constructor
 * picks the MIME string from the save format and the version and namespace strings from the strict
 * ODF version, then reconciles the application-name property with the options. PrepareExport must
 * run next: it snapshots sheet names, builds one context per sheet, and fills the number-format
 * holders, deduplicated fonts, style descriptors with their display formats, and one descriptor
 * per Dxfs entry. ResolveCellFormula and ResolveRangeFormula turn token data into formula text
 * through one shared converter. ApplySheetNames writes the snapshotted names back.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Aspose.Cells;
using Aspose.Cells.Ods;

internal sealed class OdsExportContext : IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal Workbook workbook;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ArrayList fonts;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ArrayList automaticStyles;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal CellStyleCollection cellStyles;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ArrayList numberFormats;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ArrayList styleDescriptors;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ArrayList sheetContexts;

	/// <summary>
	/// One entry per style in the style table, in table order; set by BuildStyleDescriptors, with
	/// Unknown where a style's number-format index has no mapping.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal CellDisplayFormat[] styleDisplayFormats;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal Hashtable styleMap;

	/// <summary>
	/// Filled by PrepareExport and null until then, so ApplySheetNames must run after it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string[] sheetNames;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ArrayList pendingItems;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal FormulaConverter formulaConverter;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string formatNamespace;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string officeVersion;

	/// <summary>
	/// True whenever the options ask for any strict ODF version other than the enum's default
	/// value.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool isStrictVersion;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string mimeType;

	/// <summary>
	/// False only for Odf11; every other strict version sets it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool isOdf12OrLater;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal OdsSaveOptions saveOptions;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int counter;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal System.Collections.Generic.List<StyleDescriptor> dxfDescriptors;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int bookValue1;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int bookValue2;

	internal OdsExportContext(Workbook c, OdsSaveOptions e)
	{
		this.workbook = c;
		this.bookValue1 = c.citb();
		this.bookValue2 = c.citc();
		this.saveOptions = e;
		this.fonts = new ArrayList();
		this.styleDescriptors = new ArrayList();
		this.cellStyles = new CellStyleCollection();
		this.numberFormats = new ArrayList();
		this.styleDescriptors = new ArrayList();
		this.sheetContexts = new ArrayList();
		this.automaticStyles = new ArrayList();
		this.styleMap = new Hashtable();
		this.pendingItems = new ArrayList();
		this.formulaConverter = new FormulaConverter(this.workbook.Worksheets);
		SaveFormat saveFormat = this.saveOptions.SaveFormat;
		// Ots and Sxc each get their own MIME string; every other save format gets the third.
		if (saveFormat != SaveFormat.Ots)
		{
			if (saveFormat != SaveFormat.Sxc)
			{
				this.mimeType = StringTable.xjd(-301400846);
			}
			else
			{
				this.mimeType = StringTable.xjd(-301400785);
			}
		}
		else
		{
			this.mimeType = StringTable.xjd(-301400820);
		}
		OdsSaveOptions odsSaveOptions = this.saveOptions;
		if (odsSaveOptions != null)
		{
			this.isStrictVersion = (odsSaveOptions.OdfStrictVersion != default(OpenDocumentFormatVersionType));
			// Odf11 has its own version and namespace pair; Odf13, Odf14 and the default share one
			// namespace string and differ only in the version string.
			switch (odsSaveOptions.OdfStrictVersion)
			{
			case OpenDocumentFormatVersionType.Odf11:
				this.officeVersion = StringTable.xjd(-301320539);
				this.formatNamespace = StringTable.xjd(-301320557);
				this.isOdf12OrLater = false;
				break;
			case OpenDocumentFormatVersionType.Odf13:
				this.officeVersion = StringTable.xjd(-301320561);
				this.formatNamespace = StringTable.xjd(-301320571);
				this.isOdf12OrLater = true;
				break;
			case OpenDocumentFormatVersionType.Odf14:
				this.officeVersion = StringTable.xjd(-301405209);
				this.formatNamespace = StringTable.xjd(-301320571);
				this.isOdf12OrLater = true;
				break;
			default:
				this.officeVersion = StringTable.xjd(-301405207);
				this.formatNamespace = StringTable.xjd(-301320571);
				this.isOdf12OrLater = true;
				break;
			}
		}
		this.dxfDescriptors = new System.Collections.Generic.List<StyleDescriptor>();
		// Runs last because it reads the save options and may write the generator choice back into
		// them.
		this.SyncApplicationName();
	}

	public void Dispose()
	{
		this.saveOptions = null;
		this.styleDescriptors = null;
		this.automaticStyles = null;
		this.formulaConverter = null;
		this.sheetContexts = null;
		this.fonts = null;
		this.formatNamespace = null;
		this.styleMap = null;
		this.pendingItems = null;
		this.numberFormats = null;
		this.cellStyles = null;
		this.styleDisplayFormats = null;
		this.workbook = null;
		this.sheetNames = null;
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Reconciles the workbook's application-name property with the generator in the save options.
	/// With cgbz off, a non-empty name is parsed into cgca and the property is kept. With cgbz on,
	/// a name whose parsed generator differs from cgca is dropped. An empty or dropped name is
	/// replaced by one of two table strings, chosen by whether cgca still holds its default.
	/// </summary>
	private void SyncApplicationName()
	{
		string text = this.workbook.BuiltInDocumentProperties.NameOfApplication;
		bool flag = !string.IsNullOrEmpty(text);
		if (flag)
		{
			OdsGeneratorType odsGeneratorType = ConversionHelper.ParseOdsGenerator(text);
			bool cgbz = this.saveOptions.cgbz;
			if (cgbz)
			{
				bool flag2 = odsGeneratorType != this.saveOptions.cgca;
				if (flag2)
				{
					text = null;
				}
			}
			else
			{
				this.saveOptions.cgca = ConversionHelper.ParseOdsGenerator(text);
				return;
			}
		}
		bool flag3 = string.IsNullOrEmpty(text);
		if (flag3)
		{
			bool flag4 = this.saveOptions.cgca == default(OdsGeneratorType);
			if (flag4)
			{
				text = StringTable.xjd(-301320461);
			}
			else
			{
				text = StringTable.xjd(-301320683);
			}
		}
		this.workbook.BuiltInDocumentProperties.NameOfApplication = text;
	}

	/// <summary>
	/// Returns null when the source or its tokens are missing. Otherwise the converter's azmb(bool)
	/// switch is set to false for this one conversion, at position 0,0, and set back to true
	/// afterwards.
	/// </summary>
	public string ResolveRangeFormula(WorksheetCollection c, ChartSeriesSource e)
	{
		bool flag = e == null || e.FormulaTokens == null;
		string result;
		if (flag)
		{
			result = null;
		}
		else
		{
			this.formulaConverter.azmb(false);
			string text = this.formulaConverter.azmb(-1, e.FormulaTokens, 0, 0, true);
			this.formulaConverter.azmb(true);
			result = text;
		}
		return result;
	}

	/// <summary>
	/// Gets formula text for a cell from its token bytes, or null when it has none. When pab(1,
	/// array) is true, pab also yields a row and column, and the cell there is used (c itself when
	/// they match). Text comes back only if that cell is a formula whose srs() is true, read as an
	/// ArrayFormula and placed at c's own row and column. Any other pab result converts the bytes
	/// directly at c's position.
	/// </summary>
	public string ResolveCellFormula(Cell c)
	{
		byte[] array = c.cbkt();
		bool flag = array == null;
		string result;
		if (flag)
		{
			result = null;
		}
		else
		{
			bool flag2 = this.workbook.Worksheets.cjfb().pab(1, array);
			if (flag2)
			{
				this.workbook.Worksheets.cjfb().pab(array, out int num, out int num2);
				Cell cell;
				if (num == c.Row && num2 == c.Column)
				{
					cell = c;
				}
				else
				{
					cell = c.cbjv[num, num2];
				}
				bool isFormula = cell.IsFormula;
				if (isFormula)
				{
					FormulaCell formulaCell = (FormulaCell)cell.cbju.bwae;
					bool flag3 = formulaCell.srs();
					if (flag3)
					{
						result = this.formulaConverter.azmb(-1, -1, ((ArrayFormula)formulaCell).GetData(), c.Row, c.Column, !formulaCell.avdj());
					}
					else
					{
						result = null;
					}
				}
				else
				{
					result = null;
				}
			}
			else
			{
				result = this.formulaConverter.azmb(-1, array, c.Row, c.Column, false);
			}
		}
		return result;
	}

	/// <summary>
	/// Writes each snapshotted name back to the sheet at the same index through cizn. It needs at
	/// least as many sheets as were snapshotted.
	/// </summary>
	internal void ApplySheetNames()
	{
		for (int i = 0; i < this.sheetNames.Length; i++)
		{
			this.workbook.Worksheets[i].cizn(this.sheetNames[i]);
		}
	}

	/// <summary>
	/// SaveWorkbookState returns an array whose slots 0, 1 and 2 hold the font table, the style
	/// table and the column-style entries, as the casts below show.
	/// </summary>
	internal void PrepareExport()
	{
		object[] array = ConversionHelper.SaveWorkbookState(this.workbook, this.saveOptions);
		this.sheetNames = new string[this.workbook.Worksheets.Count];
		for (int i = 0; i < this.workbook.Worksheets.Count; i++)
		{
			Worksheet worksheet = this.workbook.Worksheets[i];
			this.sheetNames[i] = worksheet.Name;
			BookContext context = new BookContext(this, worksheet);
			context.wnd(this);
			this.sheetContexts.Add(context);
		}
		// Number formats are built before the style descriptors because BuildStyleDescriptors
		// reads numberFormats to derive each style's display format.
		OdsExportContext.AddColumnStyles((ArrayList)array[2], this.numberFormats, this.workbook);
		this.CollectFonts((FontTable)array[0]);
		this.BuildStyleDescriptors((StyleTable)array[1]);
		this.BuildDxfDescriptors();
	}

	/// <summary>
	/// Appends a Number-kind holder named by a table prefix plus the formatted index c, with one
	/// Number source group holding a single two-string entry.
	/// </summary>
	private static void AddDefaultNumberFormat(int c, ArrayList e)
	{
		AxisHolder holder = new AxisHolder();
		e.Add(holder);
		holder.bkfm = StringTable.xjd(-301460769) + NumberFormatter.aped(c);
		holder.bkfp = CellDisplayFormat.Number;
		SourceGroup group = new SourceGroup(CellDataType.Number, null);
		holder.bkfr.atzp(group);
		string[] item = new string[]
		{
			StringTable.xjd(-301320632),
			StringTable.xjd(-301362082)
		};
		group.Items.Add(item);
	}

	/// <summary>
	/// Builds the holder list e. Index 0 always gets a default holder first. Each entry then adds
	/// holders from its format text; when that text is empty and the index is positive, the text is
	/// looked up from the workbook settings.
	/// </summary>
	internal static void AddColumnStyles(ArrayList c, ArrayList e, Workbook g)
	{
		OdsExportContext.AddDefaultNumberFormat(0, e);
		for (int i = 0; i < c.Count; i++)
		{
			EntryTag entry = (EntryTag)c[i];
			int agrf = entry.agrf;
			string text = entry.agrg;
			bool flag = string.IsNullOrEmpty(text) && agrf > 0;
			if (flag)
			{
				text = g.Settings.ciwy().xor(agrf);
			}
			bool flag2 = !string.IsNullOrEmpty(text);
			if (flag2)
			{
				// Text that contains a particular table marker, or matches it through bfha, falls
				// back to a default holder for that index.
				bool flag3 = text.IndexOf(StringTable.xjd(-301360344)) != -1 || StringHelper.bfha(text, StringTable.xjd(-301360344));
				if (flag3)
				{
					OdsExportContext.AddDefaultNumberFormat(agrf, e);
				}
				else
				{
					// Each section, split on semicolons outside quotes, gets its own holder. All
					// but the last have the section number appended to the name and get an extra
					// attribute pair. The last keeps the plain name and is given the section count
					// through bkfv. For example, three sections give suffixed names for 0 and 1
					// and the plain name for section 2.
					string[] array = ConversionHelper.SplitOnSemicolonsQuoted(text);
					bool flag4 = array.Length > 1;
					if (flag4)
					{
						AxisHolder holder = null;
						for (int j = 0; j < array.Length; j++)
						{
							bool flag5 = j == array.Length - 1;
							string text2;
							if (flag5)
							{
								text2 = StringTable.xjd(-301460769) + NumberFormatter.aped(agrf);
							}
							else
							{
								text2 = StringTable.xjd(-301460769) + NumberFormatter.aped(agrf) + StringTable.xjd(-301354209) + j;
							}
							holder = new AxisHolder();
							holder.bkfu(text2, agrf, array[j]);
							bool flag6 = j != array.Length - 1;
							if (flag6)
							{
								string[] item = new string[]
								{
									StringTable.xjd(-301320265),
									StringTable.xjd(-301353507)
								};
								holder.bkfq.Add(item);
							}
							e.Add(holder);
						}
						bool flag7 = holder != null;
						if (flag7)
						{
							holder.bkfv(array.Length);
						}
					}
					else
					{
						AxisHolder holder2 = new AxisHolder();
						holder2.bkfu(StringTable.xjd(-301460769) + NumberFormatter.aped(agrf), agrf, text);
						e.Add(holder2);
					}
				}
			}
			else
			{
				// An entry with no text still gets a default holder when its index is positive;
				// index 0 was already added above.
				bool flag8 = agrf > 0;
				if (flag8)
				{
					OdsExportContext.AddDefaultNumberFormat(agrf, e);
				}
			}
		}
	}

	/// <summary>
	/// Adds a wrapper for each font unless an existing wrapper matches it through muq, so each font
	/// is kept only once. Each check scans the whole list.
	/// </summary>
	internal void CollectFonts(FontTable c)
	{
		for (int i = 0; i < c.Count; i++)
		{
			Font font = c[i];
			bool flag = false;
			for (int j = 0; j < this.fonts.Count; j++)
			{
				bool flag2 = ((DefinedName2)this.fonts[j]).muq(font);
				if (flag2)
				{
					flag = true;
					break;
				}
			}
			bool flag3 = !flag;
			if (flag3)
			{
				DefinedName2 value = new DefinedName2(font);
				this.fonts.Add(value);
			}
		}
	}

	/// <summary>
	/// Makes one descriptor per Dxfs entry, named by its position.
	/// </summary>
	private void BuildDxfDescriptors()
	{
		for (int i = 0; i < this.workbook.Worksheets.Dxfs.Count; i++)
		{
			StyleDescriptor descriptor = new StyleDescriptor(this.workbook.Worksheets.Dxfs[i]);
			descriptor.SetIndexName(i);
			this.dxfDescriptors.Add(descriptor);
		}
	}

	/// <summary>
	/// Maps each number-format index to a display format, then gives every style a descriptor and
	/// the display format of its index. The holders are walked from the end. A holder with bkft set
	/// starts a group, and the walk then takes in the earlier holders that share its bkfo.
	/// </summary>
	private void BuildStyleDescriptors(StyleTable c)
	{
		Hashtable hashtable = new Hashtable();
		for (int i = this.numberFormats.Count - 1; i >= 0; i--)
		{
			AxisHolder holder = (AxisHolder)this.numberFormats[i];
			bool bkft = holder.bkft;
			if (bkft)
			{
				int bkfo = holder.bkfo;
				bool found = false;
				i--;
				// The first group member whose kind is neither Number nor Text decides the
				// mapping, and later Number or Text members cannot override it. Until then, the
				// group maps to the flagged holder's kind, with Text or Unknown raised to Number.
				// For example, members A (Number), B (Date) and flagged C (Text) map to Date. On
				// meeting a different bkfo, i steps back so the outer decrement lands on that
				// holder.
				while (i >= 0)
				{
					AxisHolder holder2 = (AxisHolder)this.numberFormats[i];
					bool flag = holder2.bkfo != bkfo;
					if (flag)
					{
						i++;
						break;
					}
					CellDisplayFormat bkfp = holder2.bkfp;
					if (bkfp == CellDisplayFormat.Number || bkfp == CellDisplayFormat.Text)
					{
						if (!found)
						{
							CellDisplayFormat bkfp2 = holder.bkfp;
							bool flag2 = bkfp2 == CellDisplayFormat.Text || bkfp2 == CellDisplayFormat.Unknown;
							if (flag2)
							{
								hashtable[holder.bkfo] = CellDisplayFormat.Number;
							}
							else
							{
								hashtable[holder.bkfo] = holder.bkfp;
							}
						}
					}
					else
					{
						hashtable[holder.bkfo] = holder2.bkfp;
						found = true;
					}
					i--;
				}
			}
			else
			{
				hashtable[holder.bkfo] = holder.bkfp;
			}
		}
		// A style whose number-format index has no entry gets Unknown.
		this.styleDisplayFormats = new CellDisplayFormat[c.yao()];
		for (int j = 0; j < c.yao(); j++)
		{
			Style style = c.yan(j);
			StyleDescriptor descriptor = new StyleDescriptor(style);
			descriptor.ApplyIndex(j, this);
			this.styleDescriptors.Add(descriptor);
			object value = hashtable[style.chza()];
			this.styleDisplayFormats[j] = ((value == null) ? CellDisplayFormat.Unknown : ((CellDisplayFormat)value));
		}
	}
}
