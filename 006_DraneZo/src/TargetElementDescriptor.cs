/*
 * Registers two attribute names from the string table for the TargetEntity type. It reports that
 * type as the element type and FunctionRegistry.ebgj as the base type.
 */
using System;

internal sealed partial class TargetElementDescriptor : TypeRegistrationBase
{
    /// <summary>
    /// Sets the element type once, before the class is first used.
    /// </summary>
    static TargetElementDescriptor()
    {
        ElementTypeField = typeof(TargetEntity);
    }

    public override void RegisterAttributes()
    {
        eyvu(StringTable.xmn(-74526748), RegistrationKind.Attribute);
        eyvu(StringTable.xmn(-75346235), RegistrationKind.Attribute);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override global::System.Type ElementType()
    {
        return ElementTypeField;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    protected override global::System.Type BaseType()
    {
        return FunctionRegistry.ebgj;
    }
}
