/*
 * Sets jzx as the target type and registers three StringTable names on it as methods, with
 * ObjectPrototype2.ObjectType as the element type.
 */
using System;

internal sealed partial class TokenTypeRegistrar : BaseFieldMapping
{
    static TokenTypeRegistrar() => bova = typeof(jzx);

    public override void RegisterHandlers()
    {
        fplc(StringTable.foup(619633917), BindingKind.Method);
        fplc(StringTable.foup(619431210), BindingKind.Method);
        fplc(StringTable.foup(618910524), BindingKind.Method);
    }

    public override Type TargetType => bova;

    protected override Type ElementType => ObjectPrototype2.ObjectType;
}
