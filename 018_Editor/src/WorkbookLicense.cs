using System.Collections.Generic;
using Aspose.Cells;

/// <summary>
/// Encoded instance for the <see cref="Workbook"/> class.
/// </summary>
internal sealed class WorkbookLicense : EncodedInstanceBase<WorkbookLicense>
{
    public WorkbookLicense()
    {
        InitializeInstance<Workbook>();
    }


    protected override long[] GetKeyValues()
    {
        return new List<long>
        {
            0L,
            0L,
            0L,
            0L
        }.ToArray();
    }
}
