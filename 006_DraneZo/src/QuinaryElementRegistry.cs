/*
 * Describes QuinaryElement: the static constructor fixes its target type, RegisterElements
 * declares nineteen read-write attributes by resource name, and ContextType returns
 * ElementSupport.SupportedType like the other registries.
 */
using System;

internal sealed partial class QuinaryElementRegistry : ElementDescriptorBase
{
    static QuinaryElementRegistry()
    {
        targetType = typeof(QuinaryElement);
    }

    public override void RegisterElements()
    {
        // Each call registers one attribute name looked up by resource key, and the order of the
        // calls is the registration order; this method passes each key only once.
        RegisterAttribute(ResourceStrings.GetString(990109092), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990858717), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990109079), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990109069), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990108744), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990109182), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990109161), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990109151), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990108722), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990108717), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990108703), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990108789), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990108770), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990108863), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990490729), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990416495), AttributeFlags.ReadWrite);
        // These two entries appear in every other registry too, but here one more attribute is
        // registered after them instead of before.
        RegisterAttribute(ResourceStrings.GetString(990771192), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990109054), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990108754), AttributeFlags.ReadWrite);
    }

    /// <summary>
    /// Returns the type set by the static constructor, which runs before any member of the class is
    /// first used.
    /// </summary>
    public override Type TargetType()
    {
        return targetType;
    }

    protected override Type ContextType()
    {
        return ElementSupport.SupportedType;
    }

}
