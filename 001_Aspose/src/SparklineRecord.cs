/*
 * Builds a record of type 1043 whose body is sized by FormulaHeaderReader.baqa and filled from
 * offset 0 by bapy.
 */
using Aspose.Cells.Charts;

internal sealed class SparklineRecord : RecordBase
{
    internal SparklineRecord(Sparkline sparkline)
    {
        this.syh = 1043;
        FormulaHeaderReader reader = new FormulaHeaderReader(sparkline);
        int size = reader.baqa();
        this.syg = new byte[size];
        reader.bapy(this.syg, 0);
    }
}
