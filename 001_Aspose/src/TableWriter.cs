/// <summary>
/// Writes one table (ListObject) of a sheet as XML. WritePart emits, in this order, the root
/// element and its attributes, an optional auto-filter and sort state, the columns, the style info
/// and an extension list. It writes nothing when the workbook's cisg.aocx() is true. Column
/// formulas are rebuilt as text through sheetWriter.Context.caoh, which is created on first need
/// and bound to the sheet so later columns reuse it. skipSourceAttributes, fixed in the
/// constructor, drops source-related attributes on both the table and its columns.
/// </summary>
internal sealed class TableWriter : PartWriterBase
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private SheetSaveWriter sheetWriter;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private Aspose.Cells.Tables.ListObject table;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool skipSourceAttributes;

	internal TableWriter(SheetSaveWriter sheetWriter, Aspose.Cells.Tables.ListObject table, Aspose.Cells.SaveOptions options)
	{
		this.table = table;
		this.sheetWriter = sheetWriter;
		// Query tables skip these attributes only in the Xlsb format; in any other format they
		// keep them.
		if (table.DataSourceType == Aspose.Cells.Tables.TableDataSourceType.QueryTable && options.chpd == Aspose.Cells.FileFormatType.Xlsb)
		{
			skipSourceAttributes = true;
		}
		else if (table.DataSourceType == Aspose.Cells.Tables.TableDataSourceType.Worksheet)
		{
			skipSourceAttributes = true;
		}
	}

	internal override void WritePart(XmlStreamWriter writer)
	{
		// When aocx() is true, the method returns without writing to or flushing the writer.
		if (!sheetWriter.Book.cisg.aocx())
		{
			writer.WriteStandalone(true);
			writer.WriteSimpleElement(StringTable.xjd(-301234788));
			writer.WriteEscapedAttribute(StringTable.xjd(-301380479), sheetWriter.Context.caor.abjl());
			WriteTableAttributes(writer);
			// A table with HasAutoFilter but ShowHeaderRow off gets no auto-filter element.
			if (table.HasAutoFilter && table.ShowHeaderRow)
			{
				WorksheetXmlWriter3.WriteAutoFilter(writer, table.ciep(), false);
			}
			// The sort state comes from cieq().cbha(). It is written only when ciep() is non-null
			// and that value exists.
			if (table.ciep() != null && table.cieq().cbha() != null)
			{
				WorksheetXmlWriter3.WriteSortState(writer, table.cieq().cbha());
			}
			// WriteFullEndElement below closes the root element that was opened above.
			WriteTableColumns(writer);
			WriteTableStyleInfo(writer);
			WriteExtensionList(writer);
			writer.WriteFullEndElement();
			writer.WriteNewLineIfIndented();
			writer.Flush();
		}
	}

	private void WriteExtensionList(XmlStreamWriter writer)
	{
		// The container is written only when at least one of its two possible children will be, so
		// no empty list appears.
		if (!string.IsNullOrEmpty(table.AlternativeText) || !string.IsNullOrEmpty(table.AlternativeDescription) || table.cici != null)
		{
			writer.WriteSimpleElement(StringTable.xjd(-301125070));
			WriteExtensions(writer);
			writer.WriteFullEndElement();
		}
	}

	private void WriteExtensions(XmlStreamWriter writer)
	{
		if (!string.IsNullOrEmpty(table.AlternativeText) || !string.IsNullOrEmpty(table.AlternativeDescription))
		{
			// The first extension carries the alternative text and description, each written only
			// when non-empty. The two closing calls end the inner element and then the extension.
			writer.WriteSimpleElement(StringTable.xjd(-301125075));
			writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301155349));
			writer.WriteEscapedAttribute(StringTable.xjd(-301125002), ConstantsHolder.bmjw);
			writer.WriteSimpleElement(StringTable.xjd(-301155386));
			if (!string.IsNullOrEmpty(table.AlternativeText))
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301120225), table.AlternativeText);
			}
			if (!string.IsNullOrEmpty(table.AlternativeDescription))
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301120247), table.AlternativeDescription);
			}
			writer.WriteFullEndElement();
			writer.WriteFullEndElement();
		}
		if (table.cici != null)
		{
			writer.WriteSimpleElement(StringTable.xjd(-301125075));
			writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301155530));
			writer.WriteEscapedAttribute(StringTable.xjd(-301155583), StringTable.xjd(-301155477));
			CopyState state = table.cici;
			writer.WriteSimpleElement(StringTable.xjd(-301156178));
			writer.WriteEscapedAttribute(StringTable.xjd(-301379500), state.label);
			writer.WriteEscapedAttribute(StringTable.xjd(-301156201), state.isVisible ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
			writer.WriteEscapedAttribute(StringTable.xjd(-301156103), NumberFormatter.aped(state.aara));
			writer.WriteEscapedAttribute(StringTable.xjd(-301156115), state.comment);
			foreach (string entryName in state.entryNames)
			{
				writer.WriteSimpleElement(StringTable.xjd(-301156139));
				writer.WriteText(entryName);
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
			writer.WriteFullEndElement();
		}
	}

	[BoolFlag(true)]
	private void WriteTableStyleInfo(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement(StringTable.xjd(-301156300));
		// The style name is skipped when it is null or equals one fixed string, so that value is
		// never written.
		if (table.TableStyleName != null && table.TableStyleName != StringTable.xjd(-301366022))
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301357850), table.TableStyleName);
		}
		// Unlike the style name, all four flag attributes are always written, each as one of the
		// pair of strings this class uses for every boolean.
		string value = (table.ShowTableStyleFirstColumn ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		writer.WriteEscapedAttribute(StringTable.xjd(-301156321), value);
		value = (table.ShowTableStyleLastColumn ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		writer.WriteEscapedAttribute(StringTable.xjd(-301121176), value);
		value = (table.ShowTableStyleRowStripes ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		writer.WriteEscapedAttribute(StringTable.xjd(-301121262), value);
		value = (table.ShowTableStyleColumnStripes ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
		writer.WriteEscapedAttribute(StringTable.xjd(-301156351), value);
		writer.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WriteTableColumns(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement(StringTable.xjd(-301156247));
		int count = table.ListColumns.Count;
		writer.WriteEscapedAttribute(StringTable.xjd(-301096491), EnumStringConverter.adba(count));
		// An existing formula context is rebound to this sheet and reset with adsk() before any
		// column formula is rebuilt. If none exists yet, WriteTableColumn creates it on demand.
		if (sheetWriter.Context.caoh != null)
		{
			sheetWriter.Context.caoh.adry(sheetWriter.Sheet);
			sheetWriter.Context.caoh.adsk();
		}
		for (int i = 0; i < count; i++)
		{
			Aspose.Cells.Tables.ListColumn listColumn = table.ListColumns[i];
			WriteTableColumn(writer, listColumn);
		}
		writer.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WriteTableColumn(XmlStreamWriter writer, Aspose.Cells.Tables.ListColumn column)
	{
		writer.WriteSimpleElement(StringTable.xjd(-301156258));
		// A stored ciay of -1 means no id, so the id falls back to cibg() + 1; for example, cibg()
		// of 2 gives id 3.
		int columnId = ((column.ciay == -1) ? (column.cibg() + 1) : column.ciay);
		writer.WriteEscapedAttribute(StringTable.xjd(-301379500), EnumStringConverter.adba(columnId));
		if (column.cibm() != null)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301108382), column.cibm());
		}
		writer.WriteEscapedAttribute(StringTable.xjd(-301357850), column.Name);
		if (column.TotalsCalculation != 0)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301156276), EnumStringConverter.FormatTotalsCalculation(column.TotalsCalculation));
		}
		// cibr() is dropped both when it is -1 and when skipSourceAttributes is set.
		if (column.cibr() != -1 && !skipSourceAttributes)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301155916), EnumStringConverter.adba(column.cibr()));
		}
		// cias, ciat and ciau use -1 for unset, so only values of 0 or more are written. ciar,
		// ciaw and ciav are written whenever they are non-null.
		if (column.cias > -1)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301155940), EnumStringConverter.adba(column.cias));
		}
		if (column.ciar != null)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301155956), column.ciar);
		}
		if (column.ciat > -1)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301155849), EnumStringConverter.adba(column.ciat));
		}
		if (column.ciau > -1)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301155878), EnumStringConverter.adba(column.ciau));
		}
		if (column.ciaw != null)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301155891), column.ciaw);
		}
		if (column.ciav != null)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301156044), column.ciav);
		}
		// The calculated-formula element is written when ciak or ciam is set. ciam takes
		// precedence and is turned into text through the formula context; otherwise ciak is
		// written as stored.
		if (column.ciak != null || column.ciam != null)
		{
			writer.WriteSimpleElement(StringTable.xjd(-301156072));
			if (column.cibk())
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301117068), StringTable.xjd(-301362082));
			}
			string formula = column.ciak;
			if (column.ciam != null)
			{
				// The context is created through caph() only when missing, then bound to the
				// sheet.
				if (sheetWriter.Context.caoh == null)
				{
					sheetWriter.Context.caph();
					sheetWriter.Context.caoh.adry(sheetWriter.Sheet);
				}
				column.cibc(sheetWriter.Context.caoh);
				System.Text.StringBuilder formulaBuilder = new System.Text.StringBuilder(column.ciam.Length);
				sheetWriter.Context.caoh.pfn(column.ciam, 0, -1, formulaBuilder);
				// ToString(1, Length - 1) drops the first character of the generated text, so a
				// five-character result keeps characters 1 to 4.
				formula = formulaBuilder.ToString(1, formulaBuilder.Length - 1);
			}
			// If the text still begins with the fixed prefix string, only its first character is
			// removed. This applies to stored and generated text alike.
			if (formula.StartsWith(StringTable.xjd(-301352423)))
			{
				formula = formula.Substring(1);
			}
			writer.WriteText(formula);
			writer.WriteFullEndElement();
		}
		if (column.ciai != null || column.cian != null)
		{
			string totalsFormula = column.ciai;
			if (column.cian != null)
			{
				if (sheetWriter.Context.caoh == null)
				{
					sheetWriter.Context.caph();
					sheetWriter.Context.caoh.adry(sheetWriter.Sheet);
					sheetWriter.Context.caoh.adsk();
				}
				// The context's adro is pointed at this column before cibb and pfn run. The result
				// is then trimmed the same way as the calculated formula.
				sheetWriter.Context.caoh.adro = column;
				column.cibb(sheetWriter.Context.caoh);
				System.Text.StringBuilder totalsBuilder = new System.Text.StringBuilder(column.cian.Length);
				sheetWriter.Context.caoh.pfn(column.cian, 0, -1, totalsBuilder);
				totalsFormula = totalsBuilder.ToString(1, totalsBuilder.Length - 1);
			}
			if (totalsFormula.StartsWith(StringTable.xjd(-301352423)))
			{
				totalsFormula = totalsFormula.Substring(1);
			}
			writer.WriteSimpleElement(StringTable.xjd(-301155974));
			if (column.ciaj)
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301117068), StringTable.xjd(-301362082));
			}
			writer.WriteText(totalsFormula);
			writer.WriteFullEndElement();
		}
		// When cibb() returns an object, one element records its afay() number, its afaz() text,
		// and afba() converted by AlignmentCode.leq.
		if (column.cibb() != null)
		{
			writer.WriteSimpleElement(StringTable.xjd(-301155997));
			writer.WriteEscapedAttribute(StringTable.xjd(-301156015), EnumStringConverter.adba(column.cibb().afay()));
			writer.WriteEscapedAttribute(StringTable.xjd(-301156019), column.cibb().afaz());
			writer.WriteEscapedAttribute(StringTable.xjd(-301154631), AlignmentCode.leq(column.cibb().afba()));
			writer.WriteFullEndElement();
		}
		WriteRensaViotensions(column, writer);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes an extension list holding one extension, whose element carries ciaf. Nothing is
	/// written when ciaf is null.
	/// </summary>
	private void WriteRensaViotensions(Aspose.Cells.Tables.ListColumn column, XmlStreamWriter writer)
	{
		if (column.ciaf != null)
		{
			writer.WriteSimpleElement(StringTable.xjd(-301125070));
			if (column.ciaf != null)
			{
				writer.WriteSimpleElement(StringTable.xjd(-301125075));
				writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301154641));
				writer.WriteEscapedAttribute(StringTable.xjd(-301155583), StringTable.xjd(-301155477));
				writer.WriteSimpleElement(StringTable.xjd(-301154566));
				writer.WriteEscapedAttribute(StringTable.xjd(-301379500), column.ciaf);
				writer.WriteFullEndElement();
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Builds the range text from the table's corner cells via cblo(). A single-row table with
	/// ShowTotals on gains one row, so StartRow = EndRow = 4 becomes rows 4 to 5.
	/// </summary>
	private string GetReference()
	{
		Aspose.Cells.CellArea cellArea = default(Aspose.Cells.CellArea);
		cellArea.StartRow = table.StartRow;
		cellArea.StartColumn = table.StartColumn;
		cellArea.EndRow = table.EndRow;
		if (table.EndRow - table.StartRow == 0 && table.ShowTotals)
		{
			cellArea.EndRow++;
		}
		cellArea.EndColumn = table.EndColumn;
		return cellArea.cblo();
	}

	/// <summary>
	/// Decides whether table.cidk(false) is called before WriteTableAttributes checks ciec() again.
	/// Data rows are the table rows minus a shown header row and, when cick &gt; 0, the last row.
	/// More than one data row always calls it. Exactly one data row calls it only if a cell within
	/// the table's columns fails cbkb(). With no data rows nothing changes. For example, StartRow
	/// 3, EndRow 5, header shown and cick 1 leave one data row, row 4.
	/// </summary>
	private void UpdateInsertRowFlag()
	{
		int firstDataRow = table.StartRow;
		int lastDataRow = table.EndRow;
		if (table.ShowHeaderRow)
		{
			firstDataRow++;
		}
		if (table.cick > 0)
		{
			lastDataRow--;
		}
		if (firstDataRow == lastDataRow)
		{
			// If chos returns null, nothing is changed.
			Aspose.Cells.Row row = table.cidz().cigd().Cells.Rows.chos(firstDataRow, true, false, false);
			if (row != null)
			{
				int startColumn = table.StartColumn;
				int endColumn = table.EndColumn;
				foreach (Aspose.Cells.Cell cell in row)
				{
					// The break past EndColumn relies on the row yielding its cells in ascending
					// column order.
					if (cell.Column >= startColumn && cell.Column <= endColumn)
					{
						if (!cell.cbkb())
						{
							table.cidk(false);
							return;
						}
					}
					else if (cell.Column > endColumn)
					{
						break;
					}
				}
			}
		}
		else if (firstDataRow < lastDataRow)
		{
			table.cidk(false);
		}
	}

	[BoolFlag(true)]
	private void WriteTableAttributes(XmlStreamWriter writer)
	{
		writer.WriteEscapedAttribute(StringTable.xjd(-301379500), EnumStringConverter.adba(table.cidk()));
		string text = table.cidy();
		if (text != null)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301357850), text);
		}
		text = table.cier();
		writer.WriteEscapedAttribute(StringTable.xjd(-301154591), text);
		writer.WriteEscapedAttribute(StringTable.xjd(-301281865), GetReference());
		// Combined with the constructor's rule, the source type is written only for tables that
		// are neither worksheet-based nor query tables saved as Xlsb.
		if (table.DataSourceType != Aspose.Cells.Tables.TableDataSourceType.Worksheet && !skipSourceAttributes)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301154601), EnumStringConverter.FormatTableDataSourceType(table.DataSourceType));
		}
		text = table.Comment;
		if (!string.IsNullOrEmpty(text))
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301122550), text);
		}
		// ciec() is checked twice because UpdateInsertRowFlag may call cidk(false) in between. The
		// attribute is written only if ciec() is still true afterwards.
		if (table.ciec())
		{
			UpdateInsertRowFlag();
			if (table.ciec())
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301115669), StringTable.xjd(-301362082));
			}
		}
		// A cien() of -1 counts as 1, and 1 is never written. So 0 is written as 0, while -1 and 1
		// both produce no attribute.
		int headerRowCount = ((table.cien() == -1) ? 1 : table.cien());
		if (headerRowCount != 1)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301154617), EnumStringConverter.adba(headerRowCount));
		}
		// When cied() is false, the fixed false string is written; when it is true, nothing is
		// written.
		if (!table.cied())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301154774), StringTable.xjd(-301355666));
		}
		if (table.cick > 0)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301154787), EnumStringConverter.adba(table.cick));
		}
		if (table.cieh())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301121703), StringTable.xjd(-301362082));
		}
		// These six optional numbers use -1 for unset, and each is written only when it holds
		// another value. cidf and cide follow the same rule with null.
		if (table.cicy != -1)
		{
			text = EnumStringConverter.adba(table.cicy);
			writer.WriteEscapedAttribute(StringTable.xjd(-301155849), text);
		}
		if (table.cicz != -1)
		{
			text = EnumStringConverter.adba(table.cicz);
			writer.WriteEscapedAttribute(StringTable.xjd(-301155940), text);
		}
		if (table.cida != -1)
		{
			text = EnumStringConverter.adba(table.cida);
			writer.WriteEscapedAttribute(StringTable.xjd(-301155878), text);
		}
		if (table.cidb != -1)
		{
			text = EnumStringConverter.adba(table.cidb);
			writer.WriteEscapedAttribute(StringTable.xjd(-301154816), text);
		}
		if (table.cidc != -1)
		{
			text = EnumStringConverter.adba(table.cidc);
			writer.WriteEscapedAttribute(StringTable.xjd(-301154711), text);
		}
		if (table.cidd != -1)
		{
			text = EnumStringConverter.adba(table.cidd);
			writer.WriteEscapedAttribute(StringTable.xjd(-301154730), text);
		}
		if (table.cidf != null)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301155891), table.cidf);
		}
		if (table.cide != null)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301156044), table.cide);
		}
		if (table.cido() != -1 && !skipSourceAttributes)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301119030), EnumStringConverter.adba(table.cido()));
		}
	}
}
