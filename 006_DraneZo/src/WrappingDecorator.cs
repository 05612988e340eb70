/// <summary>
/// Applies only to contexts that already have an output, and wraps that output in an OffsetStream.
/// </summary>
internal sealed class WrappingDecorator : NotifierBase
{
    public override bool Accept(StreamContext context)
    {
        return context.GetOutput() != null;
    }

    public override void Process(StreamContext context)
    {
        context.SetOutput(new OffsetStream(context.GetOutput()));
        // Dispatch runs after the output is replaced, so later handlers see the wrapped stream.
        Dispatch(context);
    }
}
