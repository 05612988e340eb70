/*
 * Serializes a workbook's revision log into XML. WriteRevisionLog opens a body element carrying
 * the column and row structure strings and walks the revision collection. Each revision is
 * dispatched to a type-specific WriteRevision overload that emits one element with its attributes,
 * followed by any child elements. Cell changes go through WriteCell, which picks a datatype and
 * value representation from the cell's value kind, and through WriteContent and WriteStyle for
 * rich content and styles. The StylesPartWriter passed at construction serves all style output.
 * The FormatOptions used to render formulas is built on the first formula cell and reused for the
 * rest of the write.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Aspose.Cells;
using Aspose.Cells.Revisions;

internal sealed class RevisionLogPartWriter : PartWriterBase
{
	/// <summary>
	/// Export state shared with the rest of the save. camw is the Workbook used for the skip check,
	/// formula options, number formatting and rich content; caor supplies the column and row
	/// structure strings; caoi supplies the Excel-restriction setting.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private ExportContext7 context;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private StylesPartWriter stylesWriter;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private RevisionLog revisionLog;

	/// <summary>
	/// Stays null until WriteCell meets the first formula cell, which triggers CreateFormatOptions.
	/// Every later formula written by this writer reuses the same instance.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private FormatOptions formatOptions;

	internal RevisionLogPartWriter(ExportContext7 exportContext, StylesPartWriter styles, RevisionLog log)
	{
		context = exportContext;
		revisionLog = log;
		stylesWriter = styles;
	}

	/// <summary>
	/// Builds formula-rendering options from the workbook and its own FileFormat, then turns adrt
	/// off and pfo on. Both settings are in place before avde first uses these options.
	/// </summary>
	private void CreateFormatOptions()
	{
		formatOptions = new FormatOptions(context.camw, CellFlags2.None, false, context.camw.FileFormat);
		formatOptions.adrt = false;
		formatOptions.pfo(true);
	}

	[SpecialName]
	internal override int RecordType()
	{
		return 91;
	}

	/// <summary>
	/// Writes nothing at all when context.camw.cisg.aocx() is true. Otherwise it emits one body
	/// element whose two structure attributes precede all revision children, closes it, and
	/// flushes, so the part is complete on return.
	/// </summary>
	internal override void WriteRevisionLog(XmlStreamWriter writer)
	{
		if (context.camw.cisg.aocx())
		{
			return;
		}
		writer.WriteSimpleElement("body");
		writer.WriteEscapedAttribute("colstruct", context.caor.abjl());
		writer.WriteEscapedAttribute("rowstruct", context.caor.abjk());
		WriteRevisions(writer, revisionLog.chmj);
		writer.WriteFullEndElement();
		writer.Flush();
	}

	/// <summary>
	/// Dispatches on Revision.Type and casts to the matching subclass, so overload resolution picks
	/// the right WriteRevision. A type with no case here is skipped and leaves no element. Undo
	/// maps to CellRevision, the same undoinfo writer used for undo data nested in moves and
	/// insert/delete revisions.
	/// </summary>
	private void WriteRevisions(XmlStreamWriter writer, RevisionCollection revisions)
	{
		foreach (Revision revision in revisions)
		{
			switch (revision.Type)
			{
			case RevisionType.CustomView:
				WriteRevision(writer, (RevisionCustomView)revision);
				break;
			case RevisionType.DefinedName:
				WriteRevision(writer, (RevisionDefinedName)revision);
				break;
			case RevisionType.ChangeCells:
				WriteRevision(writer, (RevisionCellChange)revision);
				break;
			case RevisionType.AutoFormat:
				WriteRevision(writer, (RevisionAutoFormat)revision);
				break;
			case RevisionType.MergeConflict:
				WriteRevision(writer, (RevisionMergeConflict)revision);
				break;
			case RevisionType.Comment:
				WriteRevision(writer, (RevisionCellComment)revision);
				break;
			case RevisionType.Format:
				WriteRevision(writer, (RevisionFormat)revision);
				break;
			case RevisionType.InsertSheet:
				WriteRevision(writer, (RevisionInsertSheet)revision);
				break;
			case RevisionType.MoveCells:
				WriteRevision(writer, (RevisionCellMove)revision);
				break;
			case RevisionType.Undo:
				WriteRevision(writer, (CellRevision)revision);
				break;
			case RevisionType.QueryTable:
				WriteRevision(writer, (RevisionQueryTable)revision);
				break;
			case RevisionType.InsertDelete:
				WriteRevision(writer, (RevisionInsertDelete)revision);
				break;
			case RevisionType.RenameSheet:
				WriteRevision(writer, (RevisionRenameSheet)revision);
				break;
			}
		}
	}

	/// <summary>
	/// Writes a change element. The sheet and row attributes are always present, each boolean flag
	/// appears as "1" only when set, and outputcol appears only when nonzero. All attributes
	/// precede the newcell, oldcell and style children, because they belong to the still-open
	/// change element. An old value is always written: when no old cell is stored, a bare oldcell
	/// naming the cell from chhx and chhy stands in.
	/// </summary>
	private void WriteRevision(XmlStreamWriter writer, RevisionCellChange change)
	{
		writer.WriteSimpleElement("change");
		if (change.chih)
		{
			writer.WriteEscapedAttribute("actioncode", "1");
		}
		writer.WriteEscapedAttribute("sheet", EnumStringConverter.adba(change.chhk));
		if (change.chij)
		{
			writer.WriteEscapedAttribute("action", "1");
		}
		writer.WriteEscapedAttribute("row", EnumStringConverter.adba(change.chhl));
		if (change.chia)
		{
			writer.WriteEscapedAttribute("mustcalc", "1");
		}
		if (change.chhz)
		{
			writer.WriteEscapedAttribute("notincluded", "1");
		}
		if (change.chik)
		{
			writer.WriteEscapedAttribute("overwritten", "1");
		}
		if (change.chii)
		{
			writer.WriteEscapedAttribute("protected", "1");
		}
		if (change.chic != 0)
		{
			writer.WriteEscapedAttribute("outputcol", EnumStringConverter.adba(change.chic));
		}
		if (change.chig)
		{
			writer.WriteEscapedAttribute("preserved", "1");
		}
		if (change.chie)
		{
			writer.WriteEscapedAttribute("endpreserved", "1");
		}
		if (change.chif)
		{
			writer.WriteEscapedAttribute("rejected", "1");
		}
		if (change.chid)
		{
			writer.WriteEscapedAttribute("accepted", "1");
		}
		if (change.chib)
		{
			writer.WriteEscapedAttribute("undone", "1");
		}
		Cells cells = change.Worksheet.Cells;
		if (change.chil != null)
		{
			// Both cells use chhx as their row; each record supplies its own column through bwab
			// inside WriteCell.
			WriteCell(writer, change.chhx, change.chil, "newcell", cells);
		}
		if (change.chim != null)
		{
			WriteCell(writer, change.chhx, change.chim, "oldcell", cells);
		}
		else
		{
			writer.WriteSimpleElement("oldcell");
			writer.WriteEscapedAttribute("text", CellsHelper.CellIndexToName(change.chhx, change.chhy));
			writer.WriteFullEndElement();
		}
		// The chin style is written under an element named mustcalc, the same name as the
		// attribute above; chio goes under before.
		if (change.chin != null)
		{
			WriteStyle(writer, change.chin, "mustcalc");
		}
		if (change.chio != null)
		{
			WriteStyle(writer, change.chio, "before");
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes one cell as elementName, with its cell name built from row and bwab. The datatype and
	/// string value are chosen from the value kind bwad: formula cells use their cached result kind
	/// avcz and value avda, and other kinds use bwae directly. float is the default datatype and is
	/// never written, so a plain double yields no datatype attribute, only a text child.
	/// </summary>
	private void WriteCell(XmlStreamWriter writer, int row, CellRecord4 cell, string elementName, Cells cells)
	{
		writer.WriteSimpleElement(elementName);
		writer.WriteEscapedAttribute("text", CellsHelper.CellIndexToName(row, cell.bwab));
		// The protected attribute is omitted for -1 and for 15; any other value, for example 7, is
		// written as its number.
		if (cell.bwac != -1 && cell.bwac != 15)
		{
			writer.WriteEscapedAttribute("protected", EnumStringConverter.adba(cell.bwac));
		}
		string value;
		string dataType = null;
		value = null;
		FormulaCell formula;
		CellText cellText = null;
		bool isFlagged = false;
		bool preserveSpace = false;
		FormulaCell formulaCell;
		string formulaText;
		switch (cell.bwad)
		{
		case ValueKind5.Formula:
			formula = (FormulaCell)cell.bwae;
			switch (formula.avcz)
			{
			case ValueKind5.String:
				dataType = "text";
				value = (string)formula.avda;
				// Leading or trailing whitespace in a cached string result turns on
				// space="preserve" for the text element written later.
				if (!string.IsNullOrEmpty(value) && EnumStringConverter.HasSurroundingWhitespace(value))
				{
					preserveSpace = true;
				}
				break;
			case ValueKind5.Double:
				dataType = "float";
				// Doubles are rendered with the workbook's SignificantDigitsType, so the digit
				// count in the output follows that setting.
				value = NumberFormatter.aped((double)formula.avda, context.camw.Settings.SignificantDigitsType);
				break;
			case ValueKind5.Integer:
				dataType = "float";
				value = NumberCodec2.DecodeString((int)formula.avda);
				break;
			case ValueKind5.Boolean:
				dataType = "boolean";
				value = (((bool)formula.avda) ? "1" : "0");
				break;
			case ValueKind5.Error:
				dataType = "error";
				value = CellRecord4.bwag((byte)formula.avda);
				break;
			// A rich-value result is labelled error and turned into text by bwag, which also
			// receives the sheet's cells.
			case ValueKind5.RichValue:
				dataType = "error";
				value = CellRecord4.bwag((CellRichValue)formula.avda, cells);
				break;
			}
			break;
		case ValueKind5.Double:
			dataType = "float";
			value = NumberFormatter.aped((double)cell.bwae, context.camw.Settings.SignificantDigitsType);
			break;
		case ValueKind5.Integer:
			dataType = "float";
			value = NumberCodec2.DecodeString((int)cell.bwae);
			break;
		case ValueKind5.Boolean:
			dataType = "boolean";
			value = (((bool)cell.bwae) ? "1" : "0");
			break;
		case ValueKind5.Error:
			dataType = "error";
			value = CellRecord4.bwag((byte)cell.bwae);
			// Only a direct error cell falls back to "#NULL!" when bwag returns null. The formula
			// error branch above has no such fallback, so a null there leaves no text child.
			if (value == null)
			{
				value = "#NULL!";
			}
			break;
		// A string cell keeps value null, so the later branch sends its CellText to WriteContent;
		// bwaf feeds the rejected attribute written just below the datatype.
		case ValueKind5.String:
			isFlagged = cell.bwaf;
			dataType = "date";
			cellText = (CellText)cell.bwae;
			break;
		}
		if (dataType != null && dataType != "float")
		{
			writer.WriteEscapedAttribute("datatype", dataType);
		}
		// This attribute is written before the child elements.
		if (isFlagged)
		{
			writer.WriteEscapedAttribute("rejected", "1");
		}
		// The formula text becomes a targetrange child placed before the value. An empty or null
		// rendering writes no targetrange, and matrix="1" is added when avdl() is true.
		if (cell.bwad == ValueKind5.Formula)
		{
			if (formatOptions == null)
			{
				CreateFormatOptions();
			}
			formulaCell = (FormulaCell)cell.bwae;
			formulaText = formulaCell.avde(formatOptions, false);
			if (!string.IsNullOrEmpty(formulaText))
			{
				writer.WriteSimpleElement("targetrange");
				if (formulaCell.avdl())
				{
					writer.WriteEscapedAttribute("matrix", "1");
				}
				string escaped = EnumStringConverter.adbc(formulaText);
				writer.WriteText(escaped);
				writer.WriteFullEndElement();
			}
		}
		// An empty string still produces a text element, written with null content through
		// WriteElement, so an empty value differs from a missing one. When both value and cellText
		// are null, no value child is written at all.
		if (value != null)
		{
			if (value.Length > 0)
			{
				writer.WriteSimpleElement("text");
				if (preserveSpace)
				{
					writer.WriteEscapedAttribute("space", "preserve");
				}
				writer.WriteText(value);
				writer.WriteFullEndElement();
			}
			else
			{
				writer.WriteElement("text", null);
			}
		}
		else if (cellText != null)
		{
			WriteContent(writer, cellText, context.camw);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Wraps cell text in a content element, and a null argument yields an empty text child.
	/// Otherwise IsFormula selects the CellData2 writer that needs the workbook, while the other
	/// branch applies the export's Excel-restriction setting. When IsError is true, the asio data
	/// is appended through the shared styles writer, but only if the list is nonempty.
	/// </summary>
	private void WriteContent(XmlStreamWriter writer, CellText cellText, Workbook workbook)
	{
		writer.WriteSimpleElement("content");
		if (cellText == null)
		{
			WorksheetXmlWriter2.WriteElement(writer, "text");
		}
		else
		{
			if (cellText.IsFormula())
			{
				// The cast through object treats the same instance as a CellData2; it relies on
				// IsFormula being true only for instances of that type.
				WorksheetXmlWriter2.WriteElement(writer, (CellData2)(object)cellText, workbook);
			}
			else
			{
				WorksheetXmlWriter2.WriteElement(writer, cellText, context.caoi.CheckExcelRestriction);
			}
			if (cellText.IsError())
			{
				RowData rowData = (RowData)(object)cellText;
				if (rowData != null && rowData.asio.Count > 0)
				{
					WorksheetXmlWriter2.WriteElement(writer, rowData, stylesWriter);
				}
			}
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Opens elementName and lets the shared styles writer emit the style's properties. StyleName,
	/// when set, is then appended through WriteRawString before the element closes.
	/// </summary>
	private void WriteStyle(XmlStreamWriter writer, StyleHolder holder, string elementName)
	{
		writer.WriteSimpleElement(elementName);
		stylesWriter.WriteStyleProperties(writer, holder.Style);
		if (holder.StyleName != null)
		{
			writer.WriteRawString(holder.StyleName);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Unlike change, a move always writes actioncode and action, as "1" or "0". Source and target
	/// come from chjj() and chjk(), and the row goes out as rowend. Any undo info in chji is nested
	/// as a child after all attributes.
	/// </summary>
	private void WriteRevision(XmlStreamWriter writer, RevisionCellMove move)
	{
		writer.WriteSimpleElement("move");
		writer.WriteEscapedAttribute("source", move.chjj());
		if (move.chjg != 0)
		{
			writer.WriteEscapedAttribute("outputcol", EnumStringConverter.adba(move.chjg));
		}
		writer.WriteEscapedAttribute("target", move.chjk());
		writer.WriteEscapedAttribute("actioncode", (move.chjf ? "1" : "0"));
		writer.WriteEscapedAttribute("sheet", EnumStringConverter.adba(move.chhk));
		writer.WriteEscapedAttribute("action", (move.chjh ? "1" : "0"));
		writer.WriteEscapedAttribute("rowend", EnumStringConverter.adba(move.chhl));
		if (move.chji != null)
		{
			WriteRevision(writer, move.chji);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes an undoinfo element. DecodeFlags must supply at least seven booleans: the first four
	/// drive the moved, deleted, text and insertlevel attributes, and the last three are combined
	/// by ComputeKind into the type name.
	/// </summary>
	private void WriteRevision(XmlStreamWriter writer, CellRevision revision)
	{
		writer.WriteSimpleElement("undoinfo");
		writer.WriteEscapedAttribute("thislist", EnumStringConverter.adba(revision.Id));
		bool[] flags = revision.DecodeFlags();
		bool moved = flags[0];
		bool deleted = flags[1];
		bool textFlag = flags[2];
		bool insertLevel = flags[3];
		bool firstKindFlag = flags[4];
		bool secondKindFlag = flags[5];
		bool thirdKindFlag = flags[6];
		string kind = null;
		// Each MergeFlags value is written under its own name except Delete, which becomes range;
		// for example, ColumnInsert gives type="ColumnInsert".
		switch (CellRevision.ComputeKind(firstKindFlag, secondKindFlag, thirdKindFlag))
		{
		case MergeFlags.ColumnInsert:
			kind = "ColumnInsert";
			break;
		case MergeFlags.RowInsert:
			kind = "RowInsert";
			break;
		case MergeFlags.Insert:
			kind = "Insert";
			break;
		case MergeFlags.ColumnDelete:
			kind = "ColumnDelete";
			break;
		case MergeFlags.Delete:
			kind = "range";
			break;
		}
		writer.WriteEscapedAttribute("type", kind);
		if (deleted)
		{
			writer.WriteEscapedAttribute("deleted", "1");
		}
		if (moved)
		{
			writer.WriteEscapedAttribute("moved", "1");
		}
		if (insertLevel)
		{
			writer.WriteEscapedAttribute("insertlevel", "1");
		}
		if (revision.IsMarked)
		{
			writer.WriteEscapedAttribute("modified", "1");
		}
		if (textFlag)
		{
			writer.WriteEscapedAttribute("text", "1");
		}
		// Text chooses between two attributes. When present it goes out as table; when null, the
		// cell name from GetCellName is written as text after the range.
		if (revision.Text != null)
		{
			writer.WriteEscapedAttribute("table", revision.Text);
		}
		writer.WriteEscapedAttribute("range", revision.Area.cblo());
		if (revision.Text == null)
		{
			writer.WriteEscapedAttribute("text", revision.GetCellName());
		}
		// An Index of -1 means none and suppresses the row attribute.
		if (revision.Index != -1)
		{
			writer.WriteEscapedAttribute("row", EnumStringConverter.adba(revision.Index));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Every insert or delete variant is wrapped in an element named delete, and its kind goes into
	/// the author attribute. The kind defaults to delete-col when chlu matches none of the cases.
	/// </summary>
	private void WriteRevision(XmlStreamWriter writer, RevisionInsertDelete insertDelete)
	{
		writer.WriteSimpleElement("delete");
		if (insertDelete.chlx)
		{
			writer.WriteEscapedAttribute("actioncode", "1");
		}
		writer.WriteEscapedAttribute("sheet", EnumStringConverter.adba(insertDelete.chhk));
		if (insertDelete.chlz)
		{
			writer.WriteEscapedAttribute("action", "1");
		}
		writer.WriteEscapedAttribute("row", EnumStringConverter.adba(insertDelete.chhl));
		if (insertDelete.chlw)
		{
			writer.WriteEscapedAttribute("multidelete", "1");
		}
		string actionName = "delete-col";
		switch (insertDelete.chlu)
		{
		case RevisionActionType.Delete:
			actionName = "delete-cell";
			break;
		// Column actions stretch the area's EndRow to 1048575, and row actions stretch EndColumn
		// to 16383, before cblo() formats the range. The assignment goes into the revision's own
		// chly, so the widened range stays on the object after saving.
		case RevisionActionType.DeleteColumn:
			actionName = "delete-col";
			insertDelete.chly.EndRow = 1048575;
			break;
		case RevisionActionType.InsertColumn:
			actionName = "insert-col";
			insertDelete.chly.EndRow = 1048575;
			break;
		case RevisionActionType.DeleteRow:
			actionName = "delete-row";
			insertDelete.chly.EndColumn = 16383;
			break;
		case RevisionActionType.InsertRow:
			actionName = "insert-row";
			insertDelete.chly.EndColumn = 16383;
			break;
		}
		writer.WriteEscapedAttribute("range", insertDelete.chly.cblo());
		writer.WriteEscapedAttribute("author", actionName);
		if (insertDelete.chlv)
		{
			writer.WriteEscapedAttribute("paste", "1");
		}
		// Nested undo info follows all attributes as a child of the delete element.
		if (insertDelete.chma != null)
		{
			WriteRevision(writer, insertDelete.chma);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes a format element whose rowend is chhl plus one, while the other writers use chhl
	/// unchanged: a stored 4 is written as "5". Position and size are skipped when they are -1. The
	/// style block is written only if both chlc and its Style exist, and chli is appended raw last.
	/// </summary>
	private void WriteRevision(XmlStreamWriter writer, RevisionFormat format)
	{
		writer.WriteSimpleElement("format");
		writer.WriteEscapedAttribute("rowend", EnumStringConverter.adba(format.chhl + 1));
		if (format.chlh)
		{
			writer.WriteEscapedAttribute("overwritten", "1");
		}
		if (format.chle)
		{
			writer.WriteEscapedAttribute("protected", "1");
		}
		if (format.chlg != -1)
		{
			writer.WriteEscapedAttribute("position", EnumStringConverter.adba(format.chlg));
		}
		if (format.chld != -1)
		{
			writer.WriteEscapedAttribute("size", EnumStringConverter.adba(format.chld));
		}
		// adaz receives the whole chlf collection, from index 0 through its Count.
		writer.WriteEscapedAttribute("type", EnumStringConverter.adaz(format.chlf, 0, format.chlf.Count));
		if (format.chlc != null && format.chlc.Style != null)
		{
			stylesWriter.WriteStyleBlock(writer, format.chlc.Style, null);
		}
		if (format.chli != null)
		{
			writer.WriteRawString(format.chli);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Every insert-sheet attribute is always written, with the two booleans as "1" or "0";
	/// sheetsrc and name follow the sheet and row values.
	/// </summary>
	private void WriteRevision(XmlStreamWriter writer, RevisionInsertSheet insertSheet)
	{
		writer.WriteSimpleElement("insert-sheet");
		writer.WriteEscapedAttribute("actioncode", (insertSheet.chmd ? "1" : "0"));
		writer.WriteEscapedAttribute("sheet", EnumStringConverter.adba(insertSheet.chhk));
		writer.WriteEscapedAttribute("action", (insertSheet.chmf ? "1" : "0"));
		writer.WriteEscapedAttribute("rowend", EnumStringConverter.adba(insertSheet.chhl));
		writer.WriteEscapedAttribute("sheetsrc", EnumStringConverter.adba(insertSheet.chme));
		writer.WriteEscapedAttribute("name", insertSheet.chmc);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// rename-sheet writes chnn as name and chnm as old. As elsewhere, actioncode and action appear
	/// only when set.
	/// </summary>
	private void WriteRevision(XmlStreamWriter writer, RevisionRenameSheet renameSheet)
	{
		writer.WriteSimpleElement("rename-sheet");
		if (renameSheet.chno)
		{
			writer.WriteEscapedAttribute("actioncode", "1");
		}
		writer.WriteEscapedAttribute("sheet", EnumStringConverter.adba(renameSheet.chhk));
		if (renameSheet.chnp)
		{
			writer.WriteEscapedAttribute("action", "1");
		}
		writer.WriteEscapedAttribute("rowend", EnumStringConverter.adba(renameSheet.chhl));
		writer.WriteEscapedAttribute("name", renameSheet.chnn);
		writer.WriteEscapedAttribute("old", renameSheet.chnm);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// merge-conflict carries only the sheet, action and rowend attributes and has no children.
	/// </summary>
	private void WriteRevision(XmlStreamWriter writer, RevisionMergeConflict mergeConflict)
	{
		writer.WriteSimpleElement("merge-conflict");
		if (mergeConflict.chni)
		{
			writer.WriteEscapedAttribute("actioncode", "1");
		}
		writer.WriteEscapedAttribute("sheet", EnumStringConverter.adba(mergeConflict.chhk));
		if (mergeConflict.chnj)
		{
			writer.WriteEscapedAttribute("action", "1");
		}
		writer.WriteEscapedAttribute("rowend", EnumStringConverter.adba(mergeConflict.chhl));
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Each of the six boolean method results adds an attribute only when true. rowend and range
	/// are always written, with the range taken from chhq.cblo().
	/// </summary>
	private void WriteRevision(XmlStreamWriter writer, RevisionAutoFormat autoFormat)
	{
		writer.WriteSimpleElement("insertion-cut-off");
		if (autoFormat.chht())
		{
			writer.WriteEscapedAttribute("col", "1");
		}
		if (autoFormat.chhu())
		{
			writer.WriteEscapedAttribute("firstrow", "1");
		}
		if (autoFormat.chhs())
		{
			writer.WriteEscapedAttribute("firstcol", "1");
		}
		if (autoFormat.chhr())
		{
			writer.WriteEscapedAttribute("lastcol", "1");
		}
		if (autoFormat.chhv())
		{
			writer.WriteEscapedAttribute("lastrow", "1");
		}
		if (autoFormat.chhw())
		{
			writer.WriteEscapedAttribute("middlecol", "1");
		}
		writer.WriteEscapedAttribute("rowend", EnumStringConverter.adba(autoFormat.chhl));
		writer.WriteEscapedAttribute("range", autoFormat.chhq.cblo());
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// first-cell-number writes chnk as cell, plus rowend and the chnl range, all unconditionally.
	/// </summary>
	private void WriteRevision(XmlStreamWriter writer, RevisionQueryTable queryTable)
	{
		writer.WriteSimpleElement("first-cell-number");
		writer.WriteEscapedAttribute("cell", EnumStringConverter.adba(queryTable.chnk));
		writer.WriteEscapedAttribute("rowend", EnumStringConverter.adba(queryTable.chhl));
		writer.WriteEscapedAttribute("range", queryTable.chnl.cblo());
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// annotation always writes rowend, position, datetime, author and the three comment
	/// attributes. datetime goes through Base64Helper2.bvvb and author through CellAreaParser.avpp,
	/// and the four boolean flags appear only when set.
	/// </summary>
	private void WriteRevision(XmlStreamWriter writer, RevisionCellComment comment)
	{
		writer.WriteSimpleElement("annotation");
		writer.WriteEscapedAttribute("rowend", EnumStringConverter.adba(comment.chhl));
		writer.WriteEscapedAttribute("position", comment.CellName);
		writer.WriteEscapedAttribute("datetime", Base64Helper2.bvvb(comment.chiu));
		writer.WriteEscapedAttribute("author", CellAreaParser.avpp(comment.chir));
		if (comment.chis)
		{
			writer.WriteEscapedAttribute("spansrows", "1");
		}
		if (comment.chja)
		{
			writer.WriteEscapedAttribute("multirange", "1");
		}
		if (comment.chix)
		{
			writer.WriteEscapedAttribute("formatted", "1");
		}
		if (comment.chiy)
		{
			writer.WriteEscapedAttribute("newformatted", "1");
		}
		writer.WriteEscapedAttribute("commentyp", comment.chjc());
		writer.WriteEscapedAttribute("commentvalign", EnumStringConverter.adba(comment.chjb));
		writer.WriteEscapedAttribute("commenthalign", EnumStringConverter.adba(comment.chiz));
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// view has only datetime and author, converted with the same helpers as annotation.
	/// </summary>
	private void WriteRevision(XmlStreamWriter writer, RevisionCustomView customView)
	{
		writer.WriteSimpleElement("view");
		writer.WriteEscapedAttribute("datetime", Base64Helper2.bvvb(customView.chjp));
		writer.WriteEscapedAttribute("author", CellAreaParser.avpp(customView.chjq));
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// definedname always writes sheet and name, and writes scope only when chko is not -1. The
	/// four min/max values appear only when nonzero, each method being called once for the check
	/// and once for the value. Each string attribute appears only when non-null. The adbc-escaped
	/// oldcell and cell children follow all attributes, and chjw is appended raw last.
	/// </summary>
	private void WriteRevision(XmlStreamWriter writer, RevisionDefinedName definedName)
	{
		writer.WriteSimpleElement("definedname");
		if (definedName.chku)
		{
			writer.WriteEscapedAttribute("actioncode", "1");
		}
		writer.WriteEscapedAttribute("sheet", EnumStringConverter.adba(definedName.chhk));
		if (definedName.chkv)
		{
			writer.WriteEscapedAttribute("action", "1");
		}
		if (definedName.chko != -1)
		{
			writer.WriteEscapedAttribute("scope", EnumStringConverter.adba(definedName.chko));
		}
		if (definedName.chkf)
		{
			writer.WriteEscapedAttribute("added", "1");
		}
		writer.WriteEscapedAttribute("name", definedName.chkp);
		if (definedName.chki)
		{
			writer.WriteEscapedAttribute("position", "1");
		}
		if (definedName.chkj)
		{
			writer.WriteEscapedAttribute("deleted", "1");
		}
		if (definedName.chky() != 0)
		{
			writer.WriteEscapedAttribute("minrow", EnumStringConverter.adaz(definedName.chky()));
		}
		if (definedName.chkz() != 0)
		{
			writer.WriteEscapedAttribute("mincol", EnumStringConverter.adaz(definedName.chkz()));
		}
		if (definedName.chla() != 0)
		{
			writer.WriteEscapedAttribute("maxrow", EnumStringConverter.adaz(definedName.chla()));
		}
		if (definedName.chlb() != 0)
		{
			writer.WriteEscapedAttribute("maxcol", EnumStringConverter.adaz(definedName.chlb()));
		}
		if (definedName.chkm)
		{
			writer.WriteEscapedAttribute("refsheet", "1");
		}
		if (definedName.chkn)
		{
			writer.WriteEscapedAttribute("hidden", "1");
		}
		if (definedName.chjz != null)
		{
			writer.WriteEscapedAttribute("opt", definedName.chjz);
		}
		if (definedName.chka != null)
		{
			writer.WriteEscapedAttribute("oldopt", definedName.chka);
		}
		if (definedName.chkb != null)
		{
			writer.WriteEscapedAttribute("oldformula", definedName.chkb);
		}
		if (definedName.chkc != null)
		{
			writer.WriteEscapedAttribute("formula", definedName.chkc);
		}
		if (definedName.chkd != null)
		{
			writer.WriteEscapedAttribute("newopt", definedName.chkd);
		}
		if (definedName.chke != null)
		{
			writer.WriteEscapedAttribute("oldname", definedName.chke);
		}
		if (definedName.chks != null)
		{
			writer.WriteEscapedAttribute("newname", definedName.chks);
		}
		if (definedName.chkt != null)
		{
			writer.WriteEscapedAttribute("oldrange", definedName.chkt);
		}
		if (definedName.chjx != null)
		{
			writer.WriteEscapedAttribute("rangeovr", definedName.chjx);
		}
		if (definedName.chjy != null)
		{
			writer.WriteEscapedAttribute("rangenew", definedName.chjy);
		}
		if (definedName.chkx() != null)
		{
			writer.WriteElement("oldcell", EnumStringConverter.adbc(definedName.chkx()));
		}
		if (definedName.chkw() != null)
		{
			writer.WriteElement("cell", EnumStringConverter.adbc(definedName.chkw()));
		}
		if (definedName.chjw != null)
		{
			writer.WriteRawString(definedName.chjw);
		}
		writer.WriteFullEndElement();
	}
}
