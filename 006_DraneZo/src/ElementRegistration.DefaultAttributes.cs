internal sealed partial class ElementRegistration : ElementDescriptorBase
{    
    /// <summary>
    /// Adds two read-write attributes, named from the resource table, to the registration.
    /// </summary>
    public override void RegisterDefaults()
    {
        RegisterAttribute(ResourceStrings.GetString(990771192), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990109054), AttributeFlags.ReadWrite);
    }

    /// <summary>
    /// Runs once, before the type is first used, so ModelType always returns typeof(ElementClass).
    /// </summary>
    static ElementRegistration()
    {
        modelType = typeof(ElementClass);
    }

    public override System.Type ModelType
    {
        get
        {
            return modelType;
        }
    }

    protected override System.Type BaseModelType
    {
        get
        {
            return ElementSupport.ElementModelType;
        }
    }
}
