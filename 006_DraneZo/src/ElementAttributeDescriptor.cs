/*
 * Registers five attribute names from the string table for the TargetElement type. It reports that
 * type as the element type and FunctionRegistry.ebgj as the base type.
 */
using System;

internal sealed partial class ElementAttributeDescriptor : TypeRegistrationBase
{
    /// <summary>
    /// Runs once before the class is first used, so ElementType() returns TargetElement.
    /// </summary>
    static ElementAttributeDescriptor()
    {
        ElementTypeField = typeof(TargetElement);
    }

    public override void RegisterAttributes()
    {
        eyvu(StringTable.xmn(-75310689), RegistrationKind.Attribute);
        eyvu(StringTable.xmn(-74858191), RegistrationKind.Attribute);
        eyvu(StringTable.xmn(-75310712), RegistrationKind.Attribute);
        eyvu(StringTable.xmn(-74710698), RegistrationKind.Attribute);
        eyvu(StringTable.xmn(-75355184), RegistrationKind.Attribute);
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
