/*
 * Loads masters into a diagram. OnEnd reads tokens while source.dsr succeeds, and for each token
 * whose text equals the master key it calls ImportMaster. ImportMaster creates a Master, runs a
 * MasterShapeLoader on it and only then adds it to diagram.Masters.
 */
using System;
using Aspose.Diagram;

internal sealed class MasterLoader : ProcessorBase
{
    private Aspose.Diagram.Diagram diagram;

    public MasterLoader(Aspose.Diagram.Diagram e, DisposableBase f) : base(e.Masters.aeiv(), f)
    {
        diagram = e;
    }

    override protected void OnEnd()
    {
        TokenReader e = new TokenReader();
        // The token text starts empty before the first read.
        e.ooh(String.Empty);
        while (source.dsr(e, GetOwner().wom()))
        {
            if (e.ooh() == StringTable.GetString2(-231437025))
            {
                ImportMaster();
            }
        }
    }

    protected void DefineMasterElements()
    {
        // Registers the same key that OnEnd compares, with a single invoker.
        GetOptions().Register(StringTable.GetString2(-231437025), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231365375)) });
    }

    public void ImportMaster()
    {
        Aspose.Diagram.Master e = new Aspose.Diagram.Master(GetOwner());
        new MasterShapeLoader(diagram, e, GetSource()).Run();
        diagram.Masters.Add(e);
    }
}
