/*
 * A serializable element that holds an input element, an output holder and attribute flags through
 * plain getters and setters. Accept passes it to the visitor's VisitOperator, so visitors handle
 * it by double dispatch without type checks.
 */
using System;

[Serializable]
internal sealed class ContainerNode4 : ElementBase5
{
    private ElementBase5 input;
    private ValueHolder24 output;
    private FlagSource attributes;

    public ElementBase5 GetInput()
    {
        return input;
    }

    public void SetInput(ElementBase5 value)
    {
        input = value;
    }

    public ValueHolder24 GetOutput()
    {
        return output;
    }

    public void SetOutput(ValueHolder24 value)
    {
        output = value;
    }

    public FlagSource GetAttributes()
    {
        return attributes;
    }

    public void SetAttributes(FlagSource value)
    {
        attributes = value;
    }

    [System.Diagnostics.DebuggerStepThrough]
    public override void Accept(IElementVisitor visitor)
    {
        visitor.VisitOperator(this);
    }
}
