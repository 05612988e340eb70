/*
 * Copies egwg.csxv()?.brih() into the context's encb (null when csxv() returns null) and returns a
 * Custom-kind result carrying egwg.
 */
using DraneZo.Text;
using DraneZo.Operators;

internal sealed class EncodingHandler : TransformBase2<EncodingOptions>
{
    protected override EncodedResult __nc7c27e8bb8ecefd91b991015(EvalContext2 a)
    {
        string bin = egwg.csxv()?.brih();
        a.encb = bin;
        return new EncodedResult(EncodingKind.Custom, null, egwg);
    }
}
