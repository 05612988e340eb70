/*
 * Runs a batch of afn items together. Each item's context gets a new jas under ggq, with the ggq
 * value read first kept in retSF. Each item also gets a ScopedTimingOperation, and all of these go
 * to the ugj service of the first item's context. The finally block passes each kept value back
 * and closes the context.
 */
using System;

internal sealed class ParallelBatchExecutor : StreamRunnerBase<afn>
{
    public override void ExecuteParallel(tst context, TimeSpan start, params afn[] cs)
    {
        // An empty batch returns before the context is touched.
        if (cs.Length == 0) return;

        atdk(context.__ne6caaa50b624207f9640e9fc().arpu());

        var retSF = new ggq[cs.Length];
        var usI = new DocumentNodeBase[cs.Length];
        try
        {
            for (int i = 0; i < cs.Length; i++)
            {
                var start2 = cs[i];
                retSF[i] = ((bzm)start2.Context).__nc39ac3192daa44cbb7dcb2df<ggq>();
                ((lcr)start2.Context).__n943af8a77af194450eee7a6a<ggq>(new jas((sdm)(object)start2.Context));
                usI[i] = new ScopedTimingOperation(start2, start);
            }
            ((bzm)cs[0].Context).__nc39ac3192daa44cbb7dcb2df<ugj>().__nd9e2d1d3c52dc057f8e83749(this, usI, context, start);
        }
        finally
        {
            for (int i = 0; i < cs.Length; i++)
                ((lcr)cs[i].Context).__n943af8a77af194450eee7a6a<ggq>(retSF[i]);
            context.__ne3b0c44298fc1c149afbf4c8();
        }
    }
}
