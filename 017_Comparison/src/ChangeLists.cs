/*
 * Partial class that groups lists of change records, scalable elements, change elements and table
 * changes. The constructor hands fresh empty lists for the first three to the Assign overloads
 * that match their element types.
 */
using System.Collections.Generic;
internal sealed partial class ChangeLists
{
    private List<ChangeRecord2> changeRecords;
    private List<IScalableElement> scalableElements;
    private List<ChangeElement> changeElements;
    private List<TableChange> tableChanges;
    internal ChangeLists()
    {
        this.Assign(new List<ChangeRecord2>());
        this.Assign(new List<IScalableElement>());
        this.Assign(new List<ChangeElement>());
    }
}
