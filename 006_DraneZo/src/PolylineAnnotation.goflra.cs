/*
 * Maps shape properties for binding. The static constructor stores `ShapeTarget` as the definition
 * type, which `TargetType` returns. `RegisterDefinitions` marks five flags, each named by a
 * string-table entry, as hidden.
 */
using System;

internal sealed partial class ShapePropertyDefinitions : BaseFieldMapping
{
    static ShapePropertyDefinitions()
    {
        definitionType = typeof(ShapeTarget);
    }

    public override void RegisterDefinitions()
    {
        HideFlag(StringTable.GetString(618929651), BindingKind.Hidden);
        HideFlag(StringTable.GetString(619045770), BindingKind.Hidden);
        HideFlag(StringTable.GetString(619352560), BindingKind.Hidden);
        HideFlag(StringTable.GetString(619431210), BindingKind.Hidden);
        HideFlag(StringTable.GetString(618910524), BindingKind.Hidden);
    }

    public override System.Type TargetType => definitionType;

    /// <summary>
    /// The container type comes from `ObjectPrototype2`, not from `definitionType`.
    /// </summary>
    protected override System.Type ContainerType => ObjectPrototype2.ObjectType;
}
