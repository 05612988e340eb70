/// <summary>
/// Registers the fixed symbol pairs that an export package needs, right after the base fields are
/// initialised.
/// </summary>
internal sealed class MetricRegistry : CodeGenerator
{
    public MetricRegistry()
        : base(default(Handle3))
    {
        Register(this);
    }

    protected static void Register(MetricRegistry registry)
    {
        CodeGenerator.InitializeFields(registry);
        registry.RegisterSymbol(StringDecoder2.GetString(1580910132), StringDecoder2.GetString(1579397723), null);
        registry.RegisterSymbol(StringDecoder2.GetString(1580714339), StringDecoder2.GetString(1579395426), null);
        registry.RegisterSymbol(StringDecoder2.GetString(1580713156), StringDecoder2.GetString(1579396839), null);
        registry.RegisterSymbol(StringDecoder2.GetString(1580715843), StringDecoder2.GetString(1579396773), null);
        registry.RegisterSymbol(StringDecoder2.GetString(1580713458), StringDecoder2.GetString(1579396790), null);
        registry.RegisterSymbol(StringDecoder2.GetString(1580713751), StringDecoder2.GetString(1579395336), null);
    }
}
