/// <summary>
/// Resolves a stored value string into a result string. The result starts as the key; one special
/// value is first replaced by an attribute read through GetResourceName, three fixed values map to
/// fixed results, and a numeric value is parsed as a length and stored in string form; anything
/// else leaves the key.
/// </summary>
internal abstract class ValueResolver5 : NoOpVisitor
{
    protected abstract string GetResourceName();
    public ValueResolver5(string value, ReportElement target)
    {
        this.value = value;
        this.target = target;
        this.key = StringDecoder2.DecodeString(1580679194);
    }
    public override void Resolve()
    {
        this.result = this.key;
        if (this.value.Equals(StringDecoder2.DecodeString(1580722336)))
        {
            // The replacement happens before the comparisons, so a looked-up value is matched like
            // any other.
            this.value = MarkupLoader.GetAttributeValue(this.target.context, this.GetResourceName());
        }
        if (this.value.Equals(StringDecoder2.DecodeString(1580679294)))
        {
            this.result = StringDecoder2.DecodeString(1580726572);
            return;
        }
        if (this.value.Equals(StringDecoder2.DecodeString(1580679283)))
        {
            this.result = StringDecoder2.DecodeString(1580679194);
            return;
        }
        if (this.value.Equals(StringDecoder2.DecodeString(1580679174)))
        {
            this.result = StringDecoder2.DecodeString(1580680021);
            return;
        }
        if (MarkupLoader.IsNumeric(this.value))
        {
            this.result = UnitParser.ParseLength(StringDecoder2.DecodeString(1580692085), this.value).ToString();
        }
    }
}
