/*
 * Builds a record with code 249 whose four data bytes hold the pivot area's reference count.
 */
using System;

internal sealed class PivotAreaRecord : RecordBase
{
    internal PivotAreaRecord(Aspose.Cells.Pivot.PivotArea pivotArea)
    {
        this.Code = 249;
        this.Data = new byte[4];
        Array.Copy(BitConverter.GetBytes(pivotArea.referenceCollection.Count),
                   0,
                   this.Data,
                   0,
                   4);
    }
}
