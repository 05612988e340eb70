/*
 * Picks a configuration value for a named handler. The result starts at a fixed default and
 * becomes the name itself when the allowed-values check passes for the name wrapped on both sides
 * in the same separator. For one specific name the value is instead read from the context's
 * configuration.
 */
using DraneZo.InteractiveFeatures;
using System;

internal sealed class ConfigValueResolver : Handler
{
    private string allowedValues = StringTable.axlb(1487121696);
    public ConfigValueResolver(string name, RequestContext2 context)
    {
        beng = StringTable.axlb(1487063114);
        benh = name;
        benf = context;
        benk = false;
        benm = false;
    }
    public override void Resolve()
    {
        // Later assignments override earlier ones, so the special-name branch wins over the
        // allowed-values check.
        beni = beng;
        if (StringOps.dnts(allowedValues, StringTable.axlb(1487050237) + benh + StringTable.axlb(1487050237), true))
        {
            beni = benh;
        }
        if (benh.Equals(StringTable.axlb(1487063109)))
        {
            beni = ConfigReader.dfoj(benf.ekzl, StringTable.axlb(1487121585));
        }
    }
    /// <summary>
    /// Does nothing, so resolving leaves the context unchanged.
    /// </summary>
    public override void Apply(RequestContext2 context)
    {
    }
}
