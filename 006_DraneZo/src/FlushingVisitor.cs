/// <summary>
/// Accepts every context, copies the stream reached through the context's handle into the context
/// output, flushes that output so the bytes are written before the next handler runs, and then
/// hands the context on through Dispatch.
/// </summary>
internal sealed class FlushingVisitor : NotifierBase
{
    public override bool Accept(StreamContext context)
    {
        return true;
    }

    public override void Process(StreamContext context)
    {
        DataHelpers.CopyStream(context.GetHandle().ckda().bfbm(), context.GetOutput());
        context.GetOutput().Flush();
        Dispatch(context);
    }
}
