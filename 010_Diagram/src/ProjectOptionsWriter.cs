/*
 * When processed, reads two attributes into a DocumentNode: an integer defaulting to 0 passed to
 * Index, and a BOOL defaulting to False passed to Flag.
 */
using System;

using Aspose.Diagram;

internal sealed class ProjectOptionsWriter : ProcessorBase
{
    private DocumentNode node;

    public ProjectOptionsWriter(DocumentNode p, DisposableBase doc)
        : base(p.GetBinding(), doc)
    {
        node = p;
    }

    protected override void OnProcess()
    {
        node.Index(GetSource().ReadAttribute(StringTable.GetString2(-231360767), 0));
        node.Flag(GetSource().ReadAttribute(StringTable.GetString2(-231360741), BOOL.False));
    }

    protected void Reset()
    {
    }
}
