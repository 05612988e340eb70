/*
 * Works out a text value for a report element from Expression and stores it in Result. A fixed
 * expression copies a property from the element's context. An expression with a certain suffix
 * scales the element's numeric property by a percentage. Any other numeric expression goes to
 * UnitParser.ParseLength. When nothing applies, Result keeps the value in key.
 */
#pragma warning disable CS1591, CS0169, CS8618, CS1573, CA2209, CA1050

internal sealed class ComputedFieldValue : ModelBase
{
    public ComputedFieldValue(string expression, ReportElement element)
    {
        this.Expression = expression;
        this.target = element;
        // key holds the fallback result that the compute method assigns before it tries any
        // branch.
        this.key = StringDecoder2.GetString(1580722351);
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        // Result is set to the fallback first, so it stays that way when no branch matches or when
        // the element's property text is empty or not numeric.
        this.Result = this.key;
        System.String text = MarkupLoader.GetPropertyText(this.target, StringDecoder2.GetString(1580655234));
        if (this.Expression.Equals(StringDecoder2.GetString(1580722336)))
        {
            this.Result = MarkupLoader.GetPropertyText(this.target.context, StringDecoder2.GetString(1580655234));
        }
        else
        {
            if (this.Expression.EndsWith(StringDecoder2.GetString(1580711229)))
            {
                // The suffix is stripped and the rest parsed as an integer, and Convert.ToInt32
                // throws if what is left is not a whole number.
                System.Int32 num = System.Convert.ToInt32(this.Expression.Replace(StringDecoder2.GetString(1580711229), System.String.Empty).Trim());
                if (UtilityHelpers.HasLength(text) && MarkupLoader.IsNumeric(text))
                {
                    // This computes round(text × num / 100) in decimal. For example, text "250"
                    // and num 40 give 100. Math.Round on decimal rounds halves to even by default,
                    // so 12.5 becomes 12.
                    this.Result = System.Convert.ToString(System.Convert.ToInt32(System.Math.Round(System.Convert.ToDecimal(text) * (System.Convert.ToDecimal(num) / System.Convert.ToDecimal(100)))));
                }
                // The return keeps a suffixed expression from also reaching the plain-numeric
                // branch below.
                return;
            }
            if (MarkupLoader.IsNumeric(this.Expression))
            {
                this.Result = System.Convert.ToString(UnitParser.ParseLength(StringDecoder2.GetString(1580655234), this.Expression));
            }
        }
    }
}
