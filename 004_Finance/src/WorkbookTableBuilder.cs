/*
 * Builds lookup tables from a row of cells: format and border lists with deduplicated entries,
 * column and row records, and notes. Build seeds two default formats and one default border, then
 * adds cell 0 as unmerged, cell 15 as merged, and the remaining cells. Unmerged cells go to
 * columnEntries and dataIndexMap, merged ones to rowEntries and headerIndexMap, keyed by position.
 */
using System.Collections;
using Aspose.Finance.Xbrl;
sealed class WorkbookTableBuilder
{
	public WorkbookTableBuilder()
	{
	}

	internal ArrayList formatEntries = new ArrayList();


	internal ArrayList borderEntries = new ArrayList();


	internal ArrayList columnEntries = new ArrayList();


	internal ArrayList rowEntries = new ArrayList();


	internal ArrayList noteEntries = new ArrayList();


	internal Hashtable headerIndexMap = new Hashtable();


	internal Hashtable dataIndexMap = new Hashtable();


	internal static WorkbookTableBuilder Build(ManifestBuilder firstExtractor)
	{
		WorkbookTableBuilder builder = new WorkbookTableBuilder();
		builder.AddDefaultEntries();
		builder.AddDefaultBorders();
		// Index 15 is read directly, so the row must hold at least 16 cells.
		ItemCollection2 firstRowCells = firstExtractor.model.nzu().ngs();
		Cell2 current = firstRowCells[0];
		current.SetMerged(false);
		builder.AddCellRecord(current, 0);
		current = firstRowCells[15];
		current.SetMerged(true);
		builder.AddCellRecord(current, 15);
		// Starts at 1 and skips 15, so each position is recorded once; a repeated position would
		// make Hashtable.Add throw.
		for (int i = 1; i < firstRowCells.Count; i++) {
			if (i != 15) {
				current = firstRowCells[i];
				builder.AddCellRecord(current, i);
			}
		}
		return builder;
	}


	internal void AddDefaultEntries()
	{
		ValueSpec2 spec = new ValueSpec2();
		spec.simpleValue = new ComparisonKey();
		spec.simpleValue.name = "general";
		// ArrayList.Add returns the new index, so "general" is format 0 and "numFormatDefault" is
		// format 1.
		spec.ordinal = formatEntries.Add(spec);
		ValueSpec2 spec2 = new ValueSpec2();
		spec2.simpleValue = new ComparisonKey();
		spec2.simpleValue.name = "numFormatDefault";
		spec2.ordinal = formatEntries.Add(spec2);
	}


	internal void AddDefaultBorders()
	{
		CellBorderSettings borders = new CellBorderSettings();
		borders.topEdge = new StyleKey();
		borders.bottomEdge = new StyleKey();
		borders.leftEdge = new StyleKey();
		borders.rightEdge = new StyleKey();
		borders.diagonalEdge = new StyleKey();
		// This empty border is entry 0, the index GetBorderIndex returns for cells without
		// validation.
		borders.index = borderEntries.Add(borders);
	}


	internal void AddCellRecord(Cell2 cell, int position)
	{
		ParseState state = new ParseState();
		state.target = cell;
		state.isOpen = cell.IsMerged();
		// isFirst is set only for format codes other than -1 and 0, but count stores the code
		// either way, narrowed to short.
		if (cell.GetRawFormatCode() != -1 && cell.GetRawFormatCode() != 0) {
			state.isFirst = true;
		}
		state.count = (short)cell.GetRawFormatCode();
		if (cell.RawAnnotations() != null) {
			state.depth = (short)cell.Annotations().GetIndexNumber();
			state.isLast = true;
		}
		if (cell.Kind() != 0 || cell.HasCustomLayout()) {
			state.position = GetFormatIndex(cell);
			state.isComplete = true;
		}
		if (cell.RawValidation() != null) {
			state.start = GetBorderIndex(cell);
			state.isRequired = true;
		}
		state.currentItem = CellStyleInfo.FromCell(cell);
		if (state.currentItem != null) {
			state.isVisible = true;
		}
		state.limit = (short)position;
		if (!cell.IsMerged()) {
			int num = columnEntries.Add(state);
			state.currentIndex = num;
			dataIndexMap.Add(position, num);
			// Position 0 is noted as "Data"; other unmerged cells are noted only when they have a
			// name.
			if (position == 0) {
				AddNote(cell, "Data", state.currentIndex);
				return;
			}
			if (cell.Name() != null) {
				AddNote(cell, cell.Name(), state.currentIndex);
				return;
			}
		} else {
			// A merged cell points back to the column record of its shared position, but only when
			// that position is not 0 and was already added.
			if (cell.GetSharedIndex() != 0 && dataIndexMap.ContainsKey(cell.GetSharedIndex())) {
				state.length = ValueConverter2.IntToShort((int)dataIndexMap[cell.GetSharedIndex()]);
			}
			int num2 = rowEntries.Add(state);
			state.currentIndex = num2;
			headerIndexMap.Add(position, num2);
		}
	}


	internal void AddNote(Cell2 cell, string name, int index)
	{
		nn item = new nn();
		item.efk = name;
		item.efl = index;
		noteEntries.Add(item);
	}


	private short GetFormatIndex(Cell2 cell)
	{
		if (cell.Kind() == 0 && !cell.HasCustomLayout())
		{
			return 0;
		}
		ValueSpec2 spec = ValueSpec2.Create(cell);
		// Linear search for an equivalent format; a new one is appended and its list index becomes
		// its ordinal, so the first custom format gets 2.
		for (int i = 0; i < formatEntries.Count; i++)
		{
			ValueSpec2 spec2 = (ValueSpec2)formatEntries[i];
			if (ValueSpec2.AreEquivalent(spec, spec2)) {
				return (short)spec2.ordinal;
			}
		}
		int num = formatEntries.Add(spec);
		spec.ordinal = num;
		return (short)num;
	}

	
	private short GetBorderIndex(Cell2 cell)
	{
		if (!cell.HasValidation()) {
			return 0;
		}
		CellBorderSettings borders = CellBorderSettings.Create(cell);
		for (int i = 0; i < borderEntries.Count; i++) {
			CellBorderSettings borders2 = (CellBorderSettings)borderEntries[i];
			if (CellBorderSettings.AreEqual(borders, borders2)) {
				return (short)borders2.index;
			}
		}
		int num = borderEntries.Add(borders);
		borders.index = num;
		return (short)num;
	}
}
