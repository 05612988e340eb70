/*
 * Describes opv values to the script engine by registering seven read-write attributes under
 * ResourceStrings names. It reports opv as the value type and ElementSupport.dlbi as the extension
 * type. Two of the names use the same ids as ObjectDescriptorMapping's fixed attributes, and one
 * uses the same id as the anchor target property. Unlike ObjectDescriptorMapping, no attributes
 * are added per instance.
 */
using System;

internal sealed class ProfileMapping : ElementDescriptorBase {
    private static readonly Type targetType;

    static ProfileMapping() {
        targetType = typeof(opv);
    }
    public override void RegisterDefaults() {
        elrs(ResourceStrings.yfi(990429785), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990108554), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990690313), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990108665), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990409791), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990771192), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990109054), AttributeFlags.ReadWrite);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override Type ValueType() {
        return targetType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override Type ExtensionType() {
        return ElementSupport.dlbi;
    }
}
