internal abstract partial class DataTableCalc : CalcNodeBase
{
    /// <summary>
    /// Holds one slot for each index from 0 to area.bmva().cbls(), inclusive. All slots are set to
    /// NullRef at construction.
    /// </summary>
    internal readonly FormulaValue2[] RowValues;

    /// <summary>
    /// Indexed first by sheet, then by cell index. Each sheet's array is created on first use, with
    /// that sheet's befc as its length. Each entry holds a cell's recorded state and the
    /// ChangeStamp at which it was recorded. ApplyCellValues writes them all back.
    /// </summary>
    internal PendingCellEntry[][] CachedCells;

    /// <summary>
    /// CachedKeys and CachedValues are parallel arrays: RestoreCellKeys adds keys[i] with
    /// values[i], so both must have the same length.
    /// </summary>
    internal object[] CachedKeys;

    internal object[] CachedValues;

    internal FormulaValue2 CurrentValue;

    internal FormulaValue2 LastValue;

    internal global::System.Collections.Hashtable SourceLookup;

    internal global::System.Collections.Hashtable ResultLookup;

    /// <summary>
    /// Stamped onto PendingCellEntry objects when they are created or touched. BumpStamp raises it
    /// by one.
    /// </summary>
    protected short ChangeStamp;

    /// <summary>
    /// Passed to the cbmz traversals. Calculate replaces it with a copy before the second
    /// traversal, keeping FirstRow and LastRow.
    /// </summary>
    private DataTableCalc.DataTableVisitor visitor;

    internal abstract FormulaValue2 ComputeValue(int depth, CellRecord4 record);

    internal abstract void ComputeCell(FormulaCell cell);

    internal DataTableCalc(AnchoredArea area, EvalContext3 context)
        : base(area, context)
    {
        this.visitor = new DataTableCalc.DataTableVisitor(this);
        this.RowValues = new FormulaValue2[area.bmva().cbls() + 1];
        object[] values = this.RowValues;
        ArrayUtil.FillObjects(values, 0, this.RowValues.Length, NullTypeMarker.NullRef);
        this.CurrentValue = NullTypeMarker.NullRef;
        this.LastValue = NullTypeMarker.NullRef;
    }

    internal virtual void Prepare()
    {
    }

    /// <summary>
    /// Makes this node the active filter and sets aazi to aazk while it runs, then restores both on
    /// every exit path. The first call runs Prepare when CachedCells is null.
    /// </summary>
    internal override void Calculate(FormulaCell cell)
    {
        CalcState state = this.alsn.alwv;
        CellFilterSet filterSet = state.aazh;
        int savedIndex = state.aazi;
        state.aazi = state.aazk;
        CalcNodeBase savedFilter = filterSet.filter;
        filterSet.filter = this;
        if (this.CachedCells == null)
        {
            Prepare();
        }
        if (this.alss)
        {
            // The area is widened by one row above and one column to the left before the
            // traversal. A StartRow of 5 and StartColumn of 2 start the visit at row 4, column 1.
            Aspose.Cells.CellArea area = Aspose.Cells.CellArea.cblr(this.bpuy);
            area.StartColumn--;
            area.StartRow--;
            try
            {
                this.alsn.alwh.cbmz(area, area.StartRow, area.StartColumn, this.visitor, false, false);
            }
            catch (AbortException)
            {
                // An abort clears alss, so later calls skip this traversal and evaluation carries
                // on below.
                this.alss = false;
            }
            // When cell.avdi() is 2, the state is restored by hand here, because this return sits
            // outside the try whose finally would otherwise restore it.
            if (cell.avdi() == 2)
            {
                state.aazi = savedIndex;
                filterSet.filter = savedFilter;
                if (this.bpuz < 1 && state.aazg)
                {
                    RestoreCellKeys();
                }
                return;
            }
        }
        try
        {
            // alsr marks an evaluation already in progress. A nested call works on a copy of the
            // context and puts back both the context and CurrentValue before returning. The
            // finally block still restores the filter state.
            if (this.alsr)
            {
                EvalContext3 savedContext = this.alsn;
                FormulaValue2 savedValue = this.CurrentValue;
                this.alsn = new EvalContext3(this.alsn);
                // A pending traversal runs once here over the full area, from its end row and
                // column. It uses the rows the visitor recorded, through a fresh copy of the
                // visitor.
                if (this.alss)
                {
                    this.alss = false;
                    this.alsp = this.visitor.FirstRow;
                    this.alsq = this.visitor.LastRow;
                    this.visitor = new DataTableCalc.DataTableVisitor(this.visitor);
                    this.alsn.alwh.cbmz(this.bpuy, this.bpuy.EndRow, this.bpuy.EndColumn, this.visitor, true, true);
                }
                else
                {
                    EvaluateCell(cell);
                    this.bpuz--;
                }
                this.alsn = savedContext;
                this.CurrentValue = savedValue;
                return;
            }
            // The outermost call sets alsr around its own evaluation. bpuz drops by one for each
            // evaluated cell.
            this.alsr = true;
            EvaluateCell(cell);
            this.alsr = false;
            this.bpuz--;
        }
        finally
        {
            state.aazi = savedIndex;
            filterSet.filter = savedFilter;
            // Once bpuz falls below 1 while aazg is set, cellKeys is rebuilt from the cached
            // pairs.
            if (this.bpuz < 1 && state.aazg)
            {
                RestoreCellKeys();
            }
        }
    }

    internal override bool IsDataTable
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Clears cellKeys and refills it from CachedKeys and CachedValues. When there are no cached
    /// keys, it clears aazg instead. Hashtable.Add throws if a key repeats.
    /// </summary>
    private void RestoreCellKeys()
    {
        CalcState state = this.alsn.alwv;
        state.aazh.cellKeys.Clear();
        if (this.CachedKeys == null)
        {
            state.aazg = false;
            return;
        }
        object[] keys = this.CachedKeys;
        object[] values = this.CachedValues;
        global::System.Collections.Hashtable cellKeys = state.aazh.cellKeys;
        for (int index = 0; index < keys.Length; index = checked(index + 1))
        {
            cellKeys.Add(keys[index], values[index]);
        }
    }

    /// <summary>
    /// For a row other than the visitor's FirstRow, the input value is loaded from the row tree. On
    /// FirstRow, the current CurrentValue is used instead. ComputeCell then runs, and
    /// ApplyCellValues writes every cached entry back.
    /// </summary>
    private void EvaluateCell(FormulaCell cell)
    {
        if (this.visitor.FirstRow != cell.avdb)
        {
            TreeNode node = this.alsn.alwh.Rows.chom.vyf(cell.avdb);
            TryLoadValue(node, false);
        }
        else
        {
            this.CurrentValue.ziu(this.alsn, 1);
            this.alsn.alwv.abai(this.alsk, this.alsn.alww(this.CurrentValue, false));
        }
        ComputeCell(cell);
        ApplyCellValues(cell);
    }

    /// <summary>
    /// Walks aazj backwards from aazi − 1 down to start and records each cell in CachedCells. A
    /// cell seen again only gets the new ChangeStamp, so its first recorded state is kept. aazi is
    /// set to start during the walk and restored afterwards.
    /// </summary>
    internal override void CaptureRange(int start)
    {
        CalcState state = this.alsn.alwv;
        int savedIndex = state.aazi;
        state.aazi = start;
        EvalContext3 context = new EvalContext3(this.alsn);
        PendingCellEntry[][] cached = this.CachedCells;
        for (int index = savedIndex - 1; index >= start; index--)
        {
            long key = state.aazj[index];
            context.alww(FormulaCell.avde(key));
            FormulaCell cell = context.adrp.Cells.cbmg[FormulaCell.avds(key)];
            if (cached[context.alwt] == null)
            {
                PendingCellEntry[] entries = new PendingCellEntry[context.alwh.cbmg.befc];
                cached[context.alwt] = entries;
                entries[cell.avcx] = new PendingCellEntry(cell.avdi(), cell.avcz, cell.avda, this.ChangeStamp);
            }
            else if (cached[context.alwt][cell.avcx] == null)
            {
                cached[context.alwt][cell.avcx] = new PendingCellEntry(cell.avdi(), cell.avcz, cell.avda, this.ChangeStamp);
            }
            else
            {
                cached[context.alwt][cell.avcx].absa = this.ChangeStamp;
            }
            cell.avds(context);
        }
        state.aazi = savedIndex;
    }

    internal override bool RequiresRecalc
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Follows the same create-or-stamp rule as CaptureRange: a later call for an existing entry
    /// updates only its stamp, never its value.
    /// </summary>
    internal override void StoreCellValue(int sheetIndex, int cellIndex, byte type, ValueKind5 kind, object value)
    {
        PendingCellEntry[][] cached = this.CachedCells;
        if (cached[sheetIndex] == null)
        {
            PendingCellEntry[] entries = new PendingCellEntry[this.alsn.alwv.aayh[sheetIndex].Cells.cbmg.befc];
            cached[sheetIndex] = entries;
            entries[cellIndex] = new PendingCellEntry(type, kind, value, this.ChangeStamp);
        }
        else if (cached[sheetIndex][cellIndex] == null)
        {
            cached[sheetIndex][cellIndex] = new PendingCellEntry(type, kind, value, this.ChangeStamp);
        }
        else
        {
            cached[sheetIndex][cellIndex].absa = this.ChangeStamp;
        }
    }

    internal void BumpStamp()
    {
        this.ChangeStamp++;
    }

    /// <summary>
    /// Looks up alsm in the node; an index of −1 means absent and sets CurrentValue to NullRef. The
    /// stamp is bumped at most once: after a bump the method returns false, so a caller that passes
    /// the result back in does not bump again. A value whose zja() is true never causes a bump.
    /// </summary>
    internal bool TryLoadValue(TreeNode node, bool bumpStamp)
    {
        int index = node.oni(this.alsm);
        if (index > -1)
        {
            CellRecord4 record = node.ReadValueAt(index, new CellRecord4(), 5);
            this.CurrentValue = this.ComputeValue(node.GetDepth(), record);
            if (this.alsi || this.alsh)
            {
                if (bumpStamp && !this.CurrentValue.zja())
                {
                    BumpStamp();
                    bumpStamp = false;
                }
                this.alsn.alwv.abai(this.alsk, this.alsn.alww(this.CurrentValue, false));
            }
        }
        else
        {
            this.CurrentValue = NullTypeMarker.NullRef;
            if (this.alsi || this.alsh)
            {
                this.alsn.alwv.abai(this.alsk, this.CurrentValue);
            }
        }
        return bumpStamp;
    }

    /// <summary>
    /// When aazk plus 5 exceeds aazl, passes this cell's encoded key to abak and throws
    /// StreamFormatException2.
    /// </summary>
    protected void EnsureCapacity(FormulaCell cell)
    {
        CalcState state = this.alsn.alwv;
        if (state.aazk + 5u > state.aazl)
        {
            state.abak(FormulaCell.avde(this.alsn.alwt, cell.avcx));
            throw new StreamFormatException2();
        }
    }

    /// <summary>
    /// The current cell's entry is created without a stamp, or refreshed with LoadFrom if it
    /// exists. Then every non-null entry of every sheet is written back with SaveTo, not only this
    /// cell's entry.
    /// </summary>
    internal void ApplyCellValues(FormulaCell cell)
    {
        PendingCellEntry[][] cached = this.CachedCells;
        Aspose.Cells.WorksheetCollection sheets = this.alsn.alwv.aayh;
        if (cached[this.alsn.alwt] == null)
        {
            cached[this.alsn.alwt] = new PendingCellEntry[this.alsn.alwh.cbmg.befc];
        }
        if (cached[this.alsn.alwt][cell.avcx] == null)
        {
            cached[this.alsn.alwt][cell.avcx] = new PendingCellEntry(cell.avdi(), cell.avcz, cell.avda);
        }
        else
        {
            cached[this.alsn.alwt][cell.avcx].LoadFrom(cell);
        }
        for (int sheetIndex = 0; sheetIndex < cached.Length; sheetIndex++)
        {
            if (cached[sheetIndex] != null)
            {
                BlockRange cells = sheets[sheetIndex].Cells.cbmg;
                PendingCellEntry[] entries = cached[sheetIndex];
                for (int entryIndex = 0; entryIndex < entries.Length; entryIndex++)
                {
                    if (entries[entryIndex] != null)
                    {
                        entries[entryIndex].SaveTo(cells[entryIndex]);
                    }
                }
            }
        }
    }

    private sealed partial class DataTableVisitor : IMatcher
    {
        [FieldFlagAttribute]
        private readonly DataTableCalc owner;

        internal int FirstRow;

        internal int LastRow;

        private readonly CellRecord4 record;

        private bool firstFlag;

        private bool secondFlag;

        internal DataTableVisitor(DataTableCalc owner)
        {
            this.record = new CellRecord4();
            this.firstFlag = true;
            this.secondFlag = true;
            this.FirstRow = owner.alsl;
            this.owner = owner;
        }

        /// <summary>
        /// The copy takes owner, both row bounds and both flags from source. The flag values set
        /// just above are overwritten.
        /// </summary>
        internal DataTableVisitor(DataTableCalc.DataTableVisitor source)
        {
            this.record = new CellRecord4();
            this.firstFlag = true;
            this.secondFlag = true;
            this.owner = source.owner;
            this.FirstRow = source.FirstRow;
            this.LastRow = source.LastRow;
            this.firstFlag = source.firstFlag;
            this.secondFlag = source.secondFlag;
        }
    }
}
