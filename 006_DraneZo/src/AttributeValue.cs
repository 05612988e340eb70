using System;

internal sealed class AttributeValue : ModelBase
{
    private String pattern = StringDecoder2.GetString(1580633970);

    public AttributeValue(String name, ReportElement path)
    {
        this.eqwd = name;
        this.target = path;
        this.key = StringDecoder2.GetString(1580717535);
        this.isActive = false;
        this.isEnabled = false;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement path)
    {
        // intentionally no-op implementation
    }

    /// <summary>
    /// eqwe defaults to key; only a name that appears in pattern with the same delimiter on both
    /// sides is copied into eqwe.
    /// </summary>
    public override void __nb8defe3c7382b964bf469f5e()
    {
        this.eqwe = this.key;
        if (UtilityHelpers.Contains(this.pattern, StringDecoder2.GetString(1580709144) + this.eqwd + StringDecoder2.GetString(1580709144), true))
        {
            this.eqwe = this.eqwd;
        }
    }
}
