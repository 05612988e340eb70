/// <summary>
/// Abstract base for the places a pivot cache reads from. CreateSource picks the subclass from the
/// source type: Sheet gives PivotCacheSheetSource, Consolidation gives PivotFieldSet, and every
/// other type gives PivotSourceInfo. The helper methods rely on that mapping: after checking
/// GetSourceType, they cast this to the matching subclass.
/// </summary>
internal abstract class PivotSource
{
    internal abstract void Refresh();
    internal abstract FormulaParser3 ResolveSource(FormulaParser3 parser, CellFlags2 flags);
    internal abstract void CopyFrom(PivotSource source, Aspose.Cells.CopyOptions options);
    internal abstract void InsertCells(int index, int count, Aspose.Cells.Worksheet sheet);
    internal abstract void DeleteCells(int index, int count, Aspose.Cells.Worksheet sheet);
    internal abstract void MoveCells(int index, int count, Aspose.Cells.Worksheet sheet);
    internal abstract string[] GetFieldNames(FormatOptions options, bool flag);
    internal abstract void SetFieldNames(string[] names, FormulaParser3 parser);
    internal abstract Aspose.Cells.Pivot.PivotTableSourceType GetSourceType();

    protected PivotSource()
    {
    }

    /// <summary>
    /// A Sheet source gives a one-element array holding its current range. Any other type goes
    /// through the PivotFieldSet cast and yields one range per consolidation item, in item order.
    /// </summary>
    internal Aspose.Cells.Range[] GetSourceRanges()
    {
        if (this.GetSourceType() == Aspose.Cells.Pivot.PivotTableSourceType.Sheet)
        {
            return new Aspose.Cells.Range[]{((PivotCacheSheetSource)this).GetCurrentRange()};
        }

        PivotFieldSet fieldSet = (PivotFieldSet)this;
        Aspose.Cells.Range[] ranges = new Aspose.Cells.Range[fieldSet.ConsolidationItems.Length];
        
        for (int index = 0; index < fieldSet.ConsolidationItems.Length; index++)
        {
            ConsolidationItem item = fieldSet.ConsolidationItems[index];
            ranges[index] = item.SheetSource.GetCurrentRange();
        }
        
        return ranges;
    }

    /// <summary>
    /// Subclasses may override this; the base reports an offset of 0.
    /// </summary>
    internal virtual int GetSourceOffset()
    {
        return 0;
    }

    /// <summary>
    /// True for every source type except Sheet and Consolidation.
    /// </summary>
    internal bool HasCacheSource()
    {
        return this.GetSourceType() != Aspose.Cells.Pivot.PivotTableSourceType.Sheet && !(this.GetSourceType() ==
             Aspose.Cells.Pivot.PivotTableSourceType.Consolidation);
    }

    /// <summary>
    /// True only for an External source whose SourceData is set.
    /// </summary>
    internal bool IsExternalWithConnection()
    {
        if (this.GetSourceType() == Aspose.Cells.Pivot.PivotTableSourceType.External && (this as
             PivotSourceInfo).SourceData != null)
        {
            return true;
        }

        return false;
    }

    internal static PivotSource CreateSource(Aspose.Cells.Pivot.PivotCache cache, Aspose.Cells.Pivot.PivotTableSourceType sourceType)
    {
        if (sourceType != Aspose.Cells.Pivot.PivotTableSourceType.Sheet)
        {
            if (sourceType == Aspose.Cells.Pivot.PivotTableSourceType.Consolidation)
            {
                return new PivotFieldSet(cache);
            }
        }
        else
        {
            return new PivotCacheSheetSource(cache);
        }

        return new PivotSourceInfo(sourceType, cache);
    }
}
