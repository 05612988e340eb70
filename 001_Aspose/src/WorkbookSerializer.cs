/*
 * Builds and links record parts in a ChartBook so that each worksheet after the first gets its own
 * parts. InitializeParts resets the shared id sets, records the first sheet's node id, names that
 * node after worksheet 0 and hands the sheets node to ReadSheetParts. ReadSheetParts collects
 * existing ids and, on the Kind 5 child, writes a sheet part, a sheet node, six series parts and
 * an index entry for each further worksheet. Fresh ids come from the shared counter
 * NumbersWorkbookSaver.nextId, and static fields carry ids between these steps, so calls on any
 * instance share them. Two lookup methods map three- and five-character names to other table
 * strings.
 */
using System.Collections;
using Aspose.Cells;

internal sealed class WorkbookSerializer
{
	/// <summary>
	/// For SheetIds[i] to be sheet i's id, exactly one id must be recorded from Kind 1 children
	/// before ReadSheetParts reaches the Kind 5 child, since the ids for sheets 1 onward are added
	/// there in order.
	/// </summary>
	internal static BitFlagSet SheetIds;

	/// <summary>
	/// Position 0 is the first sheet's node id from InitializeParts, and CreateSheetNode adds one
	/// per further sheet, so SheetNodeIds[i] belongs to sheet i.
	/// </summary>
	internal static BitFlagSet SheetNodeIds;

	/// <summary>
	/// Holds three ids per further sheet, added by CreateSheetNode and read in WriteSeriesParts at
	/// (sheetIndex - 1) * 3 + i; SecondarySeriesIds follows the same layout.
	/// </summary>
	internal static BitFlagSet PrimarySeriesIds;

	internal static BitFlagSet SecondarySeriesIds;

	/// <summary>
	/// HeaderId, IndexParentId and SeriesId are read from the Kind 4, 5 and 6 children in
	/// ReadSheetParts; InitializeParts does not reset them, so they keep the last values read.
	/// </summary>
	internal static long HeaderId;

	internal static long IndexParentId;

	internal static long SeriesId;

	/// <summary>
	/// Built from the first two values of the Kind 12 child.
	/// </summary>
	internal static Point2D Origin;

	/// <summary>
	/// The title and subtitle strings come from the fifth child of the sheets node and from that
	/// child's own first child.
	/// </summary>
	internal static string TitleText;

	internal static string SubtitleName;

	internal static string SubtitleText;

	/// <summary>
	/// Replaced by a new set on each CollectChildIds call.
	/// </summary>
	internal static BitFlagSet ResultIds;

	/// <summary>
	/// Loaded from the string table once, when the class is first used.
	/// </summary>
	internal static string DefaultLabel = StringTable.xjd(-301278418);

	/// <summary>
	/// The first character picks which fixed names to test, and a full string comparison decides.
	/// Null, any length other than three, or no match all yield the same default string, which is
	/// also the result for the 'U' name. Most results, all but the second 'I' result, are names
	/// that ExpandFiveLetterName tests for.
	/// </summary>
	internal static string ExpandThreeLetterName(string name)
	{
		if (name != null && name.Length == 3)
		{
			switch (name[0])
			{
			case 'A':
				if (name == StringTable.xjd(-301451209))
				{
					return StringTable.xjd(-301277519);
				}
				break;
			case 'B':
				if (name == StringTable.xjd(-301451219))
				{
					return StringTable.xjd(-301277463);
				}
				break;
			case 'C':
				if (name == StringTable.xjd(-301451041))
				{
					return StringTable.xjd(-301277543);
				}
				if (name == StringTable.xjd(-301451039))
				{
					return StringTable.xjd(-301278859);
				}
				break;
			case 'E':
				if (name == StringTable.xjd(-301451069))
				{
					return StringTable.xjd(-301277443);
				}
				break;
			case 'G':
				if (name == StringTable.xjd(-301451051))
				{
					return StringTable.xjd(-301277523);
				}
				break;
			case 'H':
				if (name == StringTable.xjd(-301451237))
				{
					return StringTable.xjd(-301278883);
				}
				break;
			case 'I':
				// Two different names share one result here.
				if (name == StringTable.xjd(-301280849) || name == StringTable.xjd(-301451247))
				{
					return StringTable.xjd(-301277667);
				}
				if (name == StringTable.xjd(-301451249))
				{
					return StringTable.xjd(-301280859);
				}
				break;
			case 'J':
				if (name == StringTable.xjd(-301451259))
				{
					return StringTable.xjd(-301277643);
				}
				break;
			case 'K':
				if (name == StringTable.xjd(-301451149))
				{
					return StringTable.xjd(-301277467);
				}
				break;
			case 'M':
				if (name == StringTable.xjd(-301451159))
				{
					return StringTable.xjd(-301277663);
				}
				break;
			case 'N':
				if (name == StringTable.xjd(-301451161))
				{
					return StringTable.xjd(-301277547);
				}
				break;
			case 'T':
				if (name == StringTable.xjd(-301451199))
				{
					return StringTable.xjd(-301278903);
				}
				break;
			case 'U':
				if (name == StringTable.xjd(-301451207))
				{
					return StringTable.xjd(-301278907);
				}
				break;
			case 'V':
				if (name == StringTable.xjd(-301450817))
				{
					return StringTable.xjd(-301278879);
				}
				break;
			case 'X':
				if (name == StringTable.xjd(-301450827))
				{
					return StringTable.xjd(-301277487);
				}
				if (name == StringTable.xjd(-301450845))
				{
					return StringTable.xjd(-301277567);
				}
				if (name == StringTable.xjd(-301450855))
				{
					return StringTable.xjd(-301277491);
				}
				if (name == StringTable.xjd(-301450857))
				{
					return StringTable.xjd(-301277639);
				}
				break;
			}
		}
		return StringTable.xjd(-301278907);
	}

	/// <summary>
	/// Replaces the four id sets, so ids gathered by an earlier call are dropped.
	/// </summary>
	internal void InitializeParts(ChartBook book, Workbook workbook)
	{
		SheetIds = new BitFlagSet(32);
		SheetNodeIds = new BitFlagSet(32);
		PrimarySeriesIds = new BitFlagSet(96);
		SecondarySeriesIds = new BitFlagSet(96);
		ChildNode documentNode = ChartBook.aici(book, StringTable.xjd(-301280879));
		// Recorded before ReadSheetParts runs so that it takes position 0, ahead of the ids
		// CreateSheetNode adds for sheets 1 onward; if no Kind 2 child exists, 0 is recorded.
		SheetNodeIds.bgfz(FindFirstSheetId(documentNode, workbook, book));
		// Requires at least one worksheet; the first value of the document node's first child
		// takes that sheet's name.
		documentNode.avvx[0].amsn = workbook.Worksheets[0].Name;
		ChildNode sheetsNode = ChartBook.aici(book, StringTable.xjd(-301280774));
		ReadSheetParts(sheetsNode, workbook, book);
		ChartBook.aicp(book);
	}

	/// <summary>
	/// Switches on the fifth and last character, then confirms with a full comparison. Several
	/// names share a result. Null, other lengths and misses return the same string as the 'S', 'U',
	/// 'B', 'A', 'Z' and 'G' matches.
	/// </summary>
	internal string ExpandFiveLetterName(string name)
	{
		if (name != null && name.Length == 5)
		{
			switch (name[4])
			{
			case 'N':
				if (name == StringTable.xjd(-301278859))
				{
					return StringTable.xjd(-301280800);
				}
				if (name == StringTable.xjd(-301278879))
				{
					return StringTable.xjd(-301277257);
				}
				break;
			case 'W':
				if (name == StringTable.xjd(-301278903))
				{
					return StringTable.xjd(-301280800);
				}
				break;
			case 'K':
				if (name == StringTable.xjd(-301278883))
				{
					return StringTable.xjd(-301280800);
				}
				break;
			case 'S':
				if (name == StringTable.xjd(-301278907))
				{
					return StringTable.xjd(-301224258);
				}
				break;
			case 'U':
				if (name == StringTable.xjd(-301277519))
				{
					return StringTable.xjd(-301224258);
				}
				break;
			case 'B':
				if (name == StringTable.xjd(-301277523))
				{
					return StringTable.xjd(-301224258);
				}
				break;
			case 'A':
				if (name == StringTable.xjd(-301277543))
				{
					return StringTable.xjd(-301224258);
				}
				break;
			case 'Z':
				if (name == StringTable.xjd(-301277547))
				{
					return StringTable.xjd(-301224258);
				}
				break;
			case 'G':
				if (name == StringTable.xjd(-301277567))
				{
					return StringTable.xjd(-301224258);
				}
				break;
			case 'R':
				if (name == StringTable.xjd(-301277443))
				{
					return StringTable.xjd(-301280813);
				}
				if (name == StringTable.xjd(-301277463))
				{
					return StringTable.xjd(-301280819);
				}
				if (name == StringTable.xjd(-301277467))
				{
					return StringTable.xjd(-301280983);
				}
				break;
			case 'M':
				if (name == StringTable.xjd(-301277487))
				{
					return StringTable.xjd(-301280813);
				}
				break;
			case 'J':
				if (name == StringTable.xjd(-301277491))
				{
					return StringTable.xjd(-301280813);
				}
				break;
			case 'P':
				if (name == StringTable.xjd(-301277639))
				{
					return StringTable.xjd(-301280813);
				}
				if (name == StringTable.xjd(-301277643))
				{
					return StringTable.xjd(-301280962);
				}
				break;
			case 'X':
				if (name == StringTable.xjd(-301277663))
				{
					return StringTable.xjd(-301280986);
				}
				break;
			case 'L':
				if (name == StringTable.xjd(-301277667))
				{
					return StringTable.xjd(-301281005);
				}
				break;
			}
		}
		return StringTable.xjd(-301224258);
	}

	/// <summary>
	/// Builds a sheet node under the catalog entry found by appending kind to a fixed prefix, and
	/// fills fourteen properties by index. It then adds a reference, a group of four values and six
	/// series references, taking seven ids from the counter. With nextId at 100 on entry, the sheet
	/// reference gets 101, the primary series 102 to 104 and the secondary series 105 to 107.
	/// </summary>
	internal ChildRecordSet CreateSheetNode(ChartBook book, string kind, string name)
	{
		ChildRecordSet node = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301356944) + kind], true);
		// Each ParseToken's first argument matches the biby index it is paired with, so changing
		// one index means changing both.
		ParseToken token1 = new ParseToken(1, FormatCode.MIT_TEXT);
		CellValueNode value1 = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[1], token1, name);
		node.avvx.Add(value1);
		ParseToken token2 = new ParseToken(3, FormatCode.MIT_TEXT);
		CellValueNode value2 = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[3], token2, true);
		node.avvx.Add(value2);
		ParseToken token3 = new ParseToken(5, FormatCode.MIT_TEXT);
		CellValueNode value3 = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[5], token3, true);
		node.avvx.Add(value3);
		ParseToken token4 = new ParseToken(6, FormatCode.MIT_TEXT);
		CellValueNode value4 = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[6], token4, true);
		node.avvx.Add(value4);
		ParseToken token5 = new ParseToken(7, FormatCode.MIT_SINGLE);
		CellValueNode value5 = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[7], token5, -1f);
		node.avvx.Add(value5);
		ParseToken token6 = new ParseToken(8, FormatCode.MIT_BYTE);
		CellValueNode value6 = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[8], token6, 0);
		node.avvx.Add(value6);
		ParseToken token7 = new ParseToken(11, FormatCode.MIT_TEXT);
		CellValueNode value7 = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[11], token7, true);
		node.avvx.Add(value7);
		ParseToken token8 = new ParseToken(12, FormatCode.MIT_TEXT);
		CellValueNode value8 = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[12], token8, 1);
		node.avvx.Add(value8);
		ParseToken token9 = new ParseToken(13, FormatCode.MIT_SINGLE);
		CellValueNode value9 = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[13], token9, 18f);
		node.avvx.Add(value9);
		ParseToken token10 = new ParseToken(14, FormatCode.MIT_SINGLE);
		CellValueNode value10 = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[14], token10, 18f);
		node.avvx.Add(value10);
		ParseToken token11 = new ParseToken(20, FormatCode.MIT_TEXT);
		CellValueNode value11 = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[20], token11, false);
		node.avvx.Add(value11);
		ParseToken token12 = new ParseToken(21, FormatCode.MIT_BYTE);
		CellValueNode value12 = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[21], token12, 0);
		node.avvx.Add(value12);
		ParseToken token13 = new ParseToken(23, FormatCode.MIT_TEXT);
		CellValueNode value13 = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[23], token13, true);
		node.avvx.Add(value13);
		ParseToken token14 = new ParseToken(24, FormatCode.MIT_TEXT);
		CellValueNode value14 = FormulaRecordReader2.NewRecord((FileTarget)node.avvv.biby[24], token14, false);
		node.avvx.Add(value14);
		// The counter is advanced before ChartFactory.mwt receives it, and the sheet node id
		// recorded just below is read from the counter again rather than from a saved copy.
		ChildRecordSet sheetRef = ChartFactory.mwt(NumbersWorkbookSaver.nextId = NumbersWorkbookSaver.nextId + 1, 2);
		node.avvy.Add(sheetRef);
		SheetNodeIds.bgfz(NumbersWorkbookSaver.nextId);
		ChildRecordSet pageGroup = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301281022)]);
		ParseToken token15 = new ParseToken(1, FormatCode.MIT_TEXT);
		CellValueNode value15 = FormulaRecordReader2.NewRecord((FileTarget)pageGroup.avvv.biby[1], token15, 72f);
		pageGroup.avvx.Add(value15);
		ParseToken token16 = new ParseToken(2, FormatCode.MIT_TEXT);
		CellValueNode value16 = FormulaRecordReader2.NewRecord((FileTarget)pageGroup.avvv.biby[2], token16, 72f);
		pageGroup.avvx.Add(value16);
		ParseToken token17 = new ParseToken(3, FormatCode.MIT_TEXT);
		CellValueNode value17 = FormulaRecordReader2.NewRecord((FileTarget)pageGroup.avvv.biby[3], token17, 72f);
		pageGroup.avvx.Add(value17);
		ParseToken token18 = new ParseToken(4, FormatCode.MIT_TEXT);
		CellValueNode value18 = FormulaRecordReader2.NewRecord((FileTarget)pageGroup.avvv.biby[4], token18, 72f);
		pageGroup.avvx.Add(value18);
		// Kind and size are set after the four values are added, so the computed size covers them.
		pageGroup.avvw.Kind = 10;
		pageGroup.bcoc = pageGroup.ComputeSize();
		node.avvy.Add(pageGroup);
		// Each id is kept in a local so it can be both passed to ChartFactory.mws and recorded in
		// PrimarySeriesIds.
		long primaryId1 = NumbersWorkbookSaver.nextId = NumbersWorkbookSaver.nextId + 1;
		ChildRecordSet primary1 = ChartFactory.mws(primaryId1, StringTable.xjd(-301280915), 18);
		node.avvy.Add(primary1);
		long primaryId2 = NumbersWorkbookSaver.nextId = NumbersWorkbookSaver.nextId + 1;
		ChildRecordSet primary2 = ChartFactory.mws(primaryId2, StringTable.xjd(-301280915), 18);
		node.avvy.Add(primary2);
		long primaryId3 = NumbersWorkbookSaver.nextId = NumbersWorkbookSaver.nextId + 1;
		ChildRecordSet primary3 = ChartFactory.mws(primaryId3, StringTable.xjd(-301280915), 18);
		node.avvy.Add(primary3);
		// Recorded in creation order, three per sheet, which is the order WriteSeriesParts indexes
		// by.
		PrimarySeriesIds.bgfz(primaryId1);
		PrimarySeriesIds.bgfz(primaryId2);
		PrimarySeriesIds.bgfz(primaryId3);
		long secondaryId1 = NumbersWorkbookSaver.nextId = NumbersWorkbookSaver.nextId + 1;
		ChildRecordSet secondary1 = ChartFactory.mws(secondaryId1, StringTable.xjd(-301280929), 19);
		node.avvy.Add(secondary1);
		long secondaryId2 = NumbersWorkbookSaver.nextId = NumbersWorkbookSaver.nextId + 1;
		ChildRecordSet secondary2 = ChartFactory.mws(secondaryId2, StringTable.xjd(-301280929), 19);
		node.avvy.Add(secondary2);
		long secondaryId3 = NumbersWorkbookSaver.nextId = NumbersWorkbookSaver.nextId + 1;
		ChildRecordSet secondary3 = ChartFactory.mws(secondaryId3, StringTable.xjd(-301280929), 19);
		node.avvy.Add(secondary3);
		SecondarySeriesIds.bgfz(secondaryId1);
		SecondarySeriesIds.bgfz(secondaryId2);
		SecondarySeriesIds.bgfz(secondaryId3);
		return node;
	}

	/// <summary>
	/// Creates a node under the prefixed catalog entry with one reference to the given id, passed
	/// to ChartFactory.mwt with 3.
	/// </summary>
	internal ChildRecordSet CreateNodeWithId(ChartBook book, string kind, long id)
	{
		ChildRecordSet node = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301356944) + kind], true);
		ChildRecordSet idRef = ChartFactory.mwt(id, 3);
		node.avvy.Add(idRef);
		return node;
	}

	/// <summary>
	/// Like CreateNodeWithId but first adds a reference to a freshly drawn id, passed with 2, so
	/// the node carries the new id ahead of the given one.
	/// </summary>
	internal ChildRecordSet CreateNodePair(ChartBook book, string kind, long id)
	{
		ChildRecordSet node = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301356944) + kind], true);
		ChildRecordSet newRef = ChartFactory.mwt(NumbersWorkbookSaver.nextId = NumbersWorkbookSaver.nextId + 1, 2);
		node.avvy.Add(newRef);
		ChildRecordSet idRef = ChartFactory.mwt(id, 3);
		node.avvy.Add(idRef);
		return node;
	}

	/// <summary>
	/// Requires IndexParentId, which ReadSheetParts sets before calling this. With nextId at 200,
	/// the index entry gets 201 and CreateNodePair draws 202. The second ChartFactory.mwt call
	/// reads the counter afresh instead of using a saved id.
	/// </summary>
	internal void WriteIndexedNode(ChartBook book, int sheetIndex, long sheetId)
	{
		ChartBook indexBook = ChartBook.aici(book, StringTable.xjd(-301279014), IndexParentId);
		long nodeId = NumbersWorkbookSaver.nextId = NumbersWorkbookSaver.nextId + 1;
		ChildRecordSet nodeRef = ChartFactory.mwt(nodeId, 2);
		// The size is computed before the reference joins the index parent's children.
		nodeRef.bcoc = nodeRef.ComputeSize();
		indexBook.aicg.aich.avvy.Add(nodeRef);
		ChartFactory.mwt(book, nodeId, 205, StringTable.xjd(-301278418));
		ChildRecordSet pairNode = CreateNodePair(book, StringTable.xjd(-301280951), sheetId);
		ChartBook.aici(book, new ChartBook(pairNode));
		ChartFactory.mwt(book, NumbersWorkbookSaver.nextId, 205, StringTable.xjd(-301278418));
		// Uses the node id CreateSheetNode recorded for this sheet during WriteSheet, which
		// ReadSheetParts runs for every further sheet before any index entry.
		ChildRecordSet idNode = CreateNodeWithId(book, StringTable.xjd(-301280951), SheetNodeIds[sheetIndex]);
		ChartBook.aici(book, new ChartBook(idNode));
		ChartBook.aicp(book);
	}

	/// <summary>
	/// Writes three primary then three secondary series parts for one sheet; the two loops build
	/// the same structure and differ only in the id set they read. sheetIndex starts at 1 because
	/// sheet 0 gets no CreateSheetNode call. Sheet 1 therefore reads positions 0 to 2, and sheet 2
	/// reads positions 3 to 5.
	/// </summary>
	internal void WriteSeriesParts(ChartBook book, int sheetIndex)
	{
		for (int i = 0; i < 3; i++)
		{
			// Each series part is registered in the book before its content node, which is added
			// at the end of the iteration.
			ChartBook seriesBook = ChartFactory.mws(book, PrimarySeriesIds[(sheetIndex - 1) * 3 + i], 2001, StringTable.xjd(-301278418));
			ChartBook.aici(book, seriesBook);
			// The content holds two values, a fixed reference, then six groups of Kind 5, 6, 7,
			// 14, 19 and 24, each wrapping one Kind 1 entry. Every entry and group gets its size
			// computed after its children are in place.
			ChildRecordSet series = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279554)], true);
			ParseToken token1 = new ParseToken(1, FormatCode.MIT_BYTE);
			CellValueNode value1 = FormulaRecordReader2.NewRecord((FileTarget)series.avvv.biby[1], token1, 1);
			series.avvx.Add(value1);
			ParseToken token2 = new ParseToken(10, FormatCode.MIT_BYTE);
			CellValueNode value2 = FormulaRecordReader2.NewRecord((FileTarget)series.avvv.biby[10], token2, true);
			series.avvx.Add(value2);
			ChildRecordSet headerRef = ChartFactory.mwt(904980L, 2);
			series.avvy.Add(headerRef);
			ChildRecordSet group1 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279589)]);
			ChildRecordSet entry1 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279494)]);
			ParseToken token3 = new ParseToken(1, FormatCode.MIT_TEXT);
			CellValueNode value3 = FormulaRecordReader2.NewRecord((FileTarget)entry1.avvv.biby[1], token3, 0u);
			entry1.avvx.Add(value3);
			ChildRecordSet entryRef1 = ChartFactory.mwt(903843L, 2);
			entry1.avvy.Add(entryRef1);
			entry1.avvw.Kind = 1;
			entry1.bcoc = entry1.ComputeSize();
			group1.avvy.Add(entry1);
			group1.avvw.Kind = 5;
			group1.bcoc = group1.ComputeSize();
			series.avvy.Add(group1);
			ChildRecordSet group2 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279543)]);
			ChildRecordSet entry2 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279698)]);
			ParseToken token4 = new ParseToken(1, FormatCode.MIT_TEXT);
			CellValueNode value4 = FormulaRecordReader2.NewRecord((FileTarget)entry2.avvv.biby[1], token4, 0u);
			entry2.avvx.Add(value4);
			ParseToken token5 = new ParseToken(2, FormatCode.MIT_TEXT);
			CellValueNode value5 = FormulaRecordReader2.NewRecord((FileTarget)entry2.avvv.biby[2], token5, 0u);
			entry2.avvx.Add(value5);
			ParseToken token6 = new ParseToken(3, FormatCode.MIT_TEXT);
			CellValueNode value6 = FormulaRecordReader2.NewRecord((FileTarget)entry2.avvv.biby[3], token6, 0u);
			entry2.avvx.Add(value6);
			entry2.avvw.Kind = 1;
			entry2.bcoc = entry2.ComputeSize();
			group2.avvy.Add(entry2);
			group2.avvw.Kind = 6;
			group2.bcoc = group2.ComputeSize();
			series.avvy.Add(group2);
			ChildRecordSet group3 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279589)]);
			ChildRecordSet entry3 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279494)]);
			ParseToken token7 = new ParseToken(1, FormatCode.MIT_TEXT);
			CellValueNode value7 = FormulaRecordReader2.NewRecord((FileTarget)entry3.avvv.biby[1], token7, 0u);
			entry3.avvx.Add(value7);
			ChildRecordSet entryRef3 = ChartFactory.mwt(903815L, 2);
			entry3.avvy.Add(entryRef3);
			entry3.avvw.Kind = 1;
			entry3.bcoc = entry3.ComputeSize();
			group3.avvy.Add(entry3);
			group3.avvw.Kind = 7;
			group3.bcoc = group3.ComputeSize();
			series.avvy.Add(group3);
			ChildRecordSet group4 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279543)]);
			ChildRecordSet entry4 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279698)]);
			ParseToken token8 = new ParseToken(1, FormatCode.MIT_TEXT);
			CellValueNode value8 = FormulaRecordReader2.NewRecord((FileTarget)entry4.avvv.biby[1], token8, 0u);
			entry4.avvx.Add(value8);
			ParseToken token9 = new ParseToken(2, FormatCode.MIT_TEXT);
			CellValueNode value9 = FormulaRecordReader2.NewRecord((FileTarget)entry4.avvv.biby[2], token9, 0u);
			entry4.avvx.Add(value9);
			ParseToken token10 = new ParseToken(3, FormatCode.MIT_TEXT);
			CellValueNode value10 = FormulaRecordReader2.NewRecord((FileTarget)entry4.avvv.biby[3], token10, 0u);
			entry4.avvx.Add(value10);
			entry4.avvw.Kind = 1;
			entry4.bcoc = entry4.ComputeSize();
			group4.avvy.Add(entry4);
			group4.avvw.Kind = 14;
			group4.bcoc = group4.ComputeSize();
			series.avvy.Add(group4);
			ChildRecordSet group5 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279631)]);
			ChildRecordSet entry5 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279664)]);
			ParseToken token11 = new ParseToken(1, FormatCode.MIT_TEXT);
			CellValueNode value11 = FormulaRecordReader2.NewRecord((FileTarget)entry5.avvv.biby[1], token11, 0u);
			entry5.avvx.Add(value11);
			ParseToken token12 = new ParseToken(2, FormatCode.MIT_BYTE);
			CellValueNode value12 = FormulaRecordReader2.NewRecord((FileTarget)entry5.avvv.biby[2], token12, StringTable.xjd(-301409170));
			entry5.avvx.Add(value12);
			entry5.avvw.Kind = 1;
			entry5.bcoc = entry5.ComputeSize();
			group5.avvy.Add(entry5);
			group5.avvw.Kind = 19;
			group5.bcoc = group5.ComputeSize();
			series.avvy.Add(group5);
			ChildRecordSet group6 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279543)]);
			ChildRecordSet entry6 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279698)]);
			ParseToken token13 = new ParseToken(1, FormatCode.MIT_TEXT);
			CellValueNode value13 = FormulaRecordReader2.NewRecord((FileTarget)entry6.avvv.biby[1], token13, 0u);
			entry6.avvx.Add(value13);
			ParseToken token14 = new ParseToken(2, FormatCode.MIT_TEXT);
			CellValueNode value14 = FormulaRecordReader2.NewRecord((FileTarget)entry6.avvv.biby[2], token14, 0u);
			entry6.avvx.Add(value14);
			ParseToken token15 = new ParseToken(3, FormatCode.MIT_TEXT);
			CellValueNode value15 = FormulaRecordReader2.NewRecord((FileTarget)entry6.avvv.biby[3], token15, 0u);
			entry6.avvx.Add(value15);
			entry6.avvw.Kind = 1;
			entry6.bcoc = entry6.ComputeSize();
			group6.avvy.Add(entry6);
			group6.avvw.Kind = 24;
			group6.bcoc = group6.ComputeSize();
			series.avvy.Add(group6);
			ChartBook.aici(book, new ChartBook(series));
		}
		// Same build as the first loop, keyed by SecondarySeriesIds.
		for (int j = 0; j < 3; j++)
		{
			ChartBook seriesBook = ChartFactory.mws(book, SecondarySeriesIds[(sheetIndex - 1) * 3 + j], 2001, StringTable.xjd(-301278418));
			ChartBook.aici(book, seriesBook);
			ChildRecordSet series = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279554)], true);
			ParseToken token1 = new ParseToken(1, FormatCode.MIT_BYTE);
			CellValueNode value1 = FormulaRecordReader2.NewRecord((FileTarget)series.avvv.biby[1], token1, 1);
			series.avvx.Add(value1);
			ParseToken token2 = new ParseToken(10, FormatCode.MIT_BYTE);
			CellValueNode value2 = FormulaRecordReader2.NewRecord((FileTarget)series.avvv.biby[10], token2, true);
			series.avvx.Add(value2);
			ChildRecordSet headerRef = ChartFactory.mwt(904980L, 2);
			series.avvy.Add(headerRef);
			ChildRecordSet group1 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279589)]);
			ChildRecordSet entry1 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279494)]);
			ParseToken token3 = new ParseToken(1, FormatCode.MIT_TEXT);
			CellValueNode value3 = FormulaRecordReader2.NewRecord((FileTarget)entry1.avvv.biby[1], token3, 0u);
			entry1.avvx.Add(value3);
			ChildRecordSet entryRef1 = ChartFactory.mwt(903843L, 2);
			entry1.avvy.Add(entryRef1);
			entry1.avvw.Kind = 1;
			entry1.bcoc = entry1.ComputeSize();
			group1.avvy.Add(entry1);
			group1.avvw.Kind = 5;
			group1.bcoc = group1.ComputeSize();
			series.avvy.Add(group1);
			ChildRecordSet group2 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279543)]);
			ChildRecordSet entry2 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279698)]);
			ParseToken token4 = new ParseToken(1, FormatCode.MIT_TEXT);
			CellValueNode value4 = FormulaRecordReader2.NewRecord((FileTarget)entry2.avvv.biby[1], token4, 0u);
			entry2.avvx.Add(value4);
			ParseToken token5 = new ParseToken(2, FormatCode.MIT_TEXT);
			CellValueNode value5 = FormulaRecordReader2.NewRecord((FileTarget)entry2.avvv.biby[2], token5, 0u);
			entry2.avvx.Add(value5);
			ParseToken token6 = new ParseToken(3, FormatCode.MIT_TEXT);
			CellValueNode value6 = FormulaRecordReader2.NewRecord((FileTarget)entry2.avvv.biby[3], token6, 0u);
			entry2.avvx.Add(value6);
			entry2.avvw.Kind = 1;
			entry2.bcoc = entry2.ComputeSize();
			group2.avvy.Add(entry2);
			group2.avvw.Kind = 6;
			group2.bcoc = group2.ComputeSize();
			series.avvy.Add(group2);
			ChildRecordSet group3 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279589)]);
			ChildRecordSet entry3 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279494)]);
			ParseToken token7 = new ParseToken(1, FormatCode.MIT_TEXT);
			CellValueNode value7 = FormulaRecordReader2.NewRecord((FileTarget)entry3.avvv.biby[1], token7, 0u);
			entry3.avvx.Add(value7);
			ChildRecordSet entryRef3 = ChartFactory.mwt(903815L, 2);
			entry3.avvy.Add(entryRef3);
			entry3.avvw.Kind = 1;
			entry3.bcoc = entry3.ComputeSize();
			group3.avvy.Add(entry3);
			group3.avvw.Kind = 7;
			group3.bcoc = group3.ComputeSize();
			series.avvy.Add(group3);
			ChildRecordSet group4 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279543)]);
			ChildRecordSet entry4 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279698)]);
			ParseToken token8 = new ParseToken(1, FormatCode.MIT_TEXT);
			CellValueNode value8 = FormulaRecordReader2.NewRecord((FileTarget)entry4.avvv.biby[1], token8, 0u);
			entry4.avvx.Add(value8);
			ParseToken token9 = new ParseToken(2, FormatCode.MIT_TEXT);
			CellValueNode value9 = FormulaRecordReader2.NewRecord((FileTarget)entry4.avvv.biby[2], token9, 0u);
			entry4.avvx.Add(value9);
			ParseToken token10 = new ParseToken(3, FormatCode.MIT_TEXT);
			CellValueNode value10 = FormulaRecordReader2.NewRecord((FileTarget)entry4.avvv.biby[3], token10, 0u);
			entry4.avvx.Add(value10);
			entry4.avvw.Kind = 1;
			entry4.bcoc = entry4.ComputeSize();
			group4.avvy.Add(entry4);
			group4.avvw.Kind = 14;
			group4.bcoc = group4.ComputeSize();
			series.avvy.Add(group4);
			ChildRecordSet group5 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279631)]);
			ChildRecordSet entry5 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279664)]);
			ParseToken token11 = new ParseToken(1, FormatCode.MIT_TEXT);
			CellValueNode value11 = FormulaRecordReader2.NewRecord((FileTarget)entry5.avvv.biby[1], token11, 0u);
			entry5.avvx.Add(value11);
			ParseToken token12 = new ParseToken(2, FormatCode.MIT_BYTE);
			CellValueNode value12 = FormulaRecordReader2.NewRecord((FileTarget)entry5.avvv.biby[2], token12, StringTable.xjd(-301409170));
			entry5.avvx.Add(value12);
			entry5.avvw.Kind = 1;
			entry5.bcoc = entry5.ComputeSize();
			group5.avvy.Add(entry5);
			group5.avvw.Kind = 19;
			group5.bcoc = group5.ComputeSize();
			series.avvy.Add(group5);
			ChildRecordSet group6 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279543)]);
			ChildRecordSet entry6 = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301279698)]);
			ParseToken token13 = new ParseToken(1, FormatCode.MIT_TEXT);
			CellValueNode value13 = FormulaRecordReader2.NewRecord((FileTarget)entry6.avvv.biby[1], token13, 0u);
			entry6.avvx.Add(value13);
			ParseToken token14 = new ParseToken(2, FormatCode.MIT_TEXT);
			CellValueNode value14 = FormulaRecordReader2.NewRecord((FileTarget)entry6.avvv.biby[2], token14, 0u);
			entry6.avvx.Add(value14);
			ParseToken token15 = new ParseToken(3, FormatCode.MIT_TEXT);
			CellValueNode value15 = FormulaRecordReader2.NewRecord((FileTarget)entry6.avvv.biby[3], token15, 0u);
			entry6.avvx.Add(value15);
			entry6.avvw.Kind = 1;
			entry6.bcoc = entry6.ComputeSize();
			group6.avvy.Add(entry6);
			group6.avvw.Kind = 24;
			group6.bcoc = group6.ComputeSize();
			series.avvy.Add(group6);
			ChartBook.aici(book, new ChartBook(series));
		}
	}

	/// <summary>
	/// SheetIds[sheetIndex] must already hold this sheet's id. CreateSheetNode records the sheet
	/// node id and the six series ids that WriteSeriesParts reads by index, so it has to run first.
	/// </summary>
	internal void WriteSheet(ChartBook book, Workbook workbook, int sheetIndex)
	{
		string label = StringTable.xjd(-301278418);
		ChartFactory.mwt(book, SheetIds[sheetIndex], 2, label);
		ChildRecordSet sheetNode = CreateSheetNode(book, StringTable.xjd(-301279321), workbook.Worksheets[sheetIndex].Name);
		ChartBook.aici(book, new ChartBook(sheetNode));
		WriteSeriesParts(book, sheetIndex);
	}

	/// <summary>
	/// Scans the children in order and returns the first value of the first Kind 2 child as a long,
	/// or 0 when there is none.
	/// </summary>
	internal long FindFirstSheetId(ChildNode node, Workbook workbook, ChartBook book)
	{
		foreach (ChildNode item in node.avvy)
		{
			if (item.avvw.Kind == 2)
			{
				return (long)item.avvx[0].amsn;
			}
		}
		return 0L;
	}

	/// <summary>
	/// Works on a copy of the child list, so changes to node.avvy during the loop do not change
	/// which children are visited. At least five children are needed, since the fifth supplies the
	/// title and subtitle; with fewer, the ArrayList indexer throws ArgumentOutOfRangeException.
	/// Children of kinds not tested here are ignored.
	/// </summary>
	internal void ReadSheetParts(ChildNode node, Workbook workbook, ChartBook book)
	{
		ArrayList arrayList = new ArrayList(node.avvy);
		TitleText = (string)((ChildNode)arrayList[4]).avvx[0].amsn;
		SubtitleName = (string)((ChildNode)arrayList[4]).avvy[0].avvx[0].amsn;
		SubtitleText = (string)((ChildNode)arrayList[4]).avvy[0].avvx[1].amsn;
		foreach (ChildNode item in arrayList)
		{
			if (item.avvw.Kind == 1)
			{
				SheetIds.bgfz((long)item.avvx[0].amsn);
				continue;
			}
			if (item.avvw.Kind == 4)
			{
				HeaderId = (long)item.avvx[0].amsn;
				continue;
			}
			if (item.avvw.Kind == 5)
			{
				// For each worksheet after the first, a new id is recorded, and a reference to it
				// is inserted at position i of the second part's children so references follow
				// sheet order. Then the sheet's parts are written. With three worksheets, ids for
				// sheets 1 and 2 go in at positions 1 and 2, each followed by WriteSheet.
				// book.aice must have at least two entries.
				if (workbook.Worksheets.Count > 1)
				{
					for (int i = 1; i < workbook.Worksheets.Count; i++)
					{
						long sheetId = NumbersWorkbookSaver.nextId = NumbersWorkbookSaver.nextId + 1;
						SheetIds.bgfz(sheetId);
						ChildRecordSet data = ChartFactory.mwt(sheetId, 1);
						book.aice[1].aich.avvy.Insert(i, data);
						WriteSheet(book, workbook, i);
					}
				}
				// Set only after the sheets are written and before the index entries, which need
				// it; WriteIndexedNode then adds one entry per further sheet.
				IndexParentId = (long)item.avvx[0].amsn;
				for (int i2 = 1; i2 < workbook.Worksheets.Count; i2++)
				{
					WriteIndexedNode(book, i2, SheetIds[i2]);
				}
				continue;
			}
			if (item.avvw.Kind == 6)
			{
				SeriesId = (long)item.avvx[0].amsn;
				continue;
			}
			if (item.avvw.Kind == 12)
			{
				Origin = new Point2D((float)item.avvx[0].amsn, (float)item.avvx[1].amsn);
			}
		}
	}

	/// <summary>
	/// Finds the part keyed by the fixed string and id, and records the first value of each of its
	/// children, in child order, as an id. ResultIds is replaced on each call, so a set returned
	/// earlier stays as it was while the field moves to the new one.
	/// </summary>
	internal static BitFlagSet CollectChildIds(ChartBook book, long id)
	{
		ResultIds = new BitFlagSet(64);
		ChildRecordSet parent = (ChildRecordSet)(object)ChartBook.aici(book, StringTable.xjd(-301279014), id).aicm().aich;
		int count = parent.avvy.Count;
		for (int i = 0; i < count; i++)
		{
			long childId = (long)parent.avvy[i].avvx[0].amsn;
			ResultIds.bgfz(childId);
		}
		return ResultIds;
	}
}
