internal sealed partial class RecordFactory : RecordFactoryBase<ElementKind53>
{
    /// <summary>
    /// Returns a new factory built from this one's bmbi and bmbj values.
    /// </summary>
    public override IRecord CreateRecord()
    {
        return new RecordFactory(this.bmbi(), this.bmbj());
    }
}
