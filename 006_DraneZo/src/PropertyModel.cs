/// <summary>
/// Evaluates a keyword property of a report element.
/// </summary>
internal sealed class PropertyModel : ModelBase
{
    private string allowedValues = StringDecoder2.GetString(1580680201);

    public PropertyModel(string source, ReportElement element)
    {
        this.source = source;
        target = element;
        isActive = true;
        key = StringDecoder2.GetString(1580718322);
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    /// <summary>
    /// Sets value from the first matching rule. A specific source reads property text from the
    /// target's context, a source found in allowedValues is kept, and a numeric source is kept.
    /// Otherwise value is left unchanged.
    /// </summary>
    public override void Evaluate()
    {
        if (source.Equals(StringDecoder2.GetString(1580722336)))
        {
            value = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580680438));
            return;
        }

        // Wrapping source in the separator on both sides means only a whole item of allowedValues
        // matches, not part of one.
        if (UtilityHelpers.Contains(allowedValues, StringDecoder2.GetString(1580709144) + source + StringDecoder2.GetString(1580709144), true))
        {
            value = source;
            return;
        }

        if (MarkupLoader.IsNumeric(source))
        {
            value = source;
        }
    }
}
