/// <summary>
/// Stores a name and a target element, then resolves eqwe. It defaults to key, takes the target
/// context's property text when eqwd equals one fixed string, or takes eqwd itself when knownNames
/// contains the formatted name, using a lookup whose third argument is true.
/// </summary>
internal sealed class NameMatchOperator : ModelBase
{
    private string knownNames = StringDecoder2.GetString(1580633970);

    public NameMatchOperator(string name, ReportElement element)
    {
        eqwd = name;
        target = element;
        isActive = true;
        key = StringDecoder2.GetString(1580669102);
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        eqwe = key;
        bool flag = eqwd.Equals(StringDecoder2.GetString(1580722336));
        if (flag)
        {
            eqwe = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580656921));
        }
        else
        {
            flag = UtilityHelpers.Contains(knownNames, string.Format(StringDecoder2.GetString(1580691177), eqwd), true);
            if (flag)
            {
                eqwe = eqwd;
            }
        }
    }
}
