/// <summary>
/// A rule that parses a length expression of one or two parts taken from its target.
/// </summary>
internal sealed class PairValueRule : ModelBase
{
    private string firstValue = string.Empty;
    private string secondValue = string.Empty;
    public PairValueRule(string a, ReportElement b)
    {
        expression = a;
        target = b;
        isActive = true;
        key = StringDecoder2.GetString(1580706923);
    }
    public override void __nf63639a1497252807e5ada94(ReportElement a) { }
    public override void Evaluate()
    {
        // All three outputs start as the key, so any output not filled below keeps the key.
        result = key;
        firstValue = key;
        secondValue = key;
        if (expression.Equals(StringDecoder2.GetString(1580722336)))
        {
            // One specific expression is replaced by an attribute read from the target's context
            // before it is split.
            expression = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.GetString(1580679308));
        }
        string[] a = expression.Split(new char[] { ' ' });
        // Two parts fill firstValue and secondValue and leave result as the key. One part fills
        // result instead. Three or more parts change nothing, and a double space already produces
        // three parts.
        if (a.Length == 2)
        {
            firstValue = System.Convert.ToString(UnitParser.ParseLength(StringDecoder2.GetString(1580679308), a[0]));
            secondValue = System.Convert.ToString(UnitParser.ParseLength(StringDecoder2.GetString(1580679308), a[1]));
            return;
        }
        if (a.Length == 1)
        {
            result = System.Convert.ToString(UnitParser.ParseLength(StringDecoder2.GetString(1580679308), a[0]));
        }
    }
}
