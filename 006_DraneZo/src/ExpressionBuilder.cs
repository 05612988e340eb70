/*
 * Turns a space-separated text into provider entries on the target ReportElement. The constructor
 * stores the text and element and starts the builder inactive and disabled.
 * __nb8defe3c7382b964bf469f5e may first swap the text for a property read from target.context. It
 * then adds a provider to target.dviv for each token that is a number, a special style, a color or
 * one of three keywords.
 */
using System;
using System.Text;
using System.Drawing.Drawing2D;
using System.Drawing;

internal sealed class ExpressionBuilder : ModelBase
{
    public System.Drawing.Color PenColor = System.Drawing.Color.White;

    public DashStyle DashStyle;

    public bool UseDash;

    public float PenWidth = 1f;

    public ExpressionBuilder(string text, ReportElement element)
    {
        eqwd = text;
        target = element;
        isActive = false;
        isEnabled = false;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        // Only a text equal to this decoded string is replaced, and the swap happens before
        // splitting.
        if (eqwd.Equals(StringDecoder2.GetString(1580722336)))
        {
            eqwd = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580726121));
        }
        System.Collections.Stack stack = new System.Collections.Stack();
        string[] array = UtilityHelpers.SplitWithDelimiters(eqwd, new char[] { ' ' });
        foreach (string text in array)
        {
            // Whitespace-only pieces are skipped, so runs of spaces add no tokens.
            if (text.Trim().Length > 0)
            {
                stack.Push(text);
            }
        }
        // The stack reverses the order: for "a b c", entries are added for c, then b, then a.
        while (stack.Count > 0)
        {
            string token = stack.Pop() as string;
            // A numeric token gets a LabelProvider3 whose eqwe is the token parsed as a length and
            // written back as a string.
            if (MarkupLoader.IsNumeric(token))
            {
                target.dviv.Add(StringDecoder2.GetString(1580692139), new LabelProvider3(token, target)
                {
                    eqwe = UnitParser.ParseLength(StringDecoder2.GetString(1580692139), token).ToString()
                });
            }
            else if (StyleDefinition2.IsSpecialStyle(token))
            {
                // Style and color providers run their own __nb8defe3c7382b964bf469f5e before being
                // added, while the labels do not.
                ProviderName provider = new ProviderName(token, target);
                provider.__nb8defe3c7382b964bf469f5e();
                target.dviv.Add(StringDecoder2.GetString(1580692076), provider);
            }
            else if (ColorValue7.IsColorLiteral(token))
            {
                rve color = new rve(token, target);
                color.__nb8defe3c7382b964bf469f5e();
                target.dviv.Add(StringDecoder2.GetString(1580692241), color);
            }
            else if (token.Equals(StringDecoder2.GetString(1580679294)) || token.Equals(StringDecoder2.GetString(1580679283)) || token.Equals(StringDecoder2.GetString(1580679174)))
            {
                // Each keyword gets its own fixed eqwe and is filed under the same key as numeric
                // tokens. A token that fits no branch adds nothing.
                LabelProvider3 label = new LabelProvider3(token, target);
                if (token.Equals(StringDecoder2.GetString(1580679294)))
                {
                    label.eqwe = StringDecoder2.GetString(1580726572);
                }
                if (token.Equals(StringDecoder2.GetString(1580679283)))
                {
                    label.eqwe = StringDecoder2.GetString(1580708995);
                }
                if (token.Equals(StringDecoder2.GetString(1580679174)))
                {
                    label.eqwe = StringDecoder2.GetString(1580679194);
                }
                target.dviv.Add(StringDecoder2.GetString(1580692139), label);
            }
        }
    }
}
