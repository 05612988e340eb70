internal sealed partial class FlagOptionHost : BaseBinding
{
    /// <summary>
    /// Keeps the function table as sourceModel and the option constant that RegisterOptions
    /// publishes.
    /// </summary>
    public FlagOptionHost(BindingContext context, Scope scope, OptionConstant constant, FunctionTable functions)
        : base(context, scope)
    {
        this.sourceModel = functions;
        this.ConstantSource = constant;
    }

    /// <summary>
    /// Publishes the constant as one data property with three explicit attribute flags, plus a
    /// configurable tag symbol holding a fixed string.
    /// </summary>
    protected override void RegisterOptions()
    {
        DescriptorSet properties = new DescriptorSet(2, false);
        properties[(PropertyKey)StringTable.Lookup(-1427970319)] = new Binding((ScriptValue)this.ConstantSource, new bool?(true), new bool?(false), new bool?(true));
        this.SetProperties(properties);
        DescriptorBuilder symbols = new DescriptorBuilder(1);
        symbols[Keys.Tag] = new Binding((ScriptValue)StringTable.Lookup(-1426224247), ValueFlags.Configurable);
        this.SetSymbolProperties(symbols);
    }
}
