/*
 * Parses the stored string as a length with UnitParser and keeps the integer's decimal text in
 * eqwe; the element-taking override does nothing.
 */
namespace DraneZo;

internal sealed class CountCommand : ModelBase
{
    public CountCommand(string value, ReportElement element)
    {
        eqwd = value;
        target = element;
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        int length = UnitParser.ParseLength(StringDecoder2.GetString(1580657738), eqwd);
        eqwe = length.ToString();
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
}
