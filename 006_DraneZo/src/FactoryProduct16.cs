/// <summary>
/// Computes ancr from the requested text ancq, starting from the constructor's default ancp. Text
/// passing the bequ marker test loses the marker; if the rest is an integer and the owner's style
/// value is numeric, ancr becomes that percentage of the Formatter.cung base, rounded, so base 200
/// and text 25 give 50, and otherwise the default stays. Other text is kept when found in the
/// known-values list, else replaced by the base. One specific text always takes its value from a
/// style of anco.bnfe.
/// </summary>
internal sealed class FactoryProduct16 : ResourceBase
{
    private string knownValues = StringTable5.Lookup(-844703170);

    public FactoryProduct16(string name, ActionBase3 owner)
    {
        ancq = name;
        anco = owner;
        ancp = StringTable5.Lookup(-844750239);
        anct = false;
        ancv = true;
        ancw = true;
    }

    public override void Compute()
    {
        ancr = ancp;
        if (StreamCopier.bequ(ancq, StringTable5.Lookup(-844751658), true))
        {
            string percentText = ancq.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim();
            if (Conversions.ParseIntOrMin(percentText) != int.MinValue)
            {
                string styleValue = DocumentLoader2.GetStyleValue(anco, StringTable5.Lookup(-844736689));
                int baseValue = Formatter.cung(this);
                if (StreamCopier.beqi(styleValue) && DocumentLoader2.IsNumericValue(styleValue))
                {
                    ancr = System.Convert.ToString(System.Math.Round(System.Convert.ToDecimal(baseValue) * (System.Convert.ToDecimal(System.Convert.ToInt32(percentText)) / 100m)));
                }
            }
        }
        else
        {
            ancr = ((!StreamCopier.bequ(knownValues, StringTable5.Lookup(-844753871) + ancq + StringTable5.Lookup(-844753871), true)) ? System.Convert.ToString(Formatter.cung(this)) : ancq);
        }
        if (ancq.Equals(StringTable5.Lookup(-844740205)))
        {
            ancr = DocumentLoader2.GetStyleValue(anco.bnfe, StringTable5.Lookup(-844725610));
        }
    }

    public override void Bind(ActionBase3 owner)
    {
    }
}
