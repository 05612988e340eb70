/// <summary>
/// Two-operand path element that takes timing values from both parameters, throws LabelledItem when
/// either is missing, and otherwise returns what ExpressionBuilder2.BuildMaximum builds from them.
/// </summary>
internal sealed class DivideOperator2 : PathElement
{
    public override int GetSize()
    {
        return 2;
    }

    public override Value2 GetValue(Value2[] parameters, ScopeContext executionContext)
    {
        ITimingValues left = parameters[0].GetTimingValues();
        ITimingValues right = parameters[1].GetTimingValues();
        if (left == null || right == null)
        {
            throw new LabelledItem(StringDecoder2.GetString(1579523810));
        }
        return (Value2)(object)ExpressionBuilder2.BuildMaximum(left, right);
    }
}
