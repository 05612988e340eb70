/*
 * Resolves the stored value string into a result when Evaluate runs. The result starts from a
 * default looked-up string, and one of several rules may replace it. SetContext does nothing, so
 * the hyperlink given to the constructor stays the context.
 */
using System;

internal sealed class PercentageValue : ResourceBase
{
    private string reservedNames = StringTable5.Lookup(-844699454);

    public PercentageValue(string value, ActionBase3 hyperlink)
    {
        this.ancq = value;
        this.anco = hyperlink;
        this.ancp = StringTable5.Lookup(-844740210);
        this.anct = false;
        this.ancv = true;
    }

    public override void Evaluate()
    {
        this.ancr = this.ancp;
        // One exact keyword copies a style value read through the hyperlink's bnfe member.
        if (ancq.Equals(StringTable5.Lookup(-844740205)))
        {
            ancr = DocumentLoader2.GetStyleValue(anco.bnfe, StringTable5.Lookup(-844726134));
        }
        else if (StreamCopier.bequ(ancq, StringTable5.Lookup(-844751658), true))
        {
            // The matched text is removed and the remainder parsed as an integer, which throws if
            // it is not one. That integer is applied as a percent of the style value and rounded.
            // For example, 150 with a style value of 12 gives 18.
            var result = Convert.ToInt32(ancq.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());

            string fontSize = DocumentLoader2.GetStyleValue(anco, StringTable5.Lookup(-844726134));
            if (StreamCopier.beqi(fontSize) && DocumentLoader2.IsNumericValue(fontSize))
            {
                ancr = Convert.ToString(Math.Round(Convert.ToDecimal(fontSize) * (Convert.ToDecimal(result) / 100)));
            }
        }
        else
        {
            // The value, wrapped in the same delimiter on both sides, is matched against the
            // reserved-names list. A reserved name is kept as is. Otherwise only a numeric value
            // is reformatted, and anything else leaves the default.
            if (StreamCopier.bequ(reservedNames, StringTable5.Lookup(-844753871) + ancq + StringTable5.Lookup(-844753871), true))
            {
                this.ancr = ancq;
                return;
            }

            if (DocumentLoader2.IsNumericValue(ancq))
            {
                this.ancr = Formatter.cung(StringTable5.Lookup(-844726134), ancq).ToString();
            }
        }
    }

    public override void SetContext(ActionBase3 context)
    {
    }
}
