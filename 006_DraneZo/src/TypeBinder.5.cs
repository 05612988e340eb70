/*
 * Records RecordEntry in the static field ffau from the static constructor, so ItemType can return
 * it from any instance, and registers a fixed set of StringTable keys.
 */
using System;

internal sealed class TypeBinder : TypeRegistrationBase
{
    static TypeBinder()
    {
        ffau = typeof(RecordEntry);
    }

    /// <summary>
    /// Five keys are registered in a fixed order, each as RegistrationKind.Property.
    /// </summary>
    public override void RegisterEntries()
    {
        eyvu(StringTable.xmn(-74581583), RegistrationKind.Property);
        eyvu(StringTable.xmn(-74680470), RegistrationKind.Property);
        eyvu(StringTable.xmn(-74938740), RegistrationKind.Property);
        eyvu(StringTable.xmn(-74710698), RegistrationKind.Property);
        eyvu(StringTable.xmn(-75355184), RegistrationKind.Property);
    }

    public override Type ItemType()
    {
        return ffau;
    }

    /// <summary>
    /// Returns FunctionRegistry.ebgj, read again on each call.
    /// </summary>
    protected override Type FallbackType()
    {
        return FunctionRegistry.ebgj;
    }
}
