/// <summary>
/// Reports a one-argument function call as an error: it takes the current frame's argument when a
/// context and frame exist, and wraps the first argument between two table strings.
/// </summary>
internal sealed class ConcatFunction : FunctionBase
{
    public override int GetArgumentCount()
    {
        return 1;
    }

    public override IFormat Evaluate(IFormat[] arguments, CallContext context)
    {
        ArgumentValue argument = context == null ? null : context.GetFrame() == null ? null : context.GetFrame().GetArgument();
        return ErrorValue.Create(argument, string.Concat(StringTable2.GetString(935750599), arguments[0], StringTable2.GetString(936670932)));
    }
}
