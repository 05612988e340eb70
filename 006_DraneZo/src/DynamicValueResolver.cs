/*
 * Turns a stored value into text. ancr starts as a default string from the table. If ancq matches
 * one table string, it is first replaced by an attribute of anco. If ancq is then numeric, ancr
 * becomes a formatted number. Accept does nothing.
 */
using System;
internal sealed class DynamicValueResolver : NoOpVisitorBase
{
    public DynamicValueResolver(string value, ActionBase3 action)
    {
        ancq = value;
        anco = action;
        ancp = StringTable5.Lookup(-844740210);
        anct = false;
        ancv = false;
    }

    public override void Resolve()
    {
        ancr = ancp;
        if (ancq.Equals(StringTable5.Lookup(-844740205)))
        {
            ancq = DocumentLoader2.GetAttributeText(anco.bnfe, StringTable5.Lookup(-844726070));
        }

        if (DocumentLoader2.IsNumericValue(ancq))
        {
            ancr = Convert.ToString(Formatter.cung(StringTable5.Lookup(-844726070), ancq));
        }
    }

    public override void Accept(ActionBase3 action)
    {

    }
}
