/*
 * Named stack command declaring one AttributeBase operand; Process pops that attribute, pushes its
 * GetResult value and always reports success.
 */
using System;

[Serializable]
internal sealed class ResultFilter : CommandBase6
{
    private bool initialized;

    public ResultFilter()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-845022229);
    }

    private void InitializeTypes()
    {
        OperandTypes = new Type[] { typeof(AttributeBase) };
    }

    public override bool Process(EvalStack a)
    {
        AttributeBase attribute = a.PopAttribute();
        a.Push(attribute.GetResult());
        return true;
    }
}
