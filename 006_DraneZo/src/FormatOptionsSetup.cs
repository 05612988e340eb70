internal sealed partial class FormatOptionsSetup : BaseBinding
{
    /// <summary>
    /// Stores the function table as the source model and keeps the options object for
    /// RegisterOptions.
    /// </summary>
    public FormatOptionsSetup(BindingContext context, Scope scope, OptionsObject optionsObject, FunctionTable functions) : base(context, scope)
    {
        sourceModel = functions;
        this.options = optionsObject;
    }

    /// <summary>
    /// Binds one named property to the stored options object, and sets the tag key to a constant
    /// string.
    /// </summary>
    protected override void RegisterOptions()
    {
        DescriptorSet properties = new DescriptorSet(2, false);
        properties[(PropertyKey)StringTable.Lookup(-1427970319)] = new Binding((ScriptValue)this.options, true, false, true);
        SetProperties(properties);
        DescriptorBuilder keyed = new DescriptorBuilder(1);
        keyed[Keys.Tag] = new Binding((ScriptValue)StringTable.Lookup(-1426221505), ValueFlags.Constant);
        SetKeyedProperties(keyed);
    }
}
