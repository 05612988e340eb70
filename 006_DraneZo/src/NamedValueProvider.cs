/// <summary>
/// Stores a name and context, with a fixed default value. Resolve starts from that default and,
/// when Validation.blor accepts the name, replaces it with the text of the number NumberParser.dncb
/// parses from the name.
/// </summary>
internal sealed class NamedValueProvider : BaseHandler
{
    public NamedValueProvider(string name, ConfigContext context)
    {
        this.bssi = name;
        this.bssg = context;
        this.bssl = true;
        this.bssh = StringTable2.ezih(936678098);
    }

    public override void Initialize(ConfigContext context)
    {
    }

    public override void Resolve()
    {
        this.bssj = this.bssh;
        if (Validation.blor(this.bssi))
        {
            this.bssj = NumberParser.dncb(StringTable2.ezih(936678122), this.bssi).ToString();
        }
    }
}
