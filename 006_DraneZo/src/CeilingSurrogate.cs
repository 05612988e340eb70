/*
 * Pushes the ceiling of the value peeked from the evaluation stack: as an int when the stack
 * matches IntegerValue, otherwise as a double, with ActionTypeBase as the only supported type.
 */
using System;

[Serializable]
internal sealed class CeilingSurrogate : ComponentHost
{
    private bool initialized = false;

    public CeilingSurrogate()
    {
        if (initialized == false)
        {
            initialized = true;
            InitializeTypes();
        }
    }

    public override string GetSurrogateName()
    {
        return "QIWIWIQA";
    }

    void InitializeTypes()
    {
        SupportedTypes = new Type[] {typeof(ActionTypeBase)};
    }

    public override bool ThrowUnsupported(EvalStack evaluator)
    {
        // Ceiling rounds toward positive infinity, so a peeked 2.1 gives 3 and -2.1 gives -2.
        double roundedX = System.Math.Ceiling(evaluator.PeekAsStringValue().AsDouble());

        if (evaluator.MatchesTypes(typeof(IntegerValue)))
        {
            evaluator.Push((int)roundedX);
        }
        else
        {
            evaluator.Push(roundedX);
        }

        return true;
    }
}
