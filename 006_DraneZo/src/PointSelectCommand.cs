/*
 * Defines a named command that takes two arguments, builds a point from them and passes it to the
 * evaluation context.
 */
using System;
using System.Drawing;

[Serializable]
internal sealed class PointSelectCommand : ActionRegistry
{
    private bool initialized;

    public PointSelectCommand()
    {
        if (!initialized)
        {
            InitializeArgumentTypes();
            initialized = true;
        }
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-844715182);
    }

    private void InitializeArgumentTypes()
    {
        coxn = new Type[2]
        {
            typeof(ActionTypeBase),
            typeof(ActionTypeBase)
        };
    }

    public override bool Execute(EvalStack stack)
    {
        // When this value is absent, an error is reported and the command stops, still returning
        // true.
        if (!stack.__n9ceaa4ac80af10b144b7e2f3().__n22d0a57dfc1c81944ef089fd().HasValue)
        {
            DocumentItem.ReportError(stack, new PlaceholderOperator());
            return true;
        }
        // The first value read becomes Y and the second becomes X, so the point is built in the
        // reverse of the reading order.
        ActionTypeBase yValue = stack.PeekAsStringValue();
        ActionTypeBase xValue = stack.PeekAsStringValue();
        stack.__n9ceaa4ac80af10b144b7e2f3().__n35f86d5dd72b665fdfbbca49().bjxf(new PointF(xValue.__n45e1e132ab7d4f0057d922af(), yValue.__n45e1e132ab7d4f0057d922af()));
        return true;
    }
}
