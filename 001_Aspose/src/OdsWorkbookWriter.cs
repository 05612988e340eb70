/// <summary>
/// Builds a zip package for a spreadsheet in an OpenDocument save format, optionally wrapped in
/// password encryption, and releases its export state when disposed. The constructor resolves the
/// save options, builds the shared OdsExportContext and runs its preparation. Close then calls
/// WriteContent, which writes the archive entries in a fixed order: an uncompressed MIME entry
/// first, then custom entries, images, styles XML, sub-writer output, drawings and content XML.
/// Nearly every step adds a NamedRange record to the Entries list, and the manifest is built from
/// that list last, so it can only list what was written before it. The Writer field is reassigned
/// each time a new XML entry is opened. Helpers that write into that entry must run while it is
/// still the current one.
/// </summary>
internal sealed class OdsWorkbookWriter : IStreamFinalizer, System.IDisposable, ICountable {
    // Fields
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal System.Collections.ArrayList Entries;
    /// <summary>
    /// Created anew by each WriteContent call. Every entry helper writes into it, so those helpers
    /// only work while WriteContent is running.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ArchiveEntryStream archiveStream;
    /// <summary>
    /// Set by the constructor and cleared by Dispose. Close reads its Settings, so Close cannot run
    /// after Dispose or Finish.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [FieldFlag]
    private Aspose.Cells.Workbook workbook;
    /// <summary>
    /// Shared export state handed to every sub-writer. Dispose disposes it and then nulls it.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal OdsExportContext Context;
    /// <summary>
    /// Writer for the XML entry currently open. WriteStylesXml, WriteContentXml and
    /// WriteObjectEntry each replace it. WriteFontFaces, WriteMasterStyles and the validation,
    /// range and name helpers assume it points at the styles entry.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal XmlStreamWriter Writer;

    // Methods
    public OdsWorkbookWriter(Aspose.Cells.Workbook workbook, Aspose.Cells.SaveOptions options)
    {
        // This runs on the caller's workbook before the options are even examined, so the workbook
        // is changed as soon as the writer is constructed, whether or not Close is ever called.
        workbook.ParseFormulas(true);
        this.workbook = workbook;
        Aspose.Cells.OdsSaveOptions odsSaveOptions = null;
        // Any options object that is not OdsSaveOptions, including null (for which `is` is false),
        // is wrapped in a new OdsSaveOptions for SaveFormat.Ods. An OdsSaveOptions instance is
        // used as given, so its own SaveFormat (such as Sxc or Fods) drives the later branches.
        if (!(options is Aspose.Cells.OdsSaveOptions))
        {
            odsSaveOptions = new Aspose.Cells.OdsSaveOptions(Aspose.Cells.SaveFormat.Ods, options);
        }
        else
        {
            odsSaveOptions = (Aspose.Cells.OdsSaveOptions)options;
        }
        // Passes this writer to the workbook together with the constant 64 and the result of
        // comparing the resolved save format with FileFormatType.Ods.
        workbook.cirv.auxq(64, Aspose.Cells.FileFormatUtil.cfcl(odsSaveOptions.SaveFormat, Aspose.Cells.FileFormatType.Ods), this);
        this.Context = new OdsExportContext(this.workbook, odsSaveOptions);
        this.Entries = new System.Collections.ArrayList();
        // Preparation runs here, not in Close, so its cost and any failure show up at construction
        // time.
        this.Context.PrepareExport();
    }

    /// <summary>
    /// Writes the whole package to the stream. With no password (null or empty), the zip goes
    /// straight to the target. Otherwise the complete package is first built in a memory stream and
    /// then passed to WorkbookEncryption2 with the password, so the unencrypted package is held
    /// fully in memory during the save.
    /// </summary>
    public void Close(System.IO.Stream stream)
    {
        Aspose.Cells.WorkbookSettings settings = this.workbook.Settings;
        if ((settings.Password == null) || (settings.Password == string.Empty))
        {
            this.WriteContent(stream);
            return;
        }
        // The memory stream comes from the configurable factory, not from new MemoryStream, so a
        // custom implementation set on CellsHelper controls this buffer.
        System.IO.MemoryStream memoryStream = Aspose.Cells.CellsHelper.CustomImplementationFactory.CreateMemoryStream();
        this.WriteContent(memoryStream);
        WorkbookEncryption2.WriteEncryptedPackage(stream, memoryStream, settings.Password);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int Count()
    {
        return 16777246;
    }

    /// <summary>
    /// Only disposes. After this call, workbook and Context are null, so Close on the same instance
    /// would fail.
    /// </summary>
    public void Finish()
    {
        this.Dispose();
    }

    /// <summary>
    /// Context is nulled after it is disposed, so a second Dispose call skips the dispose step and
    /// only reassigns nulls.
    /// </summary>
    public void Dispose()
    {
        if (this.Context != null)
        {
            this.Context.Dispose();
        }
        this.Context = null;
        this.Entries = null;
        this.workbook = null;
        this.Writer = null;
        this.archiveStream = null;
        System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The call order here is the archive order. The MIME entry must come first, uncompressed, as
    /// OpenDocument packages expect. Page backgrounds must run before the styles entry, because
    /// they fill in each background's cgbv path. The manifest must come after every step that adds
    /// to Entries.
    /// </summary>
    internal void WriteContent(System.IO.Stream stream)
    {
        // A fresh archive wraps the target stream, but Entries is not cleared, so records from any
        // earlier call on the same instance stay in the list.
        this.archiveStream = new ArchiveEntryStream(stream);
        this.archiveStream.SetCompressionMethod(CompressionMethod.Deflated);
        this.archiveStream.SetArchiveFormat(ArchiveFormat.Default);
        this.WriteMimeType();
        this.WriteCustomEntries();
        NamedRange item = null;
        // The root record is chosen by save format. Sxc uses two fixed strings, while other
        // formats use the context's mimeType, bomx and -1. It is added after the custom entries,
        // so it follows them in the list handed to the manifest.
        if (this.Context.bonb.SaveFormat == Aspose.Cells.SaveFormat.Sxc)
        {
            item = new NamedRange(StringTable.xjd(-301400785), StringTable.xjd(-301357307));
        }
        else
        {
            item = new NamedRange(this.Context.mimeType, StringTable.xjd(-301357307), this.Context.bomx, -1);
        }
        this.Entries.Add(item);
        this.WritePageBackgrounds();
        this.WriteStylesXml();
        // The axis-data and pivot-view writers each receive the Entries list and the archive
        // stream, so they create their own entries and records between the styles entry and the
        // drawings.
        new AxisDataWriter(this.Context).bubu(this.Entries, this.archiveStream);
        new PivotViewWriter(this.Context).WriteSettings(this.Entries, this.archiveStream);
        this.WriteDrawings();
        this.WriteContentXml();
        this.WriteManifest();
        // Finishing the archive comes after the manifest, because no entry can be added once the
        // archive is finished.
        this.archiveStream.Finish();
        // Sheet names are applied only after the archive has been fully written.
        this.Context.ApplySheetNames();
    }

    /// <summary>
    /// Opens the content entry, records it, and lets DocumentPropertiesWriter2 write the entire
    /// document with the flag false. WriteObjectEntry uses the same writer with true. Flush pushes
    /// buffered XML into this entry before the next entry is created.
    /// </summary>
    internal void WriteContentXml()
    {
        this.Writer = CreateXmlEntry(StringTable.xjd(-301310635), this.archiveStream, null);
        NamedRange item = new NamedRange(StringTable.xjd(-301400620), StringTable.xjd(-301310635));
        this.Entries.Add(item);
        new DocumentPropertiesWriter2(this.Context).WriteAll(this.Writer, false);
        this.Writer.Flush();
    }

    /// <summary>
    /// Writes a fixed run of qualified attributes, all sharing the same first argument, onto the
    /// root element just opened by WriteStylesXml. It must run before any child element is written,
    /// while the start tag is still open. One extra attribute is written only when Context.bona is
    /// true. The last attribute uses a different first argument and takes its value from
    /// Context.bomx.
    /// </summary>
    internal void WriteFontFaces()
    {
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301333265), null, StringTable.xjd(-301329887));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301208447), null, StringTable.xjd(-301329814));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301361690), null, StringTable.xjd(-301329476));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301234788), null, StringTable.xjd(-301329529));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301329463), null, StringTable.xjd(-301329466));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301409020), null, StringTable.xjd(-301329650));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301329588), null, StringTable.xjd(-301285899));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301330248), null, StringTable.xjd(-301425918));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301426245), null, StringTable.xjd(-301330249));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301353526), null, StringTable.xjd(-301330182));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301400933), null, StringTable.xjd(-301330240));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301333261), null, StringTable.xjd(-301330431));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301333060), null, StringTable.xjd(-301330357));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301419535), null, StringTable.xjd(-301419538));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301241845), null, StringTable.xjd(-301330018));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301242207), null, StringTable.xjd(-301329951));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301330134), null, StringTable.xjd(-301330144));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301330056), null, StringTable.xjd(-301330059));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301330099), null, StringTable.xjd(-301328710));
        if (this.Context.bona)
        {
            this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301328789), null, StringTable.xjd(-301328798));
        }
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301310650), null, StringTable.xjd(-301313360));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301329249), null, StringTable.xjd(-301329269));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301328740), null, StringTable.xjd(-301328758));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301328670), null, StringTable.xjd(-301328675));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301328847), null, StringTable.xjd(-301274800));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301328849), null, StringTable.xjd(-301406233));
        this.Writer.WriteQualifiedAttribute(StringTable.xjd(-301333265), StringTable.xjd(-301424990), null, this.Context.bomx);
    }

    /// <summary>
    /// Opens the styles entry and records it. It writes the declaration and the root element, adds
    /// the root attributes, and lets WorkbookWriter write the workbook-level content into it. It
    /// then appends the body through WriteMasterStyles and closes the root.
    /// </summary>
    internal void WriteStylesXml()
    {
        this.Writer = CreateXmlEntry(StringTable.xjd(-301339549), this.archiveStream, null);
        NamedRange item = new NamedRange(StringTable.xjd(-301400620), StringTable.xjd(-301339549));
        this.Entries.Add(item);
        this.Writer.WriteDeclaration();
        this.Writer.WriteSimpleElement(StringTable.xjd(-301329721));
        this.WriteFontFaces();
        new WorkbookWriter(this.Context).WriteWorkbook(this.Writer);
        this.WriteMasterStyles();
        this.Writer.WriteFullEndElement();
        this.Writer.WriteNewLineIfIndented();
        // Flushing before returning keeps this entry's buffered XML from spilling into the entry
        // that the next writer creates.
        this.Writer.Flush();
    }

    /// <summary>
    /// Wraps the whole spreadsheet body in one element. The start and the full end element bracket
    /// WriteSpreadsheetBody, which must leave its own elements balanced.
    /// </summary>
    internal void WriteMasterStyles()
    {
        this.Writer.WriteSimpleElement(StringTable.xjd(-301307367));
        this.WriteSpreadsheetBody();
        this.Writer.WriteFullEndElement();
    }

    /// <summary>
    /// A non-empty plain password takes precedence. Its UTF-16 little-endian bytes
    /// (Encoding.Unicode) go through TransformFactory, and the result is Base64-encoded. Any
    /// exception in that path returns null without falling back to the stored hash. With no
    /// password, stored hash bytes are used only when exactly 20 bytes long, giving a 28-character
    /// Base64 string (20 bytes form 7 groups of 4 characters). Otherwise the result is null.
    /// </summary>
    internal static string HashPassword(string password, DataBlock hash)
    {
        if (!string.IsNullOrEmpty(password))
        {
            try
            {
                return System.Convert.ToBase64String(new TransformFactory(StringTable.xjd(-301380311)).ProcessBytes(System.Text.Encoding.Unicode.GetBytes(password)));
            }
            catch
            {
                return null;
            }
        }
        if ((hash != null) && (hash.abkj != null) && (hash.abkj.Length == 20))
        {
            return System.Convert.ToBase64String(hash.abkj);
        }
        return null;
    }

    private void WriteSpreadsheetBody()
    {
        // The outer element is opened only for formats other than Sxc. The matching end element at
        // the bottom is guarded by the same test, so the element is either both opened and closed
        // or not written at all.
        if (this.Context.bonb.SaveFormat != Aspose.Cells.SaveFormat.Sxc)
        {
            this.Writer.WriteSimpleElement(StringTable.xjd(-301313299));
            // The protection attributes are written only when cjfn() is true. The hash attribute
            // is added only when HashPassword returns a non-empty string, so protection without
            // any password or usable 20-byte hash writes just the flag attribute.
            if (this.workbook.Worksheets.cjfn())
            {
                this.Writer.WriteEscapedAttribute(StringTable.xjd(-301313324), StringTable.xjd(-301353507));
                HeaderFooter2 protection = this.workbook.Worksheets.cjca;
                string str = HashPassword(protection.bmuq, protection.bmus);
                if (!string.IsNullOrEmpty(str))
                {
                    this.Writer.WriteEscapedAttribute(StringTable.xjd(-301313484), str);
                }
            }
        }
        // A fixed element with three fixed attribute values, closed immediately. It comes before
        // the validations and sheets.
        this.Writer.WriteSimpleElement(StringTable.xjd(-301313519));
        this.Writer.WriteEscapedAttribute(StringTable.xjd(-301313424), StringTable.xjd(-301353503));
        this.Writer.WriteEscapedAttribute(StringTable.xjd(-301313450), StringTable.xjd(-301353503));
        this.Writer.WriteEscapedAttribute(StringTable.xjd(-301313110), StringTable.xjd(-301353507));
        this.Writer.WriteFullEndElement();
        this.WriteValidations();
        int index = 0;
        // Sheets are written in the order of Context.bomq, and each element's index is passed on.
        // Before each sheet, cisg.aocx() is checked. If it is true, the method returns at once, so
        // the remaining sheets, names, database ranges, pivot tables and the closing of the outer
        // element are all skipped.
        while (index < this.Context.bomq.Count)
        {
            if (this.workbook.cisg.aocx())
            {
                return;
            }
            new OdsSheetWriter((BookContext) this.Context.bomq[index], index).WriteSheet(this.Writer);
            index++;
        }
        // Passing sheet index 0 selects only the names whose SheetIndex is 0.
        WriteNamedRanges(this.Writer, this.workbook.Worksheets, 0, null);
        this.WriteDatabaseRanges();
        // Pivot tables are written after the named and database ranges, unless the options set
        // IgnorePivotTables.
        if (!this.Context.bonb.IgnorePivotTables)
        {
            new PivotReportWriter(this.Context).ExportPivotTables(this.Writer);
        }
        if (this.Context.bonb.SaveFormat != Aspose.Cells.SaveFormat.Sxc)
        {
            this.Writer.WriteFullEndElement();
        }
    }

    private void WriteValidations()
    {
        // Nothing is written, not even the container element, unless the context's bonc count is
        // positive. One converter is shared across all validations. Sheets are taken from
        // workbook.Worksheets, not from Context.bomq, and the sheet and validation indexes passed
        // on make up each validation's id.
        if (this.Context.bonc > 0)
        {
            FormulaConverter converter = new FormulaConverter(this.workbook.Worksheets);
            converter.azmb(true);
            this.Writer.WriteSimpleElement(StringTable.xjd(-301313136));
            int index = 0;
            while (index < this.workbook.Worksheets.Count)
            {
                Aspose.Cells.Worksheet worksheet = this.workbook.Worksheets[index];
                int num2 = 0;
                while (num2 < worksheet.ciyw.Count)
                {
                    this.WriteValidation(converter, worksheet.ciyw[num2], index, num2);
                    num2++;
                }
                index++;
            }
            this.Writer.WriteFullEndElement();
        }
    }

    /// <summary>
    /// Strips a single leading '=' from each value, so "=A1" becomes "A1" while "==1" becomes "=1".
    /// Between and NotBetween use both values, joined and closed by fixed pieces. The six
    /// comparison operators use value1 only. Any other operator returns null, and WriteValidation
    /// then omits the condition attribute. A null value is joined as an empty string, because C#
    /// string concatenation treats null as empty.
    /// </summary>
    internal static string BuildConditionFormula(string prefix, Aspose.Cells.OperatorType operatorType, string value1, string value2)
    {
        if (!string.IsNullOrEmpty(value1) && (value1[0] == '='))
        {
            value1 = value1.Substring(1);
        }
        if (!string.IsNullOrEmpty(value2) && (value2[0] == '='))
        {
            value2 = value2.Substring(1);
        }
        switch (operatorType)
        {
        case Aspose.Cells.OperatorType.Between:
            return (prefix + StringTable.xjd(-301313040) + value1 + StringTable.xjd(-301353964) + value2 + StringTable.xjd(-301355198));

        case Aspose.Cells.OperatorType.NotBetween:
            return (prefix + StringTable.xjd(-301313051) + value1 + StringTable.xjd(-301353964) + value2 + StringTable.xjd(-301355198));

        case Aspose.Cells.OperatorType.Equal:
            return (prefix + StringTable.xjd(-301313074) + value1);

        case Aspose.Cells.OperatorType.NotEqual:
            return (prefix + StringTable.xjd(-301313084) + value1);

        case Aspose.Cells.OperatorType.GreaterOrEqual:
            return (prefix + StringTable.xjd(-301313231) + value1);

        case Aspose.Cells.OperatorType.GreaterThan:
            return (prefix + StringTable.xjd(-301313234) + value1);

        case Aspose.Cells.OperatorType.LessOrEqual:
            return (prefix + StringTable.xjd(-301313244) + value1);

        case Aspose.Cells.OperatorType.LessThan:
            return (prefix + StringTable.xjd(-301313263) + value1);
        }

        return null;
    }

    private string GetListCondition(Aspose.Cells.Validation validation, int sheetIndex)
    {
        // An empty source returns null, so the condition attribute is left out for this list.
        string str = validation.cimm();
        string str2 = StringTable.xjd(-301313265);
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }
        // A source starting with '=' is treated as a reference. Without '!', the current sheet's
        // name is put in front, for example "=A1:A5" on Sheet1 gives Sheet1 plus the separator and
        // "A1:A5". With '!', it is split at the first '!', so "=Data!B2:B9" gives sheet "Data" and
        // "B2:B9". The Replace runs only on the part after the sheet name.
        if (str[0] == '=')
        {
            str = str.Substring(1);
            int index = str.IndexOf('!');
            if (index == -1)
            {
                str2 = str2 + StringTable.xjd(-301311337) + this.workbook.Worksheets[sheetIndex].Name + StringTable.xjd(-301356944) + str.Replace(StringTable.xjd(-301351153), StringTable.xjd(-301332419)) + StringTable.xjd(-301353972);
            }
            else
            {
                str2 = str2 + StringTable.xjd(-301311337) + str.Substring(0, index) + StringTable.xjd(-301356944) + str.Substring(index + 1).Replace(StringTable.xjd(-301351153), StringTable.xjd(-301332419)) + StringTable.xjd(-301353972);
            }
        }
        else
        {
            // A literal list comes from ciml(false). If it starts with the fixed marker, it is
            // appended as is. Otherwise it is split on commas, honoring quotes, and each item is
            // wrapped in a double quote plus a fixed separator. ToString then drops the builder's
            // final character, so "a,b" yields the two wrapped items minus that last character.
            str = validation.ciml(false);
            if (str.StartsWith(StringTable.xjd(-301352431)))
            {
                str2 += str;
            }
            else
            {
                string[] strArray = StringUtilities.SplitQuoted(str, ',');
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                foreach (string str3 in strArray)
                {
                    builder.Append('"');
                    builder.Append(str3);
                    builder.Append(StringTable.xjd(-301231735));
                }
                str2 = str2 + builder.ToString(0, builder.Length - 1);
            }
        }
        return (str2 + StringTable.xjd(-301355198));
    }

    /// <summary>
    /// Index 0 reads the first formula buffer (cilt), and any other index reads the second (cilu).
    /// A missing buffer returns null, which BuildConditionFormula then treats as an empty value.
    /// The first two elements of cimn() are passed to the converter with the buffer, so cimn() must
    /// return at least two.
    /// </summary>
    internal string GetListSource(FormulaConverter converter, Aspose.Cells.Validation validation, int formulaIndex)
    {
        byte[] buffer = (formulaIndex == 0) ? validation.cilt : validation.cilu;
        if (buffer == null)
        {
            return null;
        }
        int[] iArray = validation.cimn();
        return converter.azmb(-1, buffer, iArray[0], iArray[1], false);
    }

    private void WriteValidation(FormulaConverter converter, Aspose.Cells.Validation validation, int sheetIndex, int validationIndex)
    {
        // A validation with no areas (bzle() of zero) writes nothing. Only the first area is used,
        // for the base cell address.
        if (validation.cils.bzle() != 0)
        {
            Aspose.Cells.CellArea area = validation.cils[0];
            this.Writer.WriteSimpleElement(StringTable.xjd(-301313171));
            // The id joins a fixed prefix, the sheet index, a separator and the validation index.
            // Sheet 1 and validation 3 give prefix, "1", separator, "3", which stays unique
            // because each index pair occurs once.
            this.Writer.WriteEscapedAttribute(StringTable.xjd(-301307879), StringTable.xjd(-301377566) + sheetIndex.ToString() + StringTable.xjd(-301353922) + validationIndex.ToString());
            string str = null;
            switch (validation.Type)
            {
            case Aspose.Cells.ValidationType.Date:
                str = StringTable.xjd(-301313202);
                str = BuildConditionFormula(str, validation.Operator, this.GetListSource(converter, validation, 0), this.GetListSource(converter, validation, 1));
                break;

            case Aspose.Cells.ValidationType.Decimal:
                str = StringTable.xjd(-301313891);
                str = BuildConditionFormula(str, validation.Operator, this.GetListSource(converter, validation, 0), this.GetListSource(converter, validation, 1));
                break;

            case Aspose.Cells.ValidationType.List:
                str = this.GetListCondition(validation, sheetIndex);
                break;

            case Aspose.Cells.ValidationType.Time:
                str = StringTable.xjd(-301313830);
                str = BuildConditionFormula(str, validation.Operator, this.GetListSource(converter, validation, 0), this.GetListSource(converter, validation, 1));
                break;

            case Aspose.Cells.ValidationType.WholeNumber:
                str = StringTable.xjd(-301314007);
                str = BuildConditionFormula(str, validation.Operator, this.GetListSource(converter, validation, 0), this.GetListSource(converter, validation, 1));
                break;

            case Aspose.Cells.ValidationType.TextLength:
                str = StringTable.xjd(-301313936);
                str = BuildConditionFormula(str, validation.Operator, this.GetListSource(converter, validation, 0), this.GetListSource(converter, validation, 1));
                break;

            // For Custom, the prefix alone is kept when the formula is empty. It is non-null, so
            // the condition attribute is still written with just the prefix. Otherwise one leading
            // '=' is stripped and the formula is wrapped between two fixed pieces.
            case Aspose.Cells.ValidationType.Custom:
                str = StringTable.xjd(-301313962);
                {
                    string str3 = this.GetListSource(converter, validation, 0);
                    if (!string.IsNullOrEmpty(str3))
                    {
                        if (str3[0] == '=')
                        {
                            str3 = str3.Substring(1);
                        }
                        str = str + StringTable.xjd(-301355190) + str3 + StringTable.xjd(-301355198);
                    }
                    break;
                }
            }
            // Types not listed in the switch leave str null, so the element gets no condition
            // attribute.
            if (str != null)
            {
                this.Writer.WriteEscapedAttribute(StringTable.xjd(-301313603), str);
            }
            this.Writer.WriteEscapedAttribute(StringTable.xjd(-301313625), validation.IgnoreBlank ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503));
            // Null cimg is skipped, but an empty string is still written as an attribute.
            if (validation.cimg != null)
            {
                this.Writer.WriteEscapedAttribute(StringTable.xjd(-301313662), validation.cimg);
            }
            // The base address is the sheet name, a separator and the A1-style name of the first
            // area's top-left cell. CellIndexToName is zero-based, so StartRow 0 and StartColumn 1
            // give "B1".
            this.Writer.WriteEscapedAttribute(StringTable.xjd(-301313559), this.workbook.Worksheets[sheetIndex].Name + StringTable.xjd(-301356944) + Aspose.Cells.CellsHelper.CellIndexToName(area.StartRow, area.StartColumn));
            // The input-help element always gets one fixed attribute. The title is added only when
            // non-empty, and the message is written as a child element only when non-empty.
            if (validation.ShowInput)
            {
                this.Writer.WriteSimpleElement(StringTable.xjd(-301313589));
                if (!string.IsNullOrEmpty(validation.InputTitle))
                {
                    this.Writer.WriteEscapedAttribute(StringTable.xjd(-301313742), validation.InputTitle);
                }
                this.Writer.WriteEscapedAttribute(StringTable.xjd(-301313760), StringTable.xjd(-301353507));
                if (!string.IsNullOrEmpty(validation.InputMessage))
                {
                    this.Writer.WriteElement(StringTable.xjd(-301329293), validation.InputMessage);
                }
                this.Writer.WriteFullEndElement();
            }
            if (validation.ShowError)
            {
                this.Writer.WriteSimpleElement(StringTable.xjd(-301313772));
                // The alert value starts from a default and changes only for Stop or Warning. Any
                // other AlertStyle, such as Information, keeps the default.
                string str2 = StringTable.xjd(-301363962);
                switch (validation.AlertStyle)
                {
                case Aspose.Cells.ValidationAlertType.Stop:
                    str2 = StringTable.xjd(-301363937);
                    break;

                case Aspose.Cells.ValidationAlertType.Warning:
                    str2 = StringTable.xjd(-301363948);
                    break;
                }
                this.Writer.WriteEscapedAttribute(StringTable.xjd(-301313678), str2);
                if (!string.IsNullOrEmpty(validation.ErrorTitle))
                {
                    this.Writer.WriteEscapedAttribute(StringTable.xjd(-301313742), validation.ErrorTitle);
                }
                this.Writer.WriteEscapedAttribute(StringTable.xjd(-301313760), StringTable.xjd(-301353507));
                if (!string.IsNullOrEmpty(validation.ErrorMessage))
                {
                    this.Writer.WriteElement(StringTable.xjd(-301329293), validation.ErrorMessage);
                }
                this.Writer.WriteFullEndElement();
            }
            this.Writer.WriteFullEndElement();
        }
    }

    private void WriteDatabaseRanges()
    {
        // The flag opens the container lazily, on the first autofilter or table, so no empty
        // container is written when no sheet has either. One end element at the end closes it.
        bool flag = false;
        for (int i = 0; i < this.Context.bomq.Count; i++)
        {
            Aspose.Cells.Worksheet sheet = ((BookContext) this.Context.bomq[i]).wmd;
            // An autofilter gets an entry with only its area reference (from cbgr) and a fixed
            // attribute, with no name attribute, unlike table entries.
            if (sheet.HasAutofilter)
            {
                if (!flag)
                {
                    flag = true;
                    this.Writer.WriteSimpleElement(StringTable.xjd(-301313703));
                }
                this.Writer.WriteSimpleElement(StringTable.xjd(-301313723));
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                ConversionHelper.AppendAreaReference(builder, sheet.AutoFilter.cbgr, sheet.Name, true, true);
                this.Writer.WriteEscapedAttribute(StringTable.xjd(-301312350), builder.ToString());
                this.Writer.WriteEscapedAttribute(StringTable.xjd(-301312383), StringTable.xjd(-301353507));
                this.Writer.WriteFullEndElement();
            }
            // Tables are written only when cjaa() is true, one entry per ListObject in sheet
            // order.
            if (sheet.cjaa())
            {
                foreach (Aspose.Cells.Tables.ListObject listObject in sheet.ciya)
                {
                    if (!flag)
                    {
                        flag = true;
                        this.Writer.WriteSimpleElement(StringTable.xjd(-301313703));
                    }
                    this.WriteTableRange(listObject, sheet);
                }
            }
        }
        if (flag)
        {
            this.Writer.WriteFullEndElement();
        }
    }

    /// <summary>
    /// Each table entry carries the table's name, its area reference and a fixed attribute. The
    /// header attribute is added only when ShowHeaderRow is false. Database connection details are
    /// written only for a QueryTable source whose connection is a DBConnection. Any other source or
    /// connection type gets none.
    /// </summary>
    private void WriteTableRange(Aspose.Cells.Tables.ListObject listObject, Aspose.Cells.Worksheet sheet)
    {
        this.Writer.WriteSimpleElement(StringTable.xjd(-301313723));
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        ConversionHelper.AppendAreaReference(builder, listObject.cifk(), sheet.Name, true, true);
        this.Writer.WriteEscapedAttribute(StringTable.xjd(-301307879), listObject.cidy());
        this.Writer.WriteEscapedAttribute(StringTable.xjd(-301312350), builder.ToString());
        this.Writer.WriteEscapedAttribute(StringTable.xjd(-301312383), StringTable.xjd(-301353507));
        if (!listObject.ShowHeaderRow)
        {
            this.Writer.WriteEscapedAttribute(StringTable.xjd(-301312282), StringTable.xjd(-301353503));
        }
        if (listObject.DataSourceType == Aspose.Cells.Tables.TableDataSourceType.QueryTable)
        {
            Aspose.Cells.QueryTable queryTable = listObject.cibx as Aspose.Cells.QueryTable;
            if (queryTable != null)
            {
                Aspose.Cells.ExternalConnections.DBConnection externalConnection = queryTable.ExternalConnection as Aspose.Cells.ExternalConnections.DBConnection;
                if (externalConnection != null)
                {
                    this.Writer.WriteEscapedAttribute(StringTable.xjd(-301312318), StringTable.xjd(-301353503));
                    this.Writer.WriteEscapedAttribute(StringTable.xjd(-301312478), StringTable.xjd(-301353503));
                    this.Writer.WriteEscapedAttribute(StringTable.xjd(-301312505), StringTable.xjd(-301353503));
                    // The three attributes above must be written before this child element is
                    // opened, since the parent start tag closes once a child starts.
                    this.Writer.WriteSimpleElement(StringTable.xjd(-301312403));
                    this.Writer.WriteEscapedAttribute(StringTable.xjd(-301312439), externalConnection.ConnectionInfo);
                    this.Writer.WriteEscapedAttribute(StringTable.xjd(-301312073), externalConnection.Command);
                    this.Writer.WriteFullEndElement();
                }
            }
        }
        this.Writer.WriteFullEndElement();
    }

    /// <summary>
    /// The container element is written whenever the collection holds any name, even if none
    /// matches sheetIndex. In that case it stays empty. Only names whose SheetIndex equals
    /// sheetIndex are written. Each `continue` happens before that name's element is opened, so a
    /// skipped name never leaves an unclosed element.
    /// </summary>
    internal static void WriteNamedRanges(XmlStreamWriter writer, Aspose.Cells.WorksheetCollection worksheets, int sheetIndex, BookContext context)
    {
        Aspose.Cells.NameCollection names = worksheets.cjcq;
        if (names.Count != 0)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301312105));
            FormulaConverter converter = new FormulaConverter(worksheets);
            for (int index = 0; index < names.Count; index++)
            {
                Aspose.Cells.Name name = names[index];
                if (name.SheetIndex == sheetIndex)
                {
                    Aspose.Cells.Range range = name.GetRange(false);
                    string str = null;
                    if (range != null)
                    {
                        // When chad accepts the workbook's citc() value, the reference is the
                        // sheet name plus two row numbers between fixed pieces. For FirstRow 4 and
                        // RowCount 3, the numbers are 5 and 7.
                        if (range.chad(worksheets.cjet().citc()))
                        {
                            System.Text.StringBuilder builder = new System.Text.StringBuilder();
                            NameFormatter2.biub(builder, range.Worksheet.Name, null);
                            builder.Append(StringTable.xjd(-301312015));
                            builder.Append(NumberFormatter.aped(range.FirstRow + 1));
                            builder.Append(StringTable.xjd(-301312018));
                            builder.Append(NumberFormatter.aped(range.FirstRow + range.RowCount));
                            str = builder.ToString();
                        }
                        else if (range.chae(worksheets.cjet().citb()))
                        {
                            System.Text.StringBuilder builder2 = new System.Text.StringBuilder();
                            NameFormatter2.biub(builder2, range.Worksheet.Name, null);
                            builder2.Append(StringTable.xjd(-301312040));
                            builder2.Append(Aspose.Cells.CellsHelper.ColumnIndexToName(range.FirstColumn));
                            builder2.Append(StringTable.xjd(-301312041));
                            builder2.Append(StringTable.xjd(-301307753));
                            builder2.Append(Aspose.Cells.CellsHelper.ColumnIndexToName((range.FirstColumn + range.ColumnCount) - 1));
                            builder2.Append('$');
                            builder2.Append(NumberFormatter.aped(0x100000));
                            str = builder2.ToString();
                        }
                        else
                        {
                            // Other ranges are converted from the name's stored formula. An empty
                            // result or a lone "=" skips the name, and a leading '=' is stripped.
                            converter.azmb(false);
                            str = converter.azmb(-1, name.cfze(), 0, 0, false);
                            if (string.IsNullOrEmpty(str))
                            {
                                continue;
                            }
                            if (str[0] == '=')
                            {
                                if (str.Length == 1)
                                {
                                    continue;
                                }
                                str = str.Substring(1);
                            }
                        }
                        writer.WriteSimpleElement(StringTable.xjd(-301312050));
                        string text1 = name.Text;
                        writer.WriteQualifiedAttribute(StringTable.xjd(-301234788), StringTable.xjd(-301357850), null, text1);
                        writer.WriteQualifiedAttribute(StringTable.xjd(-301234788), StringTable.xjd(-301333398), null, str);
                    }
                    else
                    {
                        // A name without a range is converted only when cfze() holds more than 2
                        // bytes. Otherwise str stays null and the name is skipped below. A result
                        // starting with '=' keeps that '=' and gets one fixed prefix, while any
                        // other result gets a different prefix.
                        converter.azmb(true);
                        if ((name.cfze() != null) && (name.cfze().Length > 2))
                        {
                            str = converter.azmb(-1, name.cfze(), 0, 0, false);
                            if (string.IsNullOrEmpty(str))
                            {
                                continue;
                            }
                            if (str[0] == '=')
                            {
                                if (str.Length == 1)
                                {
                                    continue;
                                }
                                str = StringTable.xjd(-301320571) + str;
                            }
                            else
                            {
                                str = StringTable.xjd(-301312202) + str;
                            }
                        }
                        if (string.IsNullOrEmpty(str))
                        {
                            continue;
                        }
                        writer.WriteSimpleElement(StringTable.xjd(-301312221));
                        string text2 = name.Text;
                        writer.WriteQualifiedAttribute(StringTable.xjd(-301234788), StringTable.xjd(-301357850), null, text2);
                        writer.WriteQualifiedAttribute(StringTable.xjd(-301234788), StringTable.xjd(-301312242), null, str);
                    }
                    // A non-zero SheetIndex is one-based here, so SheetIndex 2 picks
                    // worksheets[1]. With SheetIndex 0, as from WriteSpreadsheetBody, num is -1
                    // and cfzt() decides instead. Any value outside the collection falls back to
                    // sheet 0, so cfzt() of 5 with three sheets gives 0.
                    int num = name.SheetIndex - 1;
                    if (num < 0)
                    {
                        num = name.cfzt();
                        if ((num < 0) || (num >= worksheets.Count))
                        {
                            num = 0;
                        }
                    }
                    System.Text.StringBuilder builder3 = new System.Text.StringBuilder();
                    builder3.Append('$');
                    NameFormatter2.biub(builder3, worksheets[num].Name, null);
                    builder3.Append(StringTable.xjd(-301312131));
                    writer.WriteQualifiedAttribute(StringTable.xjd(-301234788), StringTable.xjd(-301332852), null, builder3.ToString());
                    writer.WriteFullEndElement();
                }
            }
            writer.WriteFullEndElement();
        }
    }

    internal void WriteManifest()
    {
        // The manifest takes the final Entries list, so every record must already be added. This
        // is why WriteContent calls it after all other entries.
        SignatureListPart part = new SignatureListPart(StringTable.xjd(-301317256), this.Context.bomx);
        part.SetSignatureList(this.Entries);
        part.lwx(this.archiveStream);
    }

    /// <summary>
    /// The MIME text is encoded as ASCII, so any non-ASCII character would become '?'. The entry is
    /// stored without compression or a compression level, with vpc set. WriteContent writes it
    /// before any other entry.
    /// </summary>
    private void WriteMimeType()
    {
        byte[] bytes = System.Text.Encoding.ASCII.GetBytes(this.Context.mimeType);
        ArchiveEntry entry = this.archiveStream.CreateEntry(StringTable.xjd(-301426644));
        entry.vqr(CompressionMethod.Stored);
        entry.vqr(CompressionLevel2.None);
        entry.vpc = true;
        entry.vqt(System.DateTime.Now);
        this.archiveStream.Write(bytes, 0, bytes.Length);
        this.archiveStream.Flush();
    }

    internal void WritePageBackgrounds()
    {
        // Skipped entirely for Fods, so no background images are written as entries there.
        if (this.Context.bonb.SaveFormat != Aspose.Cells.SaveFormat.Fods)
        {
            if ((this.Context.bomk.Worksheets != null) && (this.Context.bomk.Worksheets.Count > 0))
            {
                // The counter runs across all sheets and counts only graphics with embedded bytes.
                // Three such backgrounds give names ending 1, 2 and 3, each followed by the
                // detected image type's name.
                int num = 0;
                foreach (Aspose.Cells.Worksheet worksheet in this.Context.bomk.Worksheets)
                {
                    Aspose.Cells.Ods.OdsPageBackground background = worksheet.cjaf().cgcq;
                    if (background != null)
                    {
                        switch (background.cgbn)
                        {
                        // Color backgrounds need no entry and are skipped.
                        case Aspose.Cells.Ods.OdsPageBackgroundType.Color:
                            continue;

                        case Aspose.Cells.Ods.OdsPageBackgroundType.Graphic:
                            if (background.cgbr != null)
                            {
                                string str;
                                num++;
                                str = StringTable.xjd(-301312151) + num.ToString() + ImageLoader.GetImageTypeName(ImageLoader.DetectImageType(background.cgbr));
                                this.WriteEntry(str, background.cgbr);
                                this.Entries.Add(new NamedRange(StringTable.xjd(-301380750), str));
                                // The stored path is set on the background so that later writers
                                // can refer to the new entry.
                                background.cgbv = str;
                            }
                            else if (background.cgbs != null)
                            {
                                // A link whose second character is ':', as in "C:\img.png", gets a
                                // fixed prefix. Any other link is stored unchanged.
                                if (background.cgbs[1] == ':')
                                {
                                    background.cgbv = StringTable.xjd(-301439085) + background.cgbs;
                                    break;
                                }
                                background.cgbv = background.cgbs;
                            }
                            break;
                        }
                    }
                }
            }
        }
    }

    internal void WriteDrawings()
    {
        // Skipped for Fods. The hashtable is shared across all sheets, so a picture key (cedq) or
        // OLE image key (cebm) that was already written is not written again.
        if (this.Context.bonb.SaveFormat != Aspose.Cells.SaveFormat.Fods)
        {
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
            if ((this.Context.bomk.Worksheets != null) && (this.Context.bomk.Worksheets.Count > 0))
            {
                foreach (Aspose.Cells.Worksheet worksheet in this.Context.bomk.Worksheets)
                {
                    if ((worksheet.ciys != null) && (worksheet.ciys.Count > 0))
                    {
                        foreach (Aspose.Cells.Drawing.Shape shape in worksheet.ciys)
                        {
                            switch (shape.MsoDrawingType)
                            {
                            case Aspose.Cells.Drawing.MsoDrawingType.Picture:
                                {
                                    Aspose.Cells.Drawing.Picture picture = (Aspose.Cells.Drawing.Picture) shape;
                                    // A picture is written only when cedt() has data and its key
                                    // is new. The entry name is a fixed prefix, the key and the
                                    // image type name.
                                    if ((picture.cedt() != null) && (hashtable[picture.cedq()] == null))
                                    {
                                        string str = StringTable.xjd(-301310187) + picture.cedq().ToString() + ImageLoader.GetImageTypeName(picture.ceeg());
                                        this.WriteEntry(str, picture.cedt());
                                        this.Entries.Add(new NamedRange(StringTable.xjd(-301380750), str));
                                        hashtable.Add(picture.cedq(), true);
                                    }
                                    break;
                                }

                            case Aspose.Cells.Drawing.MsoDrawingType.OleObject:
                                {
                                    Aspose.Cells.Drawing.OleObject oleObject = (Aspose.Cells.Drawing.OleObject) shape;
                                    // The OLE entry name is a fixed prefix followed by the
                                    // formatted cecc() value.
                                    string str2 = StringTable.xjd(-301312176) + NumberFormatter.apel(oleObject.cecc());
                                    bool flag = true;
                                    // When cfcl accepts cebu(), the object data is first unpacked
                                    // into a folder of that name. Only if that returns false are
                                    // the raw bytes written as a single entry.
                                    if (Aspose.Cells.FileFormatUtil.cfcl(oleObject.cebu()))
                                    {
                                        flag = !this.TryExtractPackage(str2, oleObject.ObjectData);
                                    }
                                    if (flag)
                                    {
                                        this.WriteEntry(str2, oleObject.ObjectData);
                                        this.Entries.Add(new NamedRange(StringTable.xjd(-301312186), str2));
                                    }
                                    else
                                    {
                                        // After a successful unpack, one folder record is added
                                        // whose path always ends with the fixed separator, which
                                        // is appended when missing.
                                        this.Entries.Add(new NamedRange(StringTable.xjd(-301400754), str2.EndsWith(StringTable.xjd(-301357307)) ? str2 : (str2 + StringTable.xjd(-301357307))));
                                    }
                                    // The preview image is written once per cebm() key, so OLE
                                    // objects sharing that key reuse one image entry.
                                    if (hashtable[oleObject.cebm()] == null)
                                    {
                                        this.WriteEntry(StringTable.xjd(-301312867) + oleObject.cebm().ToString(), oleObject.ImageData);
                                        this.Entries.Add(new NamedRange(StringTable.xjd(-301312772), StringTable.xjd(-301312867) + oleObject.cebm().ToString()));
                                        hashtable.Add(oleObject.cebm(), true);
                                    }
                                    break;
                                }

                            case Aspose.Cells.Drawing.MsoDrawingType.Button:
                                break;

                            // Only text boxes with a texture fill that holds image data produce an
                            // entry, named by cevh. These are not deduplicated, so two text boxes
                            // with the same cevh each write an entry.
                            case Aspose.Cells.Drawing.MsoDrawingType.TextBox:
                                {
                                    Aspose.Cells.Drawing.FillFormat format = shape.Fill;
                                    if (format.FillType == Aspose.Cells.Drawing.FillType.Texture)
                                    {
                                        Aspose.Cells.Drawing.TextureFill textureFill = format.TextureFill;
                                        if (textureFill.ImageData != null)
                                        {
                                            string path = textureFill.cevh;
                                            this.WriteEntry(path, format.ImageData);
                                            this.Entries.Add(new NamedRange(StringTable.xjd(-301380750), path));
                                        }
                                    }
                                    break;
                                }

                            case Aspose.Cells.Drawing.MsoDrawingType.Chart:
                                {
                                    // Each chart gets its own folder, named after its shape key,
                                    // with four records: three files in the folder and the folder
                                    // itself. The stub and the object entry are written here, and
                                    // ChartXmlWriter2 writes the chart's remaining XML.
                                    // WriteObjectEntry replaces the Writer field.
                                    string str4 = ConversionHelper.GetChartShapeKey((Aspose.Cells.Drawing.ChartShape) shape);
                                    string chartFolder = StringTable.xjd(-301430522) + str4;
                                    this.Entries.Add(new NamedRange(StringTable.xjd(-301400620), chartFolder + StringTable.xjd(-301329710)));
                                    this.Entries.Add(new NamedRange(StringTable.xjd(-301400620), chartFolder + StringTable.xjd(-301306872)));
                                    this.Entries.Add(new NamedRange(StringTable.xjd(-301400620), chartFolder + StringTable.xjd(-301306803)));
                                    this.Entries.Add(new NamedRange(StringTable.xjd(-301331563), chartFolder + StringTable.xjd(-301357307)));
                                    this.WriteObjectStub(chartFolder + StringTable.xjd(-301306872));
                                    this.WriteObjectEntry(chartFolder + StringTable.xjd(-301306803));
                                    new ChartXmlWriter2(this.Context, this.archiveStream, (Aspose.Cells.Drawing.ChartShape) shape, str4).WriteChart();
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Works like WriteContentXml, but with the flag true and without adding a record;
    /// WriteDrawings adds the record itself. It replaces the Writer field, so Writer no longer
    /// points at any earlier entry.
    /// </summary>
    internal void WriteObjectEntry(string entryName)
    {
        this.Writer = CreateXmlEntry(entryName, this.archiveStream, null);
        new DocumentPropertiesWriter2(this.Context).WriteAll(this.Writer, true);
        this.Writer.Flush();
    }

    /// <summary>
    /// Builds a small text document from fixed pieces around Context.bomx. It is written as raw
    /// UTF-8 bytes through WriteEntry, not through an XmlStreamWriter.
    /// </summary>
    private void WriteObjectStub(string entryName)
    {
        string str = StringTable.xjd(-301312984) + this.Context.bomx + StringTable.xjd(-301352431);
        string s = StringTable.xjd(-301313007) + str + StringTable.xjd(-301312750);
        this.WriteEntry(entryName, System.Text.Encoding.UTF8.GetBytes(s));
    }

    /// <summary>
    /// Returns false for null data or when cfcl rejects the bytes, and the caller then writes the
    /// raw bytes instead. Otherwise each inner entry is copied, with its timestamp, to folder,
    /// separator and inner name, and recorded. This covers entries for which vrh() is false and
    /// whose name differs from one fixed name. The two streams are closed only on this success
    /// path.
    /// </summary>
    private bool TryExtractPackage(string folder, byte[] data)
    {
        if (data == null)
        {
            return false;
        }
        System.IO.MemoryStream input = new System.IO.MemoryStream(data);
        if (!Aspose.Cells.FileFormatUtil.cfcl(input))
        {
            return false;
        }
        ZipArchive archive = ZipArchive.Open(input);
        System.Collections.IEnumerator enumerator = archive.GetEnumerator();
        while (enumerator.MoveNext())
        {
            ArchiveEntry entry = (ArchiveEntry) enumerator.Current;
            if (!entry.vrh() && (entry.vqz() != StringTable.xjd(-301405299)))
            {
                PackageEntryHelper.WriteEntryWithTimestamp(archive, entry, this.archiveStream, folder + StringTable.xjd(-301357307) + entry.vqz());
                this.Entries.Add(new NamedRange(StringTable.xjd(-301400620), folder + StringTable.xjd(-301357307) + entry.vqz()));
            }
        }
        input.Close();
        archive.Close();
        return true;
    }

    /// <summary>
    /// Null data creates no entry and writes nothing. Each entry gets the current local time, and
    /// Flush pushes the bytes into it before the next entry.
    /// </summary>
    private void WriteEntry(string entryName, byte[] data)
    {
        if (data != null)
        {
            this.archiveStream.CreateEntry(entryName).vqt(System.DateTime.Now);
            this.archiveStream.Write(data, 0, data.Length);
            this.archiveStream.Flush();
        }
    }

    /// <summary>
    /// The returned writer wraps the whole archive stream, so its output goes into whatever entry
    /// was created last. The caller must Flush before creating another entry. The comment argument
    /// is passed to the entry first, and the current time is set after it.
    /// </summary>
    internal static XmlStreamWriter CreateXmlEntry(string entryName, ArchiveEntryStream stream, string comment)
    {
        ArchiveEntry entry = stream.CreateEntry(entryName);
        entry.vqr(comment);
        entry.vqt(System.DateTime.Now);
        return new XmlStreamWriter(stream, System.Text.Encoding.UTF8);
    }

    internal void WriteCustomEntries()
    {
        // A null cisp or an empty bekw table writes nothing. Every value must be a byte array and
        // every key a string, or the casts throw. Hashtable enumeration order is not defined, so
        // these entries may appear in any order.
        System.Collections.Hashtable bekw = (this.workbook.cisp == null) ? null : this.workbook.cisp.bekw;
        if ((bekw != null) && (bekw.Count > 0))
        {
            foreach (System.Collections.DictionaryEntry entry in bekw)
            {
                byte[] buffer = (byte[]) entry.Value;
                this.archiveStream.CreateEntry((string) entry.Key).vqt(System.DateTime.Now);
                this.archiveStream.Write(buffer, 0, buffer.Length);
                NamedRange item = new NamedRange(StringTable.xjd(-301400620), (string) entry.Key);
                this.Entries.Add(item);
            }
        }
    }
}
