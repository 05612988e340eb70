/*
 * Holds a value and an owner as a resource whose Resolve and Apply steps do nothing.
 */
using System;

internal sealed class FactoryProduct262 : ResourceBase
{
    public FactoryProduct262(String value, ActionBase3 owner)
    {
        Value = value;
        Owner = owner;
    }

    public override void Apply(ActionBase3 action)
    {
    }

    public override void Resolve()
    {
    }
}
