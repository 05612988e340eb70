/*
 * Turns the XML of a workbook's revision log into revision objects held by that log. ReadRevisions
 * walks the log's child elements, matches each qualified name against the names returned by
 * StringTable.xjd, and hands the element to one Read method. That method builds a revision from
 * the element's attributes and, for some kinds, from nested child elements, then returns it for
 * ReadRevisions to append through chmj.chjo. The revisionLog field is set in ReadRevisions and
 * read by every other Read method, so they are meant to run inside that call. A formula parser is
 * created on first need and reused.
 */
using Aspose.Cells;
using Aspose.Cells.Revisions;
using System;

internal sealed class RevisionReader
{
    /// <summary>
    /// Workbook whose Worksheets collection supplies styles, shared strings and formula settings to
    /// the readers below.
    /// </summary>
    [FieldFlag]
    private Workbook workbook;

    /// <summary>
    /// Created by InitFormulaParser the first time a formula has to be parsed into bytes, then
    /// reused for later formulas.
    /// </summary>
    private FormulaParser3 formulaParser;

    /// <summary>
    /// Set to true by ReadCellChangeValue when the formula settings keep a formula as text instead
    /// of parsing it. Nothing in this class resets it.
    /// </summary>
    internal bool hasUnparsedFormulas;

    /// <summary>
    /// Options passed in by the caller; only the adqc member is read here, when a shared string
    /// item is read.
    /// </summary>
    [FieldFlag]
    private ReaderOptions options;

    /// <summary>
    /// Log being filled. ReadRevisions assigns it, and every Read method passes its chmj member, or
    /// Revisions in ReadQueryTable, to the revision it creates.
    /// </summary>
    [FieldFlag]
    private RevisionLog revisionLog;

    /// <summary>
    /// Stores the workbook and options only. The revision log and the formula parser are supplied
    /// later.
    /// </summary>
    internal RevisionReader(Workbook workbook, ReaderOptions options) {
        this.options = options;
        this.workbook = workbook;
    }

    /// <summary>
    /// Builds the parser with the workbook's file format and sets IsFunctionCall to true and adrt
    /// to false before the first formula is parsed.
    /// </summary>
    private void InitFormulaParser() {
        formulaParser = new FormulaParser3(workbook, CellFlags2.None, false, this.workbook.FileFormat);
        formulaParser.IsFunctionCall = true;
        formulaParser.adrt = false;
    }

    /// <summary>
    /// Entry point. Reads every child element of the log element that the reader is on and appends
    /// one revision per child to revisionLog.chmj, in document order.
    /// </summary>
    internal void ReadRevisions(XmlTokenReader reader, RevisionLog revisionLog)
    {
        // Moves the reader to the log element so the empty check below tests that element and not
        // leading whitespace.
        reader.MoveToContent();
        // An empty log element holds no revisions. Returning here also leaves the revisionLog
        // field at its previous value.
        if (reader.IsEmptyElement()) {
            return;
        }
        // Must be set before any Read method runs, because each one builds its revision from
        // revisionLog.
        this.revisionLog = revisionLog;
        // Steps inside the log element. AdvanceToStart then stops on each child start element
        // until the log element's children run out.
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader)) {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301115780)) {
                revisionLog.chmj.chjo(ReadAutoFormat(reader));
            } else if (name == StringTable.xjd(-301117421)) {
                revisionLog.chmj.chjo(ReadCellChange(reader));
            } else if (name == StringTable.xjd(-301115415)) {
                revisionLog.chmj.chjo(ReadCustomView(reader));
            } else if (name == StringTable.xjd(-301115417)) {
                revisionLog.chmj.chjo(ReadDefinedName(reader));
            } else if (name == StringTable.xjd(-301115700)) {
                revisionLog.chmj.chjo(ReadInsertSheet(reader));
            } else if (name == StringTable.xjd(-301115798)) {
                revisionLog.chmj.chjo(ReadQueryTable(reader));
            } else if (name == StringTable.xjd(-301115719)) {
                revisionLog.chmj.chjo(ReadInsertDelete(reader));
            } else if (name == StringTable.xjd(-301115897)) {
                revisionLog.chmj.chjo(ReadMergeConflict(reader));
            } else if (name == StringTable.xjd(-301115822)) {
                revisionLog.chmj.chjo(ReadCellComment(reader));
            } else if (name == StringTable.xjd(-301115685)) {
                revisionLog.chmj.chjo(ReadFormat(reader));
            } else if (name == StringTable.xjd(-301115858)) {
                revisionLog.chmj.chjo(ReadRenameSheet(reader));
            } else if (name == StringTable.xjd(-301412028)) {
                revisionLog.chmj.chjo(ReadCellMove(reader));
            } else {
                revisionLog.chmj.chjo((Revision) new kar(this.revisionLog.chmj, reader.ToXmlString()));
            }
        }
    }

    /// <summary>
    /// Builds a RevisionRenameSheet from attributes only. Two attributes give the strings chnm and
    /// chnn, two give integers and two give booleans; any child content is skipped.
    /// </summary>
    internal Revision ReadRenameSheet(XmlTokenReader reader) {
        RevisionRenameSheet revisionRenameSheet = new RevisionRenameSheet(revisionLog.chmj);
        // Each attribute is matched by name, so attribute order does not matter. An unknown
        // attribute is ignored.
        if (reader.HasAttributes()) {
            while (reader.MoveToNextAttribute()) {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301115883)) {
                    revisionRenameSheet.chnm = reader.ReadValueString();
                } else if (name == StringTable.xjd(-301115877)) {
                    revisionRenameSheet.chnn = reader.ReadValueString();
                } else if (name == StringTable.xjd(-301383331)) {
                    revisionRenameSheet.chhk = reader.ReadValueInt(1);
                } else if (name == StringTable.xjd(-301130338)) {
                    revisionRenameSheet.chhl = reader.ReadValueInt(1);
                } else if (name == StringTable.xjd(-301117431)) {
                    revisionRenameSheet.chno = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301117440)) {
                    revisionRenameSheet.chnp = reader.ReadValueBool(false);
                }
            }
            // Called after the attribute loop so the following calls act on the element and not on
            // its last attribute. Every Read method repeats this step.
            reader.ResetToRoot();
        }
        // Moves past the element and its content, so ReadRevisions continues with the next
        // sibling.
        reader.SkipElementContent();
        return revisionRenameSheet;
    }

    /// <summary>
    /// Builds a RevisionQueryTable from attributes. One attribute is parsed as a cell area by
    /// CellArea.cbll, and two are read as integers. The constructor receives revisionLog.Revisions
    /// rather than chmj.
    /// </summary>
    internal Revision ReadQueryTable(XmlTokenReader reader) {
        RevisionQueryTable revisionQueryTable = new RevisionQueryTable(revisionLog.Revisions);
        if (reader.HasAttributes()) {
            while (reader.MoveToNextAttribute()) {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301281865)) {
                    revisionQueryTable.chnl = CellArea.cbll(reader.GetValue(), true);
                } else if (name == StringTable.xjd(-301115808)) {
                    revisionQueryTable.chnk = reader.ReadValueInt(1);
                } else if (name == StringTable.xjd(-301130338)) {
                    revisionQueryTable.chhl = reader.ReadValueInt(1);
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
        return revisionQueryTable;
    }

    /// <summary>
    /// Builds a RevisionInsertSheet from attributes only: one string, three integers and two
    /// booleans. Any child content is skipped.
    /// </summary>
    internal Revision ReadInsertSheet(XmlTokenReader reader) {
        RevisionInsertSheet revisionInsertSheet = new RevisionInsertSheet(revisionLog.chmj);
        if (reader.HasAttributes()) {
            while (reader.MoveToNextAttribute()) {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301357850)) {
                    revisionInsertSheet.chmc = reader.ReadValueString();
                } else if (name == StringTable.xjd(-301383331)) {
                    revisionInsertSheet.chhk = reader.ReadValueInt(1);
                } else if (name == StringTable.xjd(-301115846)) {
                    revisionInsertSheet.chme = reader.ReadValueInt(1);
                } else if (name == StringTable.xjd(-301130338)) {
                    revisionInsertSheet.chhl = reader.ReadValueInt(1);
                } else if (name == StringTable.xjd(-301117431)) {
                    revisionInsertSheet.chmd = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301117440)) {
                    revisionInsertSheet.chmf = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
        return revisionInsertSheet;
    }

    /// <summary>
    /// Reads an insert or delete revision. Its attributes set flags, a cell area and a value parsed
    /// by CellAreaParser.avpq. Its child elements hold further revisions that belong to this one.
    /// </summary>
    internal Revision ReadInsertDelete(XmlTokenReader reader) {
        RevisionInsertDelete revisionInsertDelete = new RevisionInsertDelete(revisionLog.chmj);
        if (reader.HasAttributes()) {
            while (reader.MoveToNextAttribute()) {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301115721)) {
                    revisionInsertDelete.chlw = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301281865)) {
                    revisionInsertDelete.chly = CellArea.cbll(reader.GetValue(), true);
                } else if (name == StringTable.xjd(-301383331)) {
                    revisionInsertDelete.chhk = reader.ReadValueInt(1);
                } else if (name == StringTable.xjd(-301117313)) {
                    revisionInsertDelete.chhl = reader.ReadValueInt(1);
                } else if (name == StringTable.xjd(-301117431)) {
                    revisionInsertDelete.chlx = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301117440)) {
                    revisionInsertDelete.chlz = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301121033)) {
                    // The attribute text is converted by CellAreaParser.avpq; ReadCellComment and
                    // ReadCustomView use the same conversion.
                    revisionInsertDelete.chlu = CellAreaParser.avpq(reader.GetValue());
                } else if (name == StringTable.xjd(-301075366)) {
                    revisionInsertDelete.chlv = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }
        // A self-closing element has no nested revisions, so the element is skipped and the
        // revision is returned with attributes only.
        if (reader.IsEmptyElement()) {
            reader.SkipElementContent();
            return revisionInsertDelete;
        }
        reader.Read();
        // Nested cell changes, formats and range moves go into this revision's own Revisions
        // collection, not into the log's. Each child is still built by the same reader that
        // ReadRevisions uses.
        while (DocumentHelpers.AdvanceToStart(reader)) {
            string name = reader.GetQualifiedName();
            if (name == StringTable.xjd(-301117421)) {
                revisionInsertDelete.Revisions.chjo(ReadCellChange(reader));
            } else if (name == StringTable.xjd(-301115685)) {
                revisionInsertDelete.Revisions.chjo(ReadFormat(reader));
            } else if (name == StringTable.xjd(-301117143)) {
                revisionInsertDelete.Revisions.chjo(ReadRangeMove(reader));
            } else {
                // Any other child is skipped whole, so a child with an unknown name never ends the
                // loop early.
                reader.SkipElementContent();
            }
        }
        return revisionInsertDelete;
    }

    /// <summary>
    /// Reads a range move as a CellRevision. Four boolean attributes and a MergeFlags value are
    /// gathered into locals and combined only after every attribute has been read.
    /// </summary>
    internal Revision ReadRangeMove(XmlTokenReader reader) {
        string text;
        CellRevision cellRevision = new CellRevision(this.revisionLog.chmj);
        bool firstFlag = false;
        bool secondFlag = false;
        bool thirdFlag = false;
        bool fourthFlag = false;
        // Used when the element has no merge attribute. Otherwise CellAreaParser.avpp replaces it
        // with the parsed attribute text.
        MergeFlags mergeFlags = MergeFlags.cvcd;
        if (reader.HasAttributes()) {
            while (reader.MoveToNextAttribute()) {
                text = reader.GetQualifiedName();
                if (text == StringTable.xjd(-301117068)) {
                    secondFlag = reader.ReadValueBool(false);
                } else if (text == StringTable.xjd(-301425738)) {
                    fourthFlag = reader.ReadValueBool(false);
                } else if (text == StringTable.xjd(-301117109)) {
                    cellRevision.Text = reader.ReadValueString();
                } else if (text == StringTable.xjd(-301117118)) {
                    cellRevision.Area = CellArea.cbll(reader.GetValue(), true);
                } else if (text == StringTable.xjd(-301418291)) {
                    mergeFlags = CellAreaParser.avpp(reader.GetValue());
                } else if (text == StringTable.xjd(-301273720)) {
                    cellRevision.Id = reader.ReadValueInt(1);
                } else if (text == StringTable.xjd(-301117092)) {
                    cellRevision.IsMarked = reader.ReadValueBool(false);
                } else if (text == "r") {
                    cellRevision.SetCellName(reader.ReadValueString());
                } else if (text == StringTable.xjd(-301117088)) {
                    firstFlag = reader.ReadValueBool(false);
                } else if (text == StringTable.xjd(-301117313)) {
                    cellRevision.Index = reader.ReadValueInt(1);
                } else if (text == "v") {
                    thirdFlag = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }
        // Runs after the attribute loop, so all four flags and the merge flags are known and their
        // order in the XML does not matter. A missing attribute leaves its flag false.
        cellRevision.EncodeFlags(firstFlag, secondFlag, thirdFlag, fourthFlag, mergeFlags);
        reader.SkipElementContent();
        return cellRevision;
    }

    /// <summary>
    /// Reads a cell move revision. Two string attributes go through the setter methods chjk and
    /// chjj rather than through fields. Child elements add nested revisions to the collection
    /// returned by chjl.
    /// </summary>
    internal Revision ReadCellMove(XmlTokenReader reader) {
        RevisionCellMove revisionCellMove = new RevisionCellMove(revisionLog.chmj);
        if (reader.HasAttributes()) {
            while (reader.MoveToNextAttribute()) {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301117125)) {
                    revisionCellMove.chjk(reader.ReadValueString());
                } else if (name == StringTable.xjd(-301383331)) {
                    revisionCellMove.chhk = reader.ReadValueInt(1);
                } else if (name == StringTable.xjd(-301130338)) {
                    revisionCellMove.chhl = reader.ReadValueInt(1);
                } else if (name == StringTable.xjd(-301425494)) {
                    revisionCellMove.chjj(reader.ReadValueString());
                } else if (name == StringTable.xjd(-301116969)) {
                    revisionCellMove.chjg = reader.ReadValueInt(1);
                } else if (name == StringTable.xjd(-301117440)) {
                    revisionCellMove.chjh = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301117431)) {
                    revisionCellMove.chjf = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }
        // A self-closing element carries no nested revisions and is returned after its attributes
        // are applied.
        if (reader.IsEmptyElement()) {
            reader.SkipElementContent();
            return revisionCellMove;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader)) {
            string childName = reader.GetQualifiedName();
            if (childName == StringTable.xjd(-301117421)) {
                // The nested collection is fetched again for each child, and each child is built
                // with the same readers that ReadInsertDelete uses.
                revisionCellMove.chjl().chjo(ReadCellChange(reader));
            } else if (childName == StringTable.xjd(-301115685)) {
                revisionCellMove.chjl().chjo(ReadFormat(reader));
            } else if (childName == StringTable.xjd(-301117143)) {
                revisionCellMove.chjl().chjo(ReadRangeMove(reader));
            } else {
                reader.SkipElementContent();
            }
        }
        return revisionCellMove;
    }

    /// <summary>
    /// Reads a cell change revision. Its attributes are flags and integers; its children are two
    /// cell values and two styles, and each child kind has its own field.
    /// </summary>
    internal Revision ReadCellChange(XmlTokenReader reader) {
        RevisionCellChange revisionCellChange = new RevisionCellChange(revisionLog.chmj);
        if (reader.HasAttributes()) {
            while (reader.MoveToNextAttribute()) {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301117342)) {
                    revisionCellChange.chhz = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301117040)) {
                    revisionCellChange.chib = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301118764)) {
                    revisionCellChange.chic = reader.ReadValueInt(0);
                } else if (name == StringTable.xjd(-301117323)) {
                    revisionCellChange.chia = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301117020)) {
                    revisionCellChange.chid = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301116998)) {
                    revisionCellChange.chie = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301117011)) {
                    revisionCellChange.chif = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301117356)) {
                    revisionCellChange.chig = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301117431)) {
                    revisionCellChange.chih = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301383331)) {
                    revisionCellChange.chhk = reader.ReadValueInt(1);
                } else if (name == StringTable.xjd(-301457276)) {
                    revisionCellChange.chii = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301117313)) {
                    revisionCellChange.chhl = reader.ReadValueInt(1);
                } else if (name == StringTable.xjd(-301117440)) {
                    revisionCellChange.chij = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301117352)) {
                    revisionCellChange.chik = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }
        // Without child elements the change has no values or styles, so chim, chil, chio and chin
        // stay unset.
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return revisionCellChange;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            // Two different child names are both read by ReadCellChangeValue. Each result lands in
            // its own field, and each call also writes the cell position into the parent change.
            if (name == StringTable.xjd(-301116941))
            {
                revisionCellChange.chim = this.ReadCellChangeValue(reader, revisionCellChange);
            }
            else if (name == StringTable.xjd(-301455032))
            {
                revisionCellChange.chil = this.ReadCellChangeValue(reader, revisionCellChange);
            }
            else if (name == StringTable.xjd(-301116950))
            {
                // Both style children go through ReadStyle with isNew set to false. An empty style
                // element gives null.
                revisionCellChange.chio = this.ReadStyle(reader, false);
            }
            else if (name == StringTable.xjd(-301117323))
            {
                revisionCellChange.chin = this.ReadStyle(reader, false);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        return revisionCellChange;
    }

    /// <summary>
    /// Builds a CellRecord4 from a value element. bwad holds the value kind and bwae the value.
    /// When the element has formula text, the plain value becomes the cached result of a
    /// FormulaCell and the record is turned into a formula record.
    /// </summary>
    internal CellRecord4 ReadCellChangeValue(XmlTokenReader reader, RevisionCellChange revisionCellChange) {
        CellRecord4 cellRecord = new CellRecord4();
        // The default type string equals the one tested first below. Without a type attribute, the
        // read text is converted by EnumStringConverter.adbd and stored with kind eduy.
        string valueType = StringTable.xjd(-301110655);
        // Stays 0 if no cell-position attribute is present, so a formula cell built later is
        // placed at row 0.
        int row = 0;
        object obj = null;
        string formula = null;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301117011))
                {
                    cellRecord.bwaf = reader.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301432573))
                {
                    int column;
                    // The cell name gives a row and a column. The column is stored in the record,
                    // and both are copied to the parent change as chhx and chhy. The column is
                    // narrowed to short in both places.
                    CellsHelper.CellNameToIndex(reader.GetValue(), out row, out column);
                    cellRecord.bwab = (short)column;
                    revisionCellChange.chhx = row;
                    revisionCellChange.chhy = (short)column;
                }
                else if (name == StringTable.xjd(-301457276))
                {
                    cellRecord.bwac = reader.ReadValueInt(1);
                }
                else if (name == StringTable.xjd(-301371552))
                {
                    valueType = reader.ReadValueString();
                }
            }

            reader.ResetToRoot();
        }
        // A self-closing value element carries no text or formula, so only the attribute-derived
        // fields are returned.
        if (reader.IsEmptyElement()) {
            reader.SkipElementContent();
            return cellRecord;
        }
        reader.Read();
        obj = null;
        formula = null;
        // Among the children, formula text and the value are collected. For value children a later
        // one overwrites obj, and any other child is skipped.
        while (DocumentHelpers.AdvanceToStart(reader)) {
            if (reader.GetQualifiedName() == StringTable.xjd(-301285976)) {
                reader.GetAttributeValue(StringTable.xjd(-301371552), null);
                formula = reader.ReadElementText();
                continue;
            }
            if (reader.GetQualifiedName() == StringTable.xjd(-301452720)) {
                // The text mode is switched only while the value text is read and then set back to
                // fcnp. If the reader is then on a node of kind feqs, that node is skipped.
                reader.SetTextMode(ReaderFlag.fcno);
                obj = reader.ReadElementText();
                reader.SetTextMode(ReaderFlag.fcnp);
                if (reader.GetNodeType() == NodeKind2.feqs) {
                    reader.SkipElementContent();
                }
                continue;
            }
            if (reader.GetQualifiedName() == StringTable.xjd(-301411579)) {
                // The shared-item reader may return a CellText rather than a plain string. The
                // string-type branch below checks for that case.
                obj = SharedStringReader.ReadSharedItem(reader, workbook.Worksheets, options.adqc, false);
                continue;
            }
            reader.SkipElementContent();
        }
        // With no value child, bwad and bwae keep their defaults. A formula can still be attached
        // below.
        if (obj != null) {
            if (valueType == StringTable.xjd(-301110655))
            {
                cellRecord.bwad = ValueKind5.eduy;
                cellRecord.bwae = EnumStringConverter.adbd((string)obj);
            }
            else if (valueType == StringTable.xjd(-301457276))
            {
                cellRecord.bwad = ValueKind5.edva;
                // The value text is converted by adbk and then passed to the worksheets' cjbz.umq,
                // whose result becomes the value.
                cellRecord.bwae = workbook.Worksheets.cjbz.umq(EnumStringConverter.adbk((string)obj));
            }
            else if (valueType == StringTable.xjd(-301130243) || valueType == StringTable.xjd(-301116953))
            {
                // Two type strings share this branch. A CellText from a shared item is kept as it
                // is, and plain text is wrapped in a new CellText with 1 as its second argument.
                cellRecord.bwad = ValueKind5.edva;
                if (obj is CellText)
                {
                    cellRecord.bwae = obj;
                }
                else
                {
                    cellRecord.bwae = new CellText((string)obj, 1);
                }
            }
            else if (valueType == StringTable.xjd(-301416139))
            {
                // agsl returns null for text it does not know as an error, and that text is then
                // kept as ordinary text. A known error is stored as the result of agso with kind
                // edqw.
                ErrorValue errorValue = ErrorValue.agsl((string)obj);
                if (errorValue == null)
                {
                    cellRecord.bwad = ValueKind5.edva;
                    cellRecord.bwae = new CellText((string)obj, 1);
                }
                else
                {
                    cellRecord.bwad = ValueKind5.edqw;
                    cellRecord.bwae = errorValue.agso();
                }
            }
            else if (valueType == StringTable.xjd(-301371544))
            {
                // The value text is turned into a boolean by IsTrueFlag and stored with kind edka.
                // A type string matched by no branch leaves the record without a value.
                cellRecord.bwad = ValueKind5.edka;
                cellRecord.bwae = EnumStringConverter.IsTrueFlag((string)obj);
            }
        }
        // When a formula was read, the record changes into a formula record: the value read above
        // becomes the formula's cached value.
        if (formula != null) {
            FormulaCell formulaCell = null;
            // When cfkm returns false the formula is parsed to bytes now, otherwise it is stored
            // as encoded text, marked by avdh(true) and flagged through hasUnparsedFormulas.
            if (!workbook.cirt.FormulaSettings.cfkm()) {
                if (formulaParser == null) {
                    InitFormulaParser();
                }
                byte[] array = formulaParser.ParseFormulaToBytes(formula);
                // If parsing yields null no FormulaCell is made, and the record keeps its plain
                // value with the formula text dropped.
                if (array != null) {
                    formulaCell = new FormulaCell(row, (int)cellRecord.bwab, array);
                }
            }
            else {
                hasUnparsedFormulas = true;
                formulaCell = new FormulaCell(row, (int)cellRecord.bwab, FormulaTextHelper.EncodeFormulaBytes(formula, false, false, false));
                formulaCell.avdh(true);
            }
            if (formulaCell != null) {
                formulaCell.avcz = cellRecord.bwad;
                // Text values are stored as their plain string, so a CellText's Text is copied out
                // instead of the CellText object.
                if (cellRecord.bwad == ValueKind5.edva) {
                    formulaCell.avda = ((CellText)cellRecord.bwae).Text;
                }
                else {
                    formulaCell.avda = cellRecord.bwae;
                }
                // Last step: the record kind becomes edzu and the FormulaCell replaces the value
                // as bwae.
                cellRecord.bwad = ValueKind5.edzu;
                cellRecord.bwae = formulaCell;
            }
        }
        return cellRecord;
    }

    /// <summary>
    /// Returns null for an empty element. Otherwise it returns a holder whose new Style, bound to
    /// the workbook's worksheets, gets the differential format read from the element. isNew does
    /// not affect the result.
    /// </summary>
    internal StyleHolder ReadStyle(XmlTokenReader reader, bool isNew) {
        if (reader.IsEmptyElement()) {
            reader.SkipElementContent();
            return null;
        }
        StyleHolder styleHolder = new StyleHolder();
        styleHolder.Style = new Style(workbook.Worksheets);
        SheetLoader3.ApplyDifferentialStyle(styleHolder.Style, StylesReader.ReadDifferentialFormat(workbook.Worksheets, reader));
        return styleHolder;
    }

    /// <summary>
    /// Builds a RevisionMergeConflict from two integer and two boolean attributes; child content is
    /// skipped.
    /// </summary>
    internal Revision ReadMergeConflict(XmlTokenReader reader) {
        RevisionMergeConflict revisionMergeConflict = new RevisionMergeConflict(this.revisionLog.chmj);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute()) {
                string text = reader.GetQualifiedName();
                if (text == StringTable.xjd(-301117431))
                {
                    revisionMergeConflict.chni = reader.ReadValueBool(false);
                }
                else if (text == StringTable.xjd(-301383331))
                {
                    revisionMergeConflict.chhk = reader.ReadValueInt(1);
                }
                else if (text == StringTable.xjd(-301130338))
                {
                    revisionMergeConflict.chhl = reader.ReadValueInt(1);
                }
                else if (text == StringTable.xjd(-301117440))
                {
                    revisionMergeConflict.chnj = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
        return revisionMergeConflict;
    }

    /// <summary>
    /// Builds a RevisionCellComment from attributes only. The cell area goes through
    /// CellAreaParser.avpq, one string is set through chjc, and a GUID attribute is stored as its
    /// 16-byte array.
    /// </summary>
    internal Revision ReadCellComment(XmlTokenReader reader) {
        RevisionCellComment revisionCellComment = new RevisionCellComment(revisionLog.chmj);
        if (reader.HasAttributes()) {
            while (reader.MoveToNextAttribute()) {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301121033)) {
                    revisionCellComment.chir = CellAreaParser.avpq(reader.GetValue());
                } else if (name == StringTable.xjd(-301117431)) {
                    revisionCellComment.chis = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301122519)) {
                    revisionCellComment.chjc(reader.ReadValueString());
                } else if (name == StringTable.xjd(-301401172)) {
                    revisionCellComment.CellName = reader.ReadValueString();
                } else if (name == StringTable.xjd(-301123371)) {
                    revisionCellComment.chiu = reader.ReadValueGuid().ToByteArray();
                } else if (name == StringTable.xjd(-301115484)) {
                    revisionCellComment.chiy = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301115468)) {
                    revisionCellComment.chix = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301115399)) {
                    revisionCellComment.chiz = reader.ReadValueInt(0);
                } else if (name == StringTable.xjd(-301115458)) {
                    revisionCellComment.chja = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301115511)) {
                    revisionCellComment.chjb = reader.ReadValueInt(0);
                } else if (name == StringTable.xjd(-301130338)) {
                    revisionCellComment.chhl = reader.ReadValueInt(1);
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
        return revisionCellComment;
    }

    /// <summary>
    /// Builds a RevisionAutoFormat from attributes. Boolean attributes are passed to setter
    /// methods, and three different attribute names are all passed to chht. An integer, a cell area
    /// and chhl are stored in fields.
    /// </summary>
    internal Revision ReadAutoFormat(XmlTokenReader reader)
    {
        RevisionAutoFormat revisionAutoFormat = new RevisionAutoFormat(revisionLog.chmj);
        if (reader.HasAttributes()) {
            while (reader.MoveToNextAttribute())
            {
                string text = reader.GetQualifiedName();
                if (text == StringTable.xjd(-301115153))
                {
                    revisionAutoFormat.chhu(reader.ReadValueBool(false));
                }
                else if (text == StringTable.xjd(-301115264))
                {
                    revisionAutoFormat.chht(reader.ReadValueBool(false));
                }
                else if (text == StringTable.xjd(-301115355))
                {
                    revisionAutoFormat.chht(reader.ReadValueBool(false));
                }
                else if (text == StringTable.xjd(-301115178))
                {
                    revisionAutoFormat.chhs(reader.ReadValueBool(false));
                }
                else if (text == StringTable.xjd(-301115329))
                {
                    revisionAutoFormat.chhv(reader.ReadValueBool(false));
                }
                else if (text == StringTable.xjd(-301146994))
                {
                    revisionAutoFormat.chht(reader.ReadValueBool(false));
                }
                else if (text == StringTable.xjd(-301146904))
                {
                    revisionAutoFormat.chhp = reader.ReadValueInt(1);
                }
                else if (text == StringTable.xjd(-301281865))
                {
                    revisionAutoFormat.chhq = CellArea.cbll(reader.GetValue(), true);
                }
                else if (text == StringTable.xjd(-301130338))
                {
                    revisionAutoFormat.chhl = reader.ReadValueInt(1);
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
        return revisionAutoFormat;
    }

    /// <summary>
    /// Reads a defined-name revision. Its many attributes become strings, booleans and integers;
    /// some integers are narrowed to byte and passed to setter methods. Its children carry formula
    /// text and raw XML.
    /// </summary>
    internal Revision ReadDefinedName(XmlTokenReader reader) {
        RevisionDefinedName revisionDefinedName = new RevisionDefinedName(revisionLog.chmj);
        if (reader.HasAttributes()) {
            while (reader.MoveToNextAttribute()) {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301122550)) {
                    revisionDefinedName.chjx = reader.ReadValueString();
                } else if (name == StringTable.xjd(-301116231)) {
                    revisionDefinedName.chjz = reader.ReadValueString();
                } else if (name == StringTable.xjd(-301115454)) {
                    revisionDefinedName.chkf = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301424802)) {
                    revisionDefinedName.chkb = reader.ReadValueString();
                } else if (name == StringTable.xjd(-301096136)) {
                    revisionDefinedName.chki = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301115609)) {
                    // The int attribute is cast to byte, so a value above 255 keeps only its low 8
                    // bits, for example 300 becomes 44.
                    revisionDefinedName.chkw((byte)reader.ReadValueInt(0));
                } else if (name == StringTable.xjd(-301116281)) {
                    revisionDefinedName.chkd = reader.ReadValueString();
                } else if (name == StringTable.xjd(-301208464)) {
                    revisionDefinedName.chkm = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301115427)) {
                    revisionDefinedName.chko = reader.ReadValueInt(0);
                } else if (name == StringTable.xjd(-301357850)) {
                    revisionDefinedName.chkp = reader.ReadValueString();
                } else if (name == StringTable.xjd(-301116221)) {
                    revisionDefinedName.chjy = reader.ReadValueString();
                } else if (name == StringTable.xjd(-301116248)) {
                    revisionDefinedName.chka = reader.ReadValueString();
                } else if (name == StringTable.xjd(-301116260)) {
                    revisionDefinedName.chkc = reader.ReadValueString();
                } else if (name == StringTable.xjd(-301115599)) {
                    revisionDefinedName.chkj = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301115639)) {
                    revisionDefinedName.chkx((byte)reader.ReadValueInt(0));
                } else if (name == StringTable.xjd(-301116164)) {
                    revisionDefinedName.chke = reader.ReadValueString();
                } else if (name == StringTable.xjd(-301115575)) {
                    revisionDefinedName.chkn = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301115546)) {
                    revisionDefinedName.chkz((byte)reader.ReadValueInt(0));
                } else if (name == StringTable.xjd(-301116194)) {
                    revisionDefinedName.chkt = reader.ReadValueString();
                } else if (name == StringTable.xjd(-301117431)) {
                    revisionDefinedName.chku = reader.ReadValueBool(false);
                } else if (name == StringTable.xjd(-301383331)) {
                    revisionDefinedName.chhk = reader.ReadValueInt(1);
                } else if (name == StringTable.xjd(-301115536)) {
                    revisionDefinedName.chky((byte)reader.ReadValueInt(0));
                } else if (name == StringTable.xjd(-301116178)) {
                    revisionDefinedName.chks = reader.ReadValueString();
                } else if (name == StringTable.xjd(-301117440)) {
                    revisionDefinedName.chkv = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement()) {
            reader.SkipElementContent();
            return revisionDefinedName;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader)) {
            string value = reader.GetQualifiedName();
            if (value == StringTable.xjd(-301334521))
            {
                // The element text is prefixed with a fixed string from StringTable before going
                // to the string overload of chkx. chkw below is handled the same way.
                revisionDefinedName.chkx(StringTable.xjd(-301352423) + reader.ReadElementText());
            }
            else if (value == StringTable.xjd(-301116366))
            {
                revisionDefinedName.chkw(StringTable.xjd(-301352423) + reader.ReadElementText());
            }
            else if (value == StringTable.xjd(-301125070))
            {
                // This child is not parsed. Its whole XML is kept as a string in chjw, as
                // ReadFormat does with chli.
                revisionDefinedName.chjw = reader.ToXmlString();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        return revisionDefinedName;
    }

    /// <summary>
    /// Reads a format revision. Attributes set integers, booleans and a list that adaz fills in
    /// place. Children supply a differential style and raw XML.
    /// </summary>
    internal Revision ReadFormat(XmlTokenReader reader) {
        RevisionFormat revisionFormat = new RevisionFormat(revisionLog.chmj);
        if (reader.HasAttributes()) {
            while (reader.MoveToNextAttribute())
            {
                string text = reader.GetQualifiedName();
                if (text == StringTable.xjd(-301324431)) {
                    revisionFormat.chld = reader.ReadValueInt(1);
                } else if (text == StringTable.xjd(-301457276)) {
                    revisionFormat.chle = reader.ReadValueBool(false);
                } else if (text == StringTable.xjd(-301115696)) {
                    // adaz gets the existing chlf object and fills it from the attribute text; no
                    // new object is assigned.
                    EnumStringConverter.adaz(reader.GetValue(), revisionFormat.chlf);
                } else if (text == StringTable.xjd(-301130338)) {
                    // Stored one less than the attribute value, for example 3 becomes 2. Other
                    // readers store this attribute as read.
                    revisionFormat.chhl = reader.ReadValueInt(1) - 1;
                } else if (text == StringTable.xjd(-301266941)) {
                    revisionFormat.chlg = reader.ReadValueInt(0);
                } else if (text == StringTable.xjd(-301117352)) {
                    revisionFormat.chlh = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return revisionFormat;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            // The style child is applied to a new Style the same way ReadStyle does it, but
            // without ReadStyle's empty-element check.
            if (name == StringTable.xjd(-301117342))
            {
                revisionFormat.chlc = new StyleHolder();
                revisionFormat.chlc.Style = new Style(workbook.Worksheets);
                SheetLoader3.ApplyDifferentialStyle(revisionFormat.chlc.Style, StylesReader.ReadDifferentialFormat(workbook.Worksheets, reader));
            }
            else if (name == StringTable.xjd(-301125070))
            {
                revisionFormat.chli = reader.ToXmlString();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        return revisionFormat;
    }

    /// <summary>
    /// Builds a RevisionCustomView from a GUID attribute, stored as its 16-byte array, and an area
    /// parsed by CellAreaParser.avpq. Child content is skipped.
    /// </summary>
    internal Revision ReadCustomView(XmlTokenReader reader) {
        RevisionCustomView revisionCustomView = new RevisionCustomView(revisionLog.chmj);
        if (reader.HasAttributes()) {
            while (reader.MoveToNextAttribute()) {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301123371))
                {
                    revisionCustomView.chjp = reader.ReadValueGuid().ToByteArray();
                }
                else if (name == StringTable.xjd(-301121033))
                {
                    revisionCustomView.chjq = CellAreaParser.avpq(reader.GetValue());
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
        return revisionCustomView;
    }
}
