/*
 * Carries the settings of a pivot table's data source, such as its type, field list, raw data,
 * names, reference and cache index, for the PivotCache it belongs to. Apart from GetSourceType and
 * CopyFrom, its PivotSource overrides do nothing or hand back their input or null.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class PivotSourceInfo : PivotSource {
    /// <summary>
    /// Stays -1 until it is set or copied; CopyFrom passes the copied value through the CopyOptions
    /// when one is given.
    /// </summary>
    internal int CacheIndex = -1;
    internal PivotTableSourceType SourceType;
    internal ArrayList SourceFields;
    internal byte[] SourceData;
    internal string SourceName;
    internal string ConnectionName;
    [FieldFlag]
    internal PivotCache OwnerCache;
    internal string SourceReference;

    internal PivotSourceInfo(PivotTableSourceType sourceType, PivotCache cache) {
        SourceType = sourceType;
        OwnerCache = cache;
    }
    internal override void Refresh() { }
    internal override FormulaParser3 ResolveSource(FormulaParser3 parser, CellFlags2 flags) {
        return parser;
    }
    [SpecialName]
    internal override PivotTableSourceType GetSourceType() {
        return SourceType;
    }
    internal override string[] GetFieldNames(FormatOptions options, bool flag) {
        return null;
    }
    internal override void SetFieldNames(string[] names, FormulaParser3 parser) { }
    internal override void DeleteCells(int index, int count, Worksheet sheet) {
    }
    internal override void MoveCells(int index, int count, Worksheet sheet) {
    }
    internal override void InsertCells(int index, int count, Worksheet sheet) {
    }
    internal override void CopyFrom(PivotSource source, CopyOptions options) {
        // The cast throws InvalidCastException if source is another PivotSource type.
        PivotSourceInfo other = (PivotSourceInfo)source;
        SourceType = source.GetSourceType();
        // The field list and data array are assigned, not cloned, so both objects share them.
        SourceFields = other.SourceFields;
        CacheIndex = options == null ? other.CacheIndex : options.cdad(other.CacheIndex);
        SourceData = other.SourceData;
        ConnectionName = other.ConnectionName;
        SourceName = other.SourceName;
        SourceReference = other.SourceReference;
    }
}
