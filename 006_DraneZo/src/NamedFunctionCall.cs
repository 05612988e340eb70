/// <summary>
/// Evaluates a one-operand call by reading the first operand as a string, mapping it to an index
/// with ColumnResolver.dmlz, and returning the scope source's value at that index; null text or a
/// negative index throws LabelledItem.
/// </summary>
internal sealed class NamedFunctionCall : PathElement
{
    public override int GetSize()
    {
        return 1;
    }

    public override bool __n390dca853351ceab0265ef5e()
    {
        return true;
    }

    public override Value2 __nd0d7b404abbf63b4c5e09b78(Value2[] operands, ScopeContext functors)
    {
        string text = operands[0].__n0e0ca680fc98242befd8ef07();
        if (text == null)
        {
            throw new LabelledItem(StringDecoder2.GetString(1579523305));
        }

        int num = ColumnResolver.dmlz(text);
        if (num < 0)
        {
            throw new LabelledItem(StringDecoder2.GetString(1579523227) + text);
        }

        return functors.GetSource().alaw(num);
    }
}
