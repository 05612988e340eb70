internal sealed partial class PropertyBinder : BaseBinding
{
    public PropertyBinder(BindingContext context, Scope scope, SourceSchema schema, FunctionTable functionTable) : base(context, scope)
    {
        sourceModel = functionTable;
        fbds = schema;
    }

    protected override void CreateDescriptors()
    {
        DescriptorSet descriptors = new DescriptorSet(2, false);
        // The schema fbds is stored under one key with the flags true, false, true.
        descriptors[(PropertyKey)StringTable.Lookup(-1427970319)] = new Binding(fbds, true, false, true);
        agno(descriptors);
        DescriptorBuilder builder = new DescriptorBuilder(1);
        // A second builder adds a Keys.bdgp string, the member DescribeObject reads for its text.
        builder[Keys.bdgp] = new Binding(StringTable.Lookup(-1426224224), (ValueFlags)16);
        agnp(builder);
    }
}
