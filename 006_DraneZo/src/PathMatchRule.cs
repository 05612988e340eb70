/// <summary>
/// Chooses a number type for an element name in UpdateResult. It starts from "decimal" and switches
/// to the element name, or, for "letter-string", to the target context's "letter" property text.
/// </summary>
internal sealed class PathMatchRule : ModelBase
{
    private string numberTypes = "Item";
    public PathMatchRule(string elementName, ReportElement target) : base()
    {
        this.elementName = elementName;
        this.target = target;
        this.key = "decimal";
        this.isActive = true;
        this.isEnabled = false;
    }
    /// <summary>
    /// Intentionally does nothing for this rule.
    /// </summary>
    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
    public override void UpdateResult()
    {
        this.resultNumberType = this.key;
        // The name counts only when found in numberTypes with the same StringDecoder2 string on
        // both sides of it.
        if (UtilityHelpers.Contains(this.numberTypes, StringDecoder2.GetString(1580709144) + this.elementName + StringDecoder2.GetString(1580709144), true))
        {
            this.resultNumberType = this.elementName;
        }

        // Checked last, so it overrides the match above.
        if (this.elementName.Equals("letter-string"))
        {
            this.resultNumberType = MarkupLoader.GetPropertyText(this.target.context, "letter");
        }
    }
}
