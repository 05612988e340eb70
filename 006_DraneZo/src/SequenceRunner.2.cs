/// <summary>
/// Runs a sequence as a two-level loop over the outer and inner counts from the progress object,
/// setting each index before running the context's current step with this visitor and then
/// completing it. OnRunStarting and OnRunFinished wrap the whole run, and OnOuterStarting and
/// OnOuterFinished wrap each outer pass. A cancellation seen after a step ends both loops, yet
/// OnOuterFinished and OnRunFinished still run. While tracing is on, the start, each step and the
/// end are logged with the current time.
/// </summary>
internal abstract class SequenceRunner : NodeVisitor
{
    internal PageContext ResolveContext()
    {
        return this.progress.GetContext();
    }

    internal void RunAll()
    {
        if ((ResolveContext()).IsTracing())
        {
            Logger.Trace(string.Concat(System.DateTime.Now.ToString(), LiteralResolver.Resolve(-1746123883)));
        }
        OnRunStarting();
        (ResolveContext()).StartRun();
        // Both counts are read again on every pass, so a change made during a step moves the loop
        // bounds.
        for (int outer = 0; outer < (progress).GetOuterCount(); outer++)
        {
            this.progress.SetOuterIndex(outer + 1);
            OnOuterStarting();
            for (int inner = 0; inner < (progress).GetInnerCount(); inner++)
            {
                // Progress indexes are 1-based, but the trace line logs the 0-based loop counters:
                // the first step sets outer 1 and inner 1 and traces 0 and 0.
                this.progress.SetInnerIndex(inner + 1);
                (ResolveContext()).GetCurrentStep().Value.Run(this);
                if ((ResolveContext()).IsTracing())
                {
                    Logger.Trace(string.Concat(new string[] { System.DateTime.Now.ToString(), LiteralResolver.Resolve(-1746123908), outer.ToString(), LiteralResolver.Resolve(-1746123955), inner.ToString() }));
                }
                (ResolveContext()).CompleteStep();
                // This break leaves only the inner loop; the outer check below stops the rest.
                if ((ResolveContext()).IsCancelled())
                    break;
            }
            OnOuterFinished();
            if ((ResolveContext()).IsCancelled())
                break;
        }
        OnRunFinished();
        if ((ResolveContext()).IsTracing())
        {
            Logger.Trace(string.Concat(System.DateTime.Now.ToString(), LiteralResolver.Resolve(-1746123937)));
        }
    }
}
