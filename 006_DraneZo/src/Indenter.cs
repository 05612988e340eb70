/*
 * Indents text with padding made of one looked-up unit repeated GetIndent() times. At top level
 * the padding goes in front of the text, and after every occurrence of a second looked-up
 * separator inside the text the padding is inserted again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class Indenter : FormatterBase
{
    public override string __ne615c8d6406eccdde53b4a9c(string text, EmitContext fil_context)
    {
        string r_retPadding = string.Empty;
        string r_retText = string.Empty;
        for (int i = 0; i < fil_context.GetIndent(); i++)
        {
            r_retPadding += StringTable5.Lookup(-845070269);
        }
        if (fil_context.GetIsTopLevel())
        {
            if (fil_context.GetPool().ampr().Length == fil_context.GetPosition())
            {
                fil_context.SetLine(fil_context.GetLine() + r_retPadding.Length);
            }

            r_retText = r_retPadding;
        }
        string r_repline = StringTable5.Lookup(-844753847) + r_retPadding;
        r_retText += text.Replace(StringTable5.Lookup(-844753847), r_repline);

        if (text.EndsWith(StringTable5.Lookup(-844753847), StringComparison.Ordinal) && (r_retPadding.Length != 0))
        {
            // A separator at the very end would leave padding hanging after it, so those
            // r_retPadding.Length characters are cut off again.
            r_retText = r_retText.Remove(r_retText.Length - r_retPadding.Length);
        }
        return r_retText;
    }
}
