/*
 * Adds series, data and link records to a ChartBook while a workbook is saved. BuildChartSheets
 * walks the ids collected in SheetLayoutBuilder and WorkbookSerializer. For each id it logs a
 * record through the saver, inserts a series node with AddSeriesToBook and registers that id under
 * a named series with AppendNamedSeries. The Create methods build a ChildRecordSet from a catalog
 * template, add numbered fields, set its Kind and store its computed size. State lives in static
 * fields, so every instance shares it and the latest call overwrites it.
 */
using System;
using System.Collections;

internal sealed class EntryBuilder
{
	/// <summary>
	/// Set from field 2 of the summary row node found by BuildChartSheets; it keeps its old value
	/// when no node matches.
	/// </summary>
	internal static string summaryName;

	internal static ChartBook currentBook;

	internal static ChildNode rootNode;

	/// <summary>
	/// Maps a sheet index to the guid pair made by CreateIndexedNode. Each constructor call
	/// replaces it with an empty table, which clears the entries for every instance.
	/// </summary>
	internal static Hashtable guidMap;

	internal EntryBuilder()
	{
		guidMap = new Hashtable();
	}

	internal void BuildChartSheets(ChartBook save, Aspose.Cells.Workbook book, NumbersWorkbookSaver progress)
	{
		// Stored first because the per-sheet calls below pass currentBook instead of save.
		currentBook = save;
		rootNode = ChartBook.aici(save, StringTable.xjd(-301279984));
		// Takes the title of the first Kind 3 node whose id equals SummaryRowId. The unboxing
		// casts throw if those fields hold other types.
		foreach (ChildNode item in rootNode.avvy)
		{
			if (item.avvw.Kind == 3 && (long)item.avvx[0].amsn == SheetLayoutBuilder.SummaryRowId)
			{
				summaryName = (string)item.avvx[2].amsn;
				break;
			}
		}
		// The first context's id list is read from index 2 and ends at the first zero entry, so it
		// must contain a zero terminator.
		int num = 2;
		long num2;
		while (SheetLayoutBuilder.ContextList[0].ulr[num] != 0)
		{
			num2 = SheetLayoutBuilder.ContextList[0].ulr[num];
			progress.AddRecord(0, StringTable.xjd(-301279875), StringTable.xjd(-301279903) + NumberFormatter.aped(num2) + StringTable.xjd(-301280846), num2, 6002, StringTable.xjd(-301278418));
			AddSeriesToBook(save, num2, StringTable.xjd(-301279907), StringTable.xjd(-301279933) + NumberFormatter.aped(num2));
			AppendNamedSeries(save, StringTable.xjd(-301323600), num2, 0L, false);
			num++;
		}
		// Sheet 0 was covered by the first context above; each sheet from 1 up gets its own nodes
		// here.
		for (int i = 1; i < book.Worksheets.Count; i++)
		{
			AppendNamedSeries(currentBook, StringTable.xjd(-301323624), 1L, WorkbookSerializer.SheetIds[i], true);
			AppendNamedSeries(currentBook, StringTable.xjd(-301323600), 1L, WorkbookSerializer.SheetIds[i], true);
			ChildNode node = CreateIndexedNode(WorkbookSerializer.SheetIds[i], i);
			ChartBook.aici(currentBook, StringTable.xjd(-301279984), 1L, node, StringTable.xjd(-301323640));
			AppendNamedSeries(currentBook, StringTable.xjd(-301323624), SheetLayoutBuilder.RootId, WorkbookSerializer.biul[i], true);
			node = CreateCellNode(WorkbookSerializer.biul[i]);
			ChartBook.aici(currentBook, StringTable.xjd(-301279984), SheetLayoutBuilder.RootId, node, StringTable.xjd(-301323640));
			node = CreateCellNode(SheetLayoutBuilder.RowIdList[i]);
			ChartBook.aici(currentBook, StringTable.xjd(-301279984), SheetLayoutBuilder.RootId, node, StringTable.xjd(-301323640));
			// Takes three bium entries per sheet in descending order: for i = 1 the indices are 2,
			// 1 and 0; for i = 2 they are 5, 4 and 3. The biun loop below follows the same
			// pattern.
			for (int j = 0; j < 3; j++)
			{
				node = CreateCellNode(WorkbookSerializer.bium[i * 3 - 1 - j]);
				ChartBook.aici(currentBook, StringTable.xjd(-301279984), 1L, node, StringTable.xjd(-301323640));
			}
			for (int k = 0; k < 3; k++)
			{
				node = CreateCellNode(WorkbookSerializer.biun[i * 3 - 1 - k]);
				ChartBook.aici(currentBook, StringTable.xjd(-301279984), 1L, node, StringTable.xjd(-301323640));
			}
			AppendNamedSeries(currentBook, StringTable.xjd(-301402723), SheetLayoutBuilder.RootId, WorkbookSerializer.biul[i], false);
			num = 0;
			// Per-sheet ids start at index 0, skip index 1 and continue from 2 until a zero entry.
			while (SheetLayoutBuilder.ContextList[i].ulr[num] != 0)
			{
				long num3 = SheetLayoutBuilder.ContextList[i].ulr[num];
				progress.AddRecord(0, StringTable.xjd(-301279875), StringTable.xjd(-301279903) + NumberFormatter.aped(num3) + StringTable.xjd(-301280846), num3, 6002, StringTable.xjd(-301278418));
				AddSeriesToBook(save, num3, StringTable.xjd(-301279907), StringTable.xjd(-301279933) + NumberFormatter.aped(num3));
				AppendNamedSeries(save, StringTable.xjd(-301323600), num3, 0L, false);
				if (num == 0)
				{
					num += 2;
				}
				else
				{
					num++;
				}
			}
			// This suffix carries the 1-based sheet number. It is added to the labels of the six
			// fixed ids below but not to the four optional ones.
			string text = StringTable.xjd(-301378435) + NumberFormatter.aped(i + 1);
			long num4 = SheetLayoutBuilder.FilterIds[i];
			// Filter and sort ids are logged with code 6006 and their own strings; the other ids
			// use 6005.
			progress.AddRecord(i, StringTable.xjd(-301279875), StringTable.xjd(-301323542) + NumberFormatter.aped(num4) + text + StringTable.xjd(-301280846), num4, 6006, StringTable.xjd(-301278418));
			AddSeriesToBook(save, num4, StringTable.xjd(-301323561), StringTable.xjd(-301323722) + NumberFormatter.aped(num4) + text);
			AppendNamedSeries(save, StringTable.xjd(-301323600), num4, 0L, false);
			long num5 = SheetLayoutBuilder.SortIds[i];
			progress.AddRecord(i, StringTable.xjd(-301279875), StringTable.xjd(-301323542) + NumberFormatter.aped(num5) + text + StringTable.xjd(-301280846), num5, 6006, StringTable.xjd(-301278418));
			AddSeriesToBook(save, num5, StringTable.xjd(-301323561), StringTable.xjd(-301323722) + NumberFormatter.aped(num5) + text);
			AppendNamedSeries(save, StringTable.xjd(-301323600), num5, 0L, false);
			long num6 = SheetLayoutBuilder.RowStartIds[i];
			progress.AddRecord(i, StringTable.xjd(-301279875), StringTable.xjd(-301323756) + NumberFormatter.aped(num6) + text + StringTable.xjd(-301280846), num6, 6005, StringTable.xjd(-301278418));
			AddSeriesToBook(save, num6, StringTable.xjd(-301323772), StringTable.xjd(-301323666) + NumberFormatter.aped(num6) + text);
			AppendNamedSeries(save, StringTable.xjd(-301323600), num6, 0L, false);
			long num7 = SheetLayoutBuilder.ChartIds[i];
			progress.AddRecord(i, StringTable.xjd(-301279875), StringTable.xjd(-301323756) + NumberFormatter.aped(num7) + text + StringTable.xjd(-301280846), num7, 6005, StringTable.xjd(-301278418));
			AddSeriesToBook(save, num7, StringTable.xjd(-301323772), StringTable.xjd(-301323666) + NumberFormatter.aped(num7) + text);
			AppendNamedSeries(save, StringTable.xjd(-301323600), num7, 0L, false);
			long num8 = SheetLayoutBuilder.ColumnIds[i];
			progress.AddRecord(i, StringTable.xjd(-301279875), StringTable.xjd(-301323756) + NumberFormatter.aped(num8) + text + StringTable.xjd(-301280846), num8, 6005, StringTable.xjd(-301278418));
			AddSeriesToBook(save, num8, StringTable.xjd(-301323772), StringTable.xjd(-301323666) + NumberFormatter.aped(num8) + text);
			AppendNamedSeries(save, StringTable.xjd(-301323600), num8, 0L, false);
			long num9 = SheetLayoutBuilder.RowEndIds[i];
			progress.AddRecord(i, StringTable.xjd(-301279875), StringTable.xjd(-301323756) + NumberFormatter.aped(num9) + text + StringTable.xjd(-301280846), num9, 6005, StringTable.xjd(-301278418));
			AddSeriesToBook(save, num9, StringTable.xjd(-301323772), StringTable.xjd(-301323666) + NumberFormatter.aped(num9) + text);
			AppendNamedSeries(save, StringTable.xjd(-301323600), num9, 0L, false);
			// A zero comment, hyperlink, picture or merge id is skipped, so none of its records
			// are written.
			if (SheetLayoutBuilder.CommentIds[i] != 0)
			{
				long num11 = SheetLayoutBuilder.CommentIds[i];
				progress.AddRecord(i, StringTable.xjd(-301279875), StringTable.xjd(-301323756) + NumberFormatter.aped(num11) + StringTable.xjd(-301280846), num11, 6005, StringTable.xjd(-301278418));
				AddSeriesToBook(save, num11, StringTable.xjd(-301323772), StringTable.xjd(-301323666) + NumberFormatter.aped(num11));
				AppendNamedSeries(save, StringTable.xjd(-301323600), num11, 0L, false);
			}
			if (SheetLayoutBuilder.HyperlinkIds[i] != 0)
			{
				long num12 = SheetLayoutBuilder.HyperlinkIds[i];
				progress.AddRecord(i, StringTable.xjd(-301279875), StringTable.xjd(-301323756) + NumberFormatter.aped(num12) + StringTable.xjd(-301280846), num12, 6005, StringTable.xjd(-301278418));
				AddSeriesToBook(save, num12, StringTable.xjd(-301323772), StringTable.xjd(-301323666) + NumberFormatter.aped(num12));
				AppendNamedSeries(save, StringTable.xjd(-301323600), num12, 0L, false);
			}
			if (SheetLayoutBuilder.PictureIds[i] != 0)
			{
				long num13 = SheetLayoutBuilder.PictureIds[i];
				progress.AddRecord(i, StringTable.xjd(-301279875), StringTable.xjd(-301323756) + NumberFormatter.aped(num13) + StringTable.xjd(-301280846), num13, 6005, StringTable.xjd(-301278418));
				AddSeriesToBook(save, num13, StringTable.xjd(-301323772), StringTable.xjd(-301323666) + NumberFormatter.aped(num13));
				AppendNamedSeries(save, StringTable.xjd(-301323600), num13, 0L, false);
			}
			if (SheetLayoutBuilder.MergeIds[i] != 0)
			{
				long num14 = SheetLayoutBuilder.MergeIds[i];
				progress.AddRecord(i, StringTable.xjd(-301279875), StringTable.xjd(-301323756) + NumberFormatter.aped(num14) + StringTable.xjd(-301280846), num14, 6005, StringTable.xjd(-301278418));
				AddSeriesToBook(save, num14, StringTable.xjd(-301323772), StringTable.xjd(-301323666) + NumberFormatter.aped(num14));
				AppendNamedSeries(save, StringTable.xjd(-301323600), num14, 0L, false);
			}
		}
	}

	internal ChildRecordSet CreateSeriesNode(string name, long id, string title, string label, long size)
	{
		// The template is looked up by a fixed prefix plus name. Fields are added in the order 1,
		// 2, 3, 4, 5, 10, 12.
		ChildRecordSet node = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301356944) + name]);
		CellValueNode field = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[1], new ParseToken(1, (FormatCode)0), id);
		node.avvx.Add(field);
		field = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[2], new ParseToken(2, (FormatCode)2), title);
		node.avvx.Add(field);
		// Field 3 is left out when label is null.
		if (label != null)
		{
			field = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[3], new ParseToken(3, (FormatCode)2), label);
			node.avvx.Add(field);
		}
		string text = StringTable.xjd(-301323689);
		ArrayList values = new ArrayList();
		// Convert.ToUInt32 throws a FormatException if a part is not a plain unsigned number.
		foreach (string part in text.Split(new char[] { ',' }))
		{
			values.Add(Convert.ToUInt32(part));
		}
		field = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[4], new ParseToken(4, (FormatCode)2), values);
		node.avvx.Add(field);
		// Fields 4 and 5 receive the same list object, so a change to one shows in both.
		field = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[5], new ParseToken(5, (FormatCode)2), values);
		node.avvx.Add(field);
		field = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[10], new ParseToken(10, (FormatCode)0), false);
		node.avvx.Add(field);
		field = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[12], new ParseToken(12, (FormatCode)0), size);
		node.avvx.Add(field);
		node.avvw.Payload = (FormatCode)2;
		node.avvw.Kind = 3;
		// The size is computed only after every field is added, so fields added later need bcoc
		// recomputed.
		node.bcoc = node.ComputeSize();
		return node;
	}

	internal ChildRecordSet AddSeriesToBook(ChartBook chartBook, long id, string title, string label)
	{
		ChildRecordSet node = CreateSeriesNode(StringTable.xjd(-301323709), id, title, label, 536L);
		int num = -1;
		int num2 = -1;
		// Finds the last Kind 3 node so the new series goes right after it. For kinds 3, 5, 3, 6
		// the last match is at 2 and the node is inserted at 3; with no match it goes to the
		// front.
		foreach (ChildRecordSet item in chartBook.aice[1].aich.avvy)
		{
			num2++;
			if (item.avvw.Kind == 3)
			{
				num = num2;
			}
		}
		chartBook.aice[1].aich.avvy.Insert(num + 1, node);
		return node;
	}

	internal ChildRecordSet CreateRangeNode(long first, long second)
	{
		// The outer Kind 7 node holds first; its single Kind 2 child holds second and a constant
		// 1.
		ChildRecordSet node = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301323349)]);
		CellValueNode field = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[1], new ParseToken(1, (FormatCode)0), first);
		node.avvx.Add(field);
		ChildRecordSet child = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301323383)]);
		CellValueNode childField = FormulaRecordReader2.NewRecord((FileTarget)child.avvv.biby[1], new ParseToken(1, (FormatCode)0), second);
		child.avvx.Add(childField);
		childField = FormulaRecordReader2.NewRecord((FileTarget)child.avvv.biby[2], new ParseToken(2, (FormatCode)0), 1u);
		child.avvx.Add(childField);
		child.avvw.Kind = 2;
		// The child's size is computed before it is added, so the parent's size, computed
		// afterwards, includes it.
		child.bcoc = child.ComputeSize();
		node.avvy.Add(child);
		node.avvw.Payload = (FormatCode)2;
		node.avvw.Kind = 7;
		node.bcoc = node.ComputeSize();
		return node;
	}

	internal ChildRecordSet CreateDataNode(string name, long id)
	{
		ChildRecordSet node = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301356944) + name]);
		CellValueNode field = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[1], new ParseToken(1, (FormatCode)0), id);
		node.avvx.Add(field);
		// A new guid pair is requested on each call, and its two parts go to ChartFactory.mws to
		// make the single child.
		CellRef reference = ChartFactory.NewGuidPair();
		ChildNode child = ChartFactory.mws(reference.awwn, reference.awwo, 2);
		node.avvy.Add(child);
		node.avvw.Payload = (FormatCode)2;
		node.avvw.Kind = 11;
		node.bcoc = node.ComputeSize();
		return node;
	}

	internal ChildNode CreateCellNode(long id)
	{
		return CreateDataNode(StringTable.xjd(-301323297), id);
	}

	/// <summary>
	/// Same as CreateRangeNode, but typed as the base ChildNode.
	/// </summary>
	internal ChildNode CreateNodeLink(long first, long second)
	{
		return CreateRangeNode(first, second);
	}

	internal ChildRecordSet CreateIndexedNode(long id, int index)
	{
		// Built like CreateDataNode, but the template key has no prefix and the guid pair is also
		// recorded in guidMap.
		ChildRecordSet node = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301323640)]);
		CellValueNode field = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[1], new ParseToken(1, (FormatCode)0), id);
		node.avvx.Add(field);
		CellRef reference = ChartFactory.NewGuidPair();
		// Hashtable.Add throws on a duplicate key, so each index can be registered once until a
		// new EntryBuilder replaces the map.
		guidMap.Add(index, reference);
		ChildNode child = ChartFactory.mws(reference.awwn, reference.awwo, 2);
		node.avvy.Add(child);
		node.avvw.Payload = (FormatCode)2;
		node.avvw.Kind = 11;
		node.bcoc = node.ComputeSize();
		return node;
	}

	internal static ChildRecordSet CreateFlagNode(string name, long id, long reference, bool flag)
	{
		ChildRecordSet node = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301356944) + name]);
		CellValueNode field = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[1], new ParseToken(1, (FormatCode)0), id);
		node.avvx.Add(field);
		// A zero reference omits field 2 and a false flag omits field 3, so the node carries one
		// to three fields.
		if (reference != 0)
		{
			field = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[2], new ParseToken(2, (FormatCode)0), reference);
			node.avvx.Add(field);
		}
		if (flag)
		{
			field = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[3], new ParseToken(3, (FormatCode)0), flag);
			node.avvx.Add(field);
		}
		node.avvw.Payload = (FormatCode)2;
		node.avvw.Kind = 6;
		node.bcoc = node.ComputeSize();
		return node;
	}

	internal static ChildRecordSet CreateRefNode(string name, long id, long reference)
	{
		// Same as CreateFlagNode without field 3.
		ChildRecordSet node = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301356944) + name]);
		CellValueNode field = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[1], new ParseToken(1, (FormatCode)0), id);
		node.avvx.Add(field);
		if (reference != 0)
		{
			field = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[2], new ParseToken(2, (FormatCode)0), reference);
			node.avvx.Add(field);
		}
		node.avvw.Payload = (FormatCode)2;
		node.avvw.Kind = 6;
		node.bcoc = node.ComputeSize();
		return node;
	}

	internal static ChildRecordSet CreateDefaultNode()
	{
		// Kind 13 node holding a fixed string in field 1 and, in fields 2 and 3, lists parsed from
		// one string.
		ChildRecordSet node = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301323462)]);
		CellValueNode field = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[1], new ParseToken(1, (FormatCode)2), StringTable.xjd(-301323485));
		node.avvx.Add(field);
		string text = StringTable.xjd(-301323511);
		ArrayList firstValues = new ArrayList();
		foreach (string part in text.Split(new char[] { ',' }))
		{
			firstValues.Add(Convert.ToUInt32(part));
		}
		field = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[2], new ParseToken(2, (FormatCode)2), firstValues);
		node.avvx.Add(field);
		string text2 = StringTable.xjd(-301323511);
		// Unlike in CreateSeriesNode, fields 2 and 3 get separate list objects.
		ArrayList secondValues = new ArrayList();
		foreach (string part in text2.Split(new char[] { ',' }))
		{
			secondValues.Add(Convert.ToUInt32(part));
		}
		field = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[3], new ParseToken(3, (FormatCode)2), secondValues);
		node.avvx.Add(field);
		node.avvw.Payload = (FormatCode)2;
		node.avvw.Kind = 13;
		node.bcoc = node.ComputeSize();
		return node;
	}

	internal void AppendToSeries(ChartBook sheet, long id, long reference, bool flag, int sheetIndex)
	{
		// Appends the flag node to the first Kind 3 node whose id equals the sheet's RowEndIds
		// entry. If none matches, the node is dropped, but aicp still runs on the book.
		ChildRecordSet item = CreateFlagNode(StringTable.xjd(-301281252), id, reference, flag);
		foreach (ChildRecordSet item2 in sheet.aice[1].aich.avvy)
		{
			if (item2.avvw.Kind == 3 && (long)item2.avvx[0].amsn == SheetLayoutBuilder.RowEndIds[sheetIndex])
			{
				item2.avvy.Add(item);
				item2.bcoc = item2.ComputeSize();
				break;
			}
		}
		ChartBook.aicp(sheet);
	}

	internal void AppendNamedSeries(ChartBook sheet, string name, long id, long reference, bool flag)
	{
		ChildRecordSet item = CreateFlagNode(StringTable.xjd(-301281252), id, reference, flag);
		foreach (ChildRecordSet item2 in sheet.aice[1].aich.avvy)
		{
			if (item2.avvw.Kind == 3 && (string)item2.avvx[1].amsn == name)
			{
				// Inserts after the last child whose name equals the fixed string, or at position
				// 0 when none does.
				int num = -1;
				int num2 = -1;
				foreach (ChildNode child in item2.avvy)
				{
					num2++;
					if (child.avvv.Name == StringTable.xjd(-301323515))
					{
						num = num2;
					}
				}
				item2.avvy.Insert(num + 1, item);
				item2.bcoc = item2.ComputeSize();
				break;
			}
		}
		// Runs whether or not a matching series was found.
		ChartBook.aicp(sheet);
	}

	internal void AppendLinkedSeries(ChartBook sheet, long target, long id, long reference, bool flag)
	{
		ChildRecordSet item = CreateFlagNode(StringTable.xjd(-301281252), id, reference, flag);
		foreach (ChildRecordSet item2 in sheet.aice[1].aich.avvy)
		{
			// Matches on the id in field 0 rather than on the name. It returns right after
			// inserting and, unlike the other two append methods, never calls ChartBook.aicp.
			if (item2.avvw.Kind == 3 && (long)item2.avvx[0].amsn == target)
			{
				int num = -1;
				int num2 = -1;
				foreach (ChildNode child in item2.avvy)
				{
					num2++;
					if (child.avvv.Name == StringTable.xjd(-301323515))
					{
						num = num2;
					}
				}
				item2.avvy.Insert(num + 1, item);
				item2.bcoc = item2.ComputeSize();
				return;
			}
		}
	}
}
