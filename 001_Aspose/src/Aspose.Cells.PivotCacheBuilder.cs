/*
 * Collects the source ranges of a pivot cache into SourceFields, taking one range for a sheet
 * source or one per consolidation entry. When the workbook reports cisy(), each range that names a
 * file is registered in an EntryCollection5, and the root path returned for it is written back as
 * the range's Display. SourceFields keeps its earlier value when cgid is null or its source type
 * is neither Sheet nor Consolidation.
 */
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class PivotCacheBuilder
{
  internal string CacheId;
  internal PivotCache SourceCache;
  internal string RangeName;
  internal string SourceName;
  internal CellAreaReference[] SourceFields;

  internal PivotCacheBuilder(PivotCache cache) => this.SourceCache = cache;

  internal EntryCollection5 BuildLookupTable(bool option, ExportContext7 context)
  {
    bool hasExternalLinks = this.SourceCache.cgic.cgjn.cjet().cisy();
    if (this.SourceCache.cgid != null)
    {
      PivotTableSourceType sourceType = this.SourceCache.cgid.GetSourceType();
      switch (sourceType)
      {
        case PivotTableSourceType.Sheet:
          this.SourceFields = new CellAreaReference[1]
          {
            new CellAreaReference((PivotCacheSheetSource) this.SourceCache.cgid, context)
          };
          break;
        case PivotTableSourceType.Consolidation:
          PivotFieldSet fieldSet = (PivotFieldSet) this.SourceCache.cgid;
          this.SourceFields = new CellAreaReference[fieldSet.abse.Length];
          for (int index = 0; index < this.SourceFields.Length; ++index)
            this.SourceFields[index] = new CellAreaReference(fieldSet.abse[index].bmvc, context);
          break;
      }
    }
    // The collection is created only when the first range with a file name appears, so the result
    // is null when external links are off, there are no ranges, or no range names a file.
    EntryCollection5 entries = null;
    if (hasExternalLinks && this.SourceFields != null)
    {
      for (int index = 0; index < this.SourceFields.Length; ++index)
      {
        if (!string.IsNullOrEmpty(this.SourceFields[index].FileName))
        {
          if (entries == null)
            entries = new EntryCollection5();
          // The first argument to ahyb depends on whether the range's SheetReference equals a
          // fixed table string; the returned rootPath replaces the range's Display.
          FilePathInfo pathInfo = entries.ahyb(this.SourceFields[index].SheetReference == StringTable.xjd(-301439791) ? StringTable.xjd(-301439791) : StringTable.xjd(-301077776), this.SourceFields[index].FileName, StringTable.xjd(-301383537));
          this.SourceFields[index].Display = pathInfo.rootPath;
        }
      }
    }
    return entries;
  }
}
