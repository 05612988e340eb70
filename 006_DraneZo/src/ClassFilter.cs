/*
 * Splits its text on spaces and keeps, in MatchedClasses, each token found in the fixed class
 * list.
 */
using System;
using System.Collections;

internal sealed class ClassFilter : ModelBase
{
    public ArrayList MatchedClasses = new System.Collections.ArrayList();
    private string knownClasses = StringDecoder2.GetString(1580580580);
    public ClassFilter(string text, ReportElement element)
    {
        eqwd = text;
        target = element;
        isVisible = true;
    }
    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
    public override void __nb8defe3c7382b964bf469f5e()
    {
        foreach (string name in UtilityHelpers.SplitWithDelimiters(eqwd, new char[] { ' ' }))
        {
            // The token is wrapped in the same string on both sides, so only an entry bounded by
            // that string matches. Repeated calls keep adding to MatchedClasses.
            if (UtilityHelpers.Contains(knownClasses, StringDecoder2.GetString(1580709144) + name + StringDecoder2.GetString(1580709144), true)) MatchedClasses.Add(name);
        }
    }
}
