/*
 * Resolves fStyleName for an embedded item. When the selector text starts with a prefix from
 * StringTable5, the number after it is treated as a percentage of either a numeric style value or
 * DocumentLoader2.PercentBase. The scaled result is rounded and stored as text. Any other selector
 * is converted by Formatter.PercentSignConvert instead.
 */
using System;

internal class FactoryProduct243 : EmbeddedBase
{
    public FactoryProduct243(string aName, ActionBase3 aAction) : base(aName, aAction)
    {
        // The style type is fixed at construction and copied into fStyleName at the start of
        // ResolvePercentage.
        fStyleType = StringTable5.Lookup(-844755877);
    }

    protected override string GetDefaultName()
    {
        return "Untitled 1";
    }

    public override void ResolvePercentage()
    {
        string styleName = String.Empty;

        if (fStyle != null)
        {
            styleName = DocumentLoader2.GetStyleValue(fStyle.PropertyList, StringTable5.Lookup(-844736841));
        }

        fStyleName = fStyleType;

        if (fSelectorStyleName.Equals(StringTable5.Lookup(-844740205)))
        {
            fSelectorStyleName = DocumentLoader2.GetAttributeText(fStyle.PropertyList, GetDefaultName());
        }

        if (StreamCopier.StartsWith(fSelectorStyleName, StringTable5.Lookup(-844751658), true))
        {
            // Every occurrence of the prefix is removed and the rest is parsed as an integer;
            // Convert.ToInt32 throws FormatException on non-numeric text.
            var height = Convert.ToInt32(fSelectorStyleName.Replace(StringTable5.Lookup(-844751658), String.Empty).Trim());
            if (StreamCopier.HasText(styleName) && DocumentLoader2.IsNumericValue(styleName))
            {
                // Example: styleName 25 with a percentage of 50 gives 25 × 0.5 = 12.5, and
                // Math.Round on a decimal rounds halves to even, so the result is "12".
                fStyleName = System.Convert.ToString(System.Convert.ToInt32(System.Math.Round(System.Convert.ToDecimal(styleName) * (System.Convert.ToDecimal(height) / System.Convert.ToDecimal(100)))));
            }
            else
            {
                // Without a numeric style value, the same percentage is applied to
                // DocumentLoader2.PercentBase.
                fStyleName = System.Convert.ToString(System.Convert.ToInt32(System.Math.Round(System.Convert.ToDecimal(DocumentLoader2.PercentBase) * (System.Convert.ToDecimal(height) / System.Convert.ToDecimal(100)))));
            }
            fFilteredStyleName = true;
        }
        else
        {
            fStyleName = Formatter.PercentSignConvert(this).ToString();
        }
    }
}
