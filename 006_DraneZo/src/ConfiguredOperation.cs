/// <summary>
/// A step-chain transform that holds one IConfiguration, hands it to the data source to obtain the
/// object that builds the transform, and carries it, along with its steps, into duplicates.
/// </summary>
internal sealed class ConfiguredOperation : StepChainTransform
{
    private IConfiguration configuration;

    protected override ColorValue9 CreateTransform(DataSource source)
    {
        return source.__nc331ea56bf84cefd0a20c027(GetConfiguration()).Transform(source, null);
    }

    public override IPathSegments Duplicate()
    {
        ConfiguredOperation copy = new ConfiguredOperation();
        // The copy gets the same configuration reference, so both instances share one
        // configuration object.
        copy.SetConfiguration(GetConfiguration());
        CopyStepsTo(copy);
        return copy;
    }

    public IConfiguration GetConfiguration()
    {
        return configuration;
    }

    public void SetConfiguration(IConfiguration value)
    {
        configuration = value;
    }
}
