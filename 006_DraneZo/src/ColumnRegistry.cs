internal sealed partial class ColumnRegistry : RegistryBase
{
    /// <summary>
    /// The static constructor runs once, before first use of the type, so recordType is set before
    /// ModelType reads it.
    /// </summary>
    static ColumnRegistry()
    {
        recordType = typeof(RecordType);
    }

    public override void RegisterDefinitions()
    {
        // Registers nineteen fields, all of kind Text; each name comes from StringResolver when
        // this method runs.
        RegisterField(StringResolver.Resolve(-1442720151), FieldKind.Text);
        RegisterField(StringResolver.Resolve(-1442469033), FieldKind.Text);
        RegisterField(StringResolver.Resolve(-1442720166), FieldKind.Text);
        RegisterField(StringResolver.Resolve(-1442719824), FieldKind.Text);
        RegisterField(StringResolver.Resolve(-1442719883), FieldKind.Text);
        RegisterField(StringResolver.Resolve(-1442719837), FieldKind.Text);
        RegisterField(StringResolver.Resolve(-1442719852), FieldKind.Text);
        RegisterField(StringResolver.Resolve(-1442719870), FieldKind.Text);
        RegisterField(StringResolver.Resolve(-1442719745), FieldKind.Text);
        RegisterField(StringResolver.Resolve(-1442719792), FieldKind.Text);
        RegisterField(StringResolver.Resolve(-1442719806), FieldKind.Text);
        RegisterField(StringResolver.Resolve(-1442719944), FieldKind.Text);
        RegisterField(StringResolver.Resolve(-1442719953), FieldKind.Text);
        RegisterField(StringResolver.Resolve(-1442719902), FieldKind.Text);
        RegisterField(StringResolver.Resolve(-1442134907), FieldKind.Text);
        RegisterField(StringResolver.Resolve(-1441980661), FieldKind.Text);
        RegisterField(StringResolver.Resolve(-1442309534), FieldKind.Text);
        RegisterField(StringResolver.Resolve(-1442720221), FieldKind.Text);
        RegisterField(StringResolver.Resolve(-1442719969), FieldKind.Text);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ModelType()
    {
        return recordType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ContextType()
    {
        // Uses the shared default context type from TypeCatalog.
        return TypeCatalog.DefaultContextType;
    }
}
