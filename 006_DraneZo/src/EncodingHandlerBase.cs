/*
 * Rebuilds a cmap subtable for a symbolic font. The record is reset first, then filled from the
 * font's MS symbol cmap when one is found, and otherwise from its encoding records.
 */
using DraneZo;

/// <summary>Fills a symbolic font's character map, preferring the font's own symbol table.</summary>
internal sealed class EncodingHandlerBase : FontEncodingValidator
{
    protected override void ApplyCmapTable(OpenTypeFont font, LookupTable4.EntryKey[] entries, ComponentRecord2 record)
    {
        // Records of any other kind are left untouched.
        if (!(record is CmapSubtable))
        {
            return;
        }
        record.Reset();
        // ApplyEncodingRecords runs only when no symbol table is found.
        ComponentRecord2 symbolTable = FindCmapTable(font, PdfASymbolicFontEncodingStrategy.QueueItem.CMapEncodingTableType.MSSymbolTable);
        if (symbolTable != null)
        {
            SymbolicFontCmapHandler.CopyMappings(record, symbolTable);
            return;
        }
        ApplyEncodingRecords(font, record, entries);
    }
}
