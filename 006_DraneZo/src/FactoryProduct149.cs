/*
 * Computes a string into ancr from the name in ancq and style values read from the ActionBase3 in
 * anco. A name ending in a suffix is a percentage that scales a numeric style value, two names
 * read specific style entries, and any other name goes through Formatter.cung. ancp, set in the
 * constructor, is the starting value.
 */
using System;

internal sealed class FactoryProduct149 : ResourceBase
{
    public FactoryProduct149(string name, ActionBase3 value)
    {
        this.ancq = name;
        this.anco = value;
        this.ancp = StringTable5.Lookup(-844660356);
        this.anct = true;
        this.ancv = true;
    }

    public override void OnAttach(ActionBase3 val)
    {
        // nothing to do.
    }

    /// <summary>
    /// Method to handle computing the current value
    /// </summary>
    public override void Execute()
    {
        // ancp stays in ancr when the percentage branch finds no usable style value.
        ancr = ancp;

        if (ancq.Equals(StringTable5.Lookup(-844740205)))
        {
            ancr = DocumentLoader2.GetStyleValue(anco.bnfe, StringTable5.Lookup(-844675149));
            return;
        }

        if (ancq.EndsWith(StringTable5.Lookup(-844751658)))
        {
            // Convert.ToInt32 throws FormatException if the text left after removing the suffix is
            // not an integer.
            int percent = Convert.ToInt32(ancq.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());
            string styleValue = DocumentLoader2.GetStyleValue(anco, StringTable5.Lookup(-844675149));
            if (StreamCopier.beqi(styleValue) && DocumentLoader2.IsNumericValue(styleValue))
            {
                // Math.Round on a decimal rounds halves to even: a style value of 25 with a name
                // of 50 plus the suffix gives 12.5 and so 12, while 30 gives 15.
                ancr = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(styleValue) * (Convert.ToDecimal(percent) / Convert.ToDecimal(100)))));
                return;
            }
        }
        else
        {
            if (ancq.Equals(StringTable5.Lookup(-844660356)))
            {
                string defaultValue = DocumentLoader2.GetStyleValue(anco, StringTable5.Lookup(-844736787));
                if (StreamCopier.beqi(defaultValue))
                {
                    ancr = defaultValue;
                    return;
                }
                ancr = Convert.ToString(DocumentLoader2.dvep);
                return;
            }
            ancr = Convert.ToString(Formatter.cung(StringTable5.Lookup(-844675149), ancq));
        }
    }
}
