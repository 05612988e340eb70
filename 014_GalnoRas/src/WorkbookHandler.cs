/*
 * Creating an instance resolves an Aspose.Cells Workbook through the inherited ResolveInstance,
 * and GetKeyParts returns four parts.
 */
using System.Collections.Generic;

internal sealed class WorkbookHandler : InstanceCreatorBase<WorkbookHandler>
{
    public WorkbookHandler()
    {
        ResolveInstance<Aspose.Cells.Workbook>();
    }

    protected override long[] GetKeyParts()
    {
        return new List<long> { 0L, 0L, 0L, 0L }.ToArray();
    }
}
