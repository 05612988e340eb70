internal sealed partial class MetadataSchema : RecordBase
{
    /// <summary>
    /// Sets the type that DataType returns for every instance.
    /// </summary>
    static MetadataSchema()
    {
        MetadataSchema.metadataType = typeof(MetadataObject);
    }

    /// <summary>
    /// Registers three read-write fields, the last two sharing names with ElementSchema's last two.
    /// </summary>
    public override void RegisterEntries()
    {
        ((RecordBase)this).AddField(LiteralResolver.Resolve(-1746176071), EntryFlags.ReadWrite);
        ((RecordBase)this).AddField(LiteralResolver.Resolve(-1745934434), EntryFlags.ReadWrite);
        ((RecordBase)this).AddField(LiteralResolver.Resolve(-1746835686), EntryFlags.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type DataType() => MetadataSchema.metadataType;

    /// <summary>
    /// Shares the ScriptValue owner type with ElementSchema through ExpressionFunctions.targetType.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type OwnerType() => ExpressionFunctions.targetType;
}
