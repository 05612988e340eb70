/*
 * Turns stored formula bytes into text with one of two engines, chosen on every call from the
 * worksheets' settings; both engines are built over the same worksheet collection.
 */
using Aspose.Cells;

internal sealed class FormulaConverter
{
    private FormulaDecompiler decompiler;

    private FormulaDecoder decoder;

    [FieldFlag]
    private readonly WorksheetCollection worksheets;

    internal FormulaConverter(WorksheetCollection sheets)
    {
        worksheets = sheets;
        decompiler = new FormulaDecompiler(sheets);
        decoder = new FormulaDecoder(sheets);
    }

    /// <summary>
    /// Sets the same option on both engines, so the result does not depend on which one the
    /// settings pick.
    /// </summary>
    internal void SetFlag(bool value)
    {
        decompiler.wrapReferences = value;
        decoder.UseBracketedRefs = value;
    }

    internal string Encode(int index, byte[] data, int offset, int length, bool flag)
    {
        return Encode(index, -1, data, offset, length, flag);
    }

    internal string Encode(int index, int baseIndex, byte[] data, int offset, int length, bool flag)
    {
        if (worksheets.GetSettings().UseFormulaDecoder())
        {
            return decoder.DecodeFormula(index, baseIndex, data, offset, length, flag);
        }
        return decompiler.DecompileFormula(index, baseIndex, data, offset, length, flag);
    }
}
