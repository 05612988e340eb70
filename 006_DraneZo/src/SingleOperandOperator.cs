/// <summary>
/// Takes one ActionTypeBase operand from eval, converts it with __n45e1e132ab7d4f0057d922af, and
/// passes the result to a method on the object from __n9ceaa4ac80af10b144b7e2f3. The operand types
/// are set on every construction, and Execute returns true.
/// </summary>
[System.Serializable]
internal sealed class SingleOperandOperator : ActionRegistry3
{
    private bool initialized;

    public SingleOperandOperator()
    {
        if (!initialized)
        {
            InitializeOperandTypes();
            initialized = true;
        }
    }

    public override string GetOperatorName()
    {
        return StringTable5.Lookup(-844234406);
    }

    private void InitializeOperandTypes()
    {
        coxn = new System.Type[] { typeof(ActionTypeBase) };
    }

    public override bool Execute(EvalStack eval)
    {
        var list = eval.PeekAsStringValue();
        eval.__n9ceaa4ac80af10b144b7e2f3().__n5ccb98c5b6cb4ed615c0824d(list.__n45e1e132ab7d4f0057d922af());
        return true;
    }
}
