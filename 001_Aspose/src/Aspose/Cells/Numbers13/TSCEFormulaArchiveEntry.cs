/*
 * Table data entry that holds a cell formula: ReadFormula parses a TSCEFormulaArchive against the
 * table model's FormulaParseRelInfo, and AfterRead adds it to the table model's FormulaMap under
 * key1.
 */
using Aspose.Cells.Protobufs;

using System;


namespace Aspose.Cells.Numbers13
{
    class TSCEFormulaArchiveEntry : TSTTableDataEntry
    {
        TSCEFormulaArchive formulaArchive = null;
        [Internal.Porting.JavaThrows(false)]
        internal override void ReadFormula(ImpProtobuf impProtobuf, ProtobufTag tag, Numbers13Data numbersData, TSTTableModelArchive tableModelArchive)
        {
            try
            {
                formulaArchive = new TSCEFormulaArchive(tableModelArchive, numbersData);
                formulaArchive.Read(impProtobuf, tableModelArchive.FormulaParseRelInfo);
            }
            catch (Exception)
            {
                // Any failure while building or reading the formula becomes a CellsException of
                // type InvalidData, and the original exception is not kept.
                throw new CellsException(ExceptionType.InvalidData, "Read numbers formula error.");
            }
        }
        internal override void AfterRead(Numbers13Data numbersData, TSTTableModelArchive tableModelArchive)
        {
            if (this.formulaArchive != null)
            {
                tableModelArchive.FormulaMap.Add(this.key1, this.formulaArchive);
            }
        }
    }
}
