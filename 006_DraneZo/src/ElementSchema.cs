internal sealed partial class ElementSchema : RecordBase
{
    /// <summary>
    /// Reading a static member of the class first runs this constructor, so DataType returns the
    /// same Type from every instance.
    /// </summary>
    static ElementSchema()
    {
        ElementSchema.valueType = typeof(ElementData);
    }

    /// <summary>
    /// Registers five fields, each read-write; MetadataSchema also registers the last two names.
    /// </summary>
    public override void RegisterEntries()
    {
        ((RecordBase)this).AddField(LiteralResolver.Resolve(-1746834523), EntryFlags.ReadWrite);
        ((RecordBase)this).AddField(LiteralResolver.Resolve(-1746389386), EntryFlags.ReadWrite);
        ((RecordBase)this).AddField(LiteralResolver.Resolve(-1746834508), EntryFlags.ReadWrite);
        ((RecordBase)this).AddField(LiteralResolver.Resolve(-1745934434), EntryFlags.ReadWrite);
        ((RecordBase)this).AddField(LiteralResolver.Resolve(-1746835686), EntryFlags.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type DataType() => ElementSchema.valueType;

    /// <summary>
    /// Reading ExpressionFunctions.targetType first runs that class's static constructor, so this
    /// returns ScriptValue.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type OwnerType() => ExpressionFunctions.targetType;
}
