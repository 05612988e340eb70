/*
 * Maps properties for binding. The static constructor stores `PropertyTarget` as the definition
 * type, which `TargetType` returns. `RegisterDefinitions` hides seven string-table-named flags,
 * and two of those keys are the same as ones in the shape mapping.
 */
using System;

internal sealed partial class PropertyDefinitions : BaseFieldMapping
{
    static PropertyDefinitions()
    {
        definitionType = typeof(PropertyTarget);
    }

    public override void RegisterDefinitions()
    {
        HideFlag(StringTable.GetString(619613586), BindingKind.Hidden);
        HideFlag(StringTable.GetString(618910474), BindingKind.Hidden);
        HideFlag(StringTable.GetString(619431210), BindingKind.Hidden);
        HideFlag(StringTable.GetString(618910524), BindingKind.Hidden);
        HideFlag(StringTable.GetString(619614095), BindingKind.Hidden);
        HideFlag(StringTable.GetString(619613483), BindingKind.Hidden);
        HideFlag(StringTable.GetString(619613488), BindingKind.Hidden);
    }

    public override System.Type TargetType => definitionType;

    /// <summary>
    /// Unlike `TargetType`, the container type is taken from `ObjectPrototype2` rather than from
    /// the static field.
    /// </summary>
    protected override System.Type ContainerType => ObjectPrototype2.ObjectType;
}
