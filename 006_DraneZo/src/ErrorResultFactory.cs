/// <summary>
/// Stores egwg.dsqk()?.brih() in the context's encb (null when dsqk returns null) and returns a
/// Suspend result that carries egwg.
/// </summary>
internal sealed class ErrorResultFactory : TransformBase2<nza>
{
    protected override EncodedResult __nc7c27e8bb8ecefd91b991015(EvalContext2 context)
    {
        string encoding = egwg.dsqk()?.brih();
        context.encb = encoding;
        return new EncodedResult(EncodingKind.Suspend, (ScriptValue)null, (ResourceStore)egwg);
    }
}
