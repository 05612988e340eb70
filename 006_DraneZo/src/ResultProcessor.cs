/// <summary>
/// Abstract processor turning a context and an input into an untyped object result.
/// </summary>
internal abstract class ResultProcessor
{
    public abstract object Process(ProcessContext context, ProcessInput input);
}
