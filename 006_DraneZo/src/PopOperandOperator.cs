/// <summary>
/// Applies __n6759cbaf1b2fc70a34d41d40 to the list that eval exposes, then appends a fixed
/// StringTable5 entry to that list and returns false.
/// </summary>
[System.Serializable]
internal sealed class PopOperandOperator : ActionRegistry2
{

    public override string GetOperatorName()
    {
        return StringTable5.Lookup(-845025731);
    }

    public override bool Execute(EvalStack eval)
    {
        object obj = eval.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();
        eval.__nabea2c66d3e909f4f17241a1().Add(StringTable5.Lookup(-844939707));
        return false;

    }
}
