/*
 * Registers the ElementNode type for script with two read-write members named by StringTable
 * entries. The static constructor fixes the target type once. GetBaseType links it to
 * HostObjectBridge.objectType as its base.
 */
using System;

internal sealed class DocumentTypeBinder : TypeRegistrationBase
{
    // Fields
    private static readonly Type targetType;

    // Constructors
    public DocumentTypeBinder()
    {
    }

    static DocumentTypeBinder()
    {
        targetType = typeof(ElementNode);
    }

    // Methods
    public override void RegisterMembers()
    {
        this.crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
        this.crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
    }

    public override Type GetTargetType()
    {
        return targetType;
    }

    protected override Type GetBaseType()
    {
        return HostObjectBridge.objectType;
    }
}
