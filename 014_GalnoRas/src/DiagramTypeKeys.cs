/*
 * Calls ResolveInstance for Diagram on construction and supplies a fixed key array of four long
 * values to the base class.
 */
using System.Collections.Generic;
using Aspose.Diagram;

internal sealed class DiagramTypeKeys : InstanceCreatorBase<DiagramTypeKeys>
{
    public DiagramTypeKeys()
    {
        ResolveInstance<Diagram>();
    }

    protected override long[] GetKeys()
    {
        return new List<long>
        {
            0L,
            0L,
            0L,
            0L,
        }.ToArray();
    }
}
