/// <summary>
/// Holds a raw attribute value and its target element; Resolve sets value to a fixed default string
/// and replaces it with the parsed length, as text, when the raw value is numeric.
/// </summary>
internal sealed class NumericAttributeModel : ModelBase
{
    public NumericAttributeModel(string rawValue, ReportElement target)
    {
        this.rawValue = rawValue;
        this.target = target;
        isActive = true;
        key = StringDecoder2.GetString(1580680082);
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Resolve()
    {
        value = key;
        if (MarkupLoader.IsNumeric(rawValue))
        {
            int length = UnitParser.ParseLength(StringDecoder2.GetString(1580680106), rawValue);
            value = length.ToString();
        }
    }
}
