using System;

/// <summary>
/// Evaluates a style value of the target object, either directly, as a percentage or as a formatted value.
/// </summary>
internal sealed class FormulaEvaluator : ResourceBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FormulaEvaluator" /> class.
    /// </summary>
    public FormulaEvaluator(string backgroundstr, ActionBase3 targetObject)
    {
        this.ancq = backgroundstr;
        this.anco = targetObject;
        this.anct = false;
        this.ancp = "";
    }

    /// <summary>
    /// Computes the result from the expression and the style value of the target object.
    /// </summary>
    public override void Evaluate()
    {
        // ancr starts as ancp, which the constructor sets empty, so every early return leaves that
        // value.
        this.ancr = this.ancp;
        string text = DocumentLoader2.GetStyleValue(this.anco.bnfe, StringTable5.Lookup(-844704982));
        if (!this.ancq.Equals(StringTable5.Lookup(-844740205)))
        {
            if (this.ancq.EndsWith(StringTable5.Lookup(-844751658)))
            {
                // After the suffix is removed, the rest must be a whole number, or Convert.ToInt32
                // throws FormatException.
                int num = Convert.ToInt32(this.ancq.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());
                if (!StreamCopier.beqi(text) || !DocumentLoader2.IsNumericValue(text))
                {
                    return;
                }
                // This takes a percentage of the style value, rounded half to even. 200 with 50
                // gives 100, and 5 with 50 gives 2.5, which rounds to 2.
                this.ancr = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(text) * (Convert.ToDecimal(num) / Convert.ToDecimal(100)))));
                return;
            }
            else
            {
                if (DocumentLoader2.IsNumericValue(this.ancq))
                {
                    this.ancr = Convert.ToString(Formatter.cung(StringTable5.Lookup(-844704982), this.ancq));
                }
                return;
            }
        }
        else
        {
            this.ancr = DocumentLoader2.GetStyleValue(this.anco.bnfe, StringTable5.Lookup(-844704982));
            return;
        }
    }

    public override void Attach(ActionBase3 Accumulator)
    {
    }
}
