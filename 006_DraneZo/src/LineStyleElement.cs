/*
 * Expands a space-separated shorthand value into separate child elements that are added to the
 * target's dviv collection. Numeric widths and three keywords go under one key, recognised styles
 * under a second key and color literals under a third. Tokens that match none of these are
 * dropped.
 */
using System.Collections;

internal sealed class LineStyleElement : ModelBase
{
    public System.Drawing.Drawing2D.DashStyle LineDashStyle;

    public bool LineEnabled;

    public System.Drawing.Color LineColor = System.Drawing.Color.White;

    public float LineWidth = 1f;

    public LineStyleElement(string value, ReportElement element)
    {
        this.eqwd = value;
        this.target = element;
        this.isActive = false;
        this.isEnabled = false;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        // A value equal to this decoded string is first replaced by the property text read from
        // the target's context, and that text is what gets split.
        if (eqwd.Equals(StringDecoder2.GetString(1580722336)))
        {
            eqwd = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580726033));
        }

        // Non-blank tokens go on a stack, so they are handled last to first; for the input "a b c"
        // the order is c, b, a.
        Stack stack = new Stack();
        string[] array = UtilityHelpers.SplitWithDelimiters(eqwd, new char[]
        {
            ' '
        });
        foreach (string text in array)
        {
            if (text.Trim().Length > 0)
            {
                stack.Push(text);
            }
        }

        string token;
        // The Pop sits in the loop's iterator, so the continue below still removes the current
        // token and the loop always ends.
        for (; stack.Count > 0; stack.Pop())
        {
            token = (stack.Peek() as string);
            if (MarkupLoader.IsNumeric(token))
            {
                BodyTextElement widthElement = new BodyTextElement(token, target);
                // The width text is stored after UnitParser converts the token, not as it was
                // written.
                widthElement.eqwe = UnitParser.ParseLength(StringDecoder2.GetString(1580692177), token).ToString();
                target.dviv.Add(StringDecoder2.GetString(1580692177), widthElement);
            }
            else if (StyleDefinition2.IsSpecialStyle(token))
            {
                mbs styleElement = new mbs(token, target);
                styleElement.__nb8defe3c7382b964bf469f5e();
                target.dviv.Add(StringDecoder2.GetString(1580692378), styleElement);
            }
            else if (ColorValue7.IsColorLiteral(token))
            {
                FallbackFontName colorElement = new FallbackFontName(token, target);
                colorElement.__nb8defe3c7382b964bf469f5e();
                target.dviv.Add(StringDecoder2.GetString(1580692319), colorElement);
            }
            else
            {
                // Only three decoded keywords are kept. Each becomes a BodyTextElement with a
                // fixed replacement text, stored under the same key as numeric widths.
                if (!token.Equals(StringDecoder2.GetString(1580679294)) && !token.Equals(StringDecoder2.GetString(1580679283)) && !token.Equals(StringDecoder2.GetString(1580679174)))
                {
                    continue;
                }

                BodyTextElement keywordElement = new BodyTextElement(token, target);
                if (token.Equals(StringDecoder2.GetString(1580679294)))
                {
                    keywordElement.eqwe = StringDecoder2.GetString(1580726572);
                }

                if (token.Equals(StringDecoder2.GetString(1580679283)))
                {
                    keywordElement.eqwe = StringDecoder2.GetString(1580708995);
                }

                if (token.Equals(StringDecoder2.GetString(1580679174)))
                {
                    keywordElement.eqwe = StringDecoder2.GetString(1580679194);
                }

                target.dviv.Add(StringDecoder2.GetString(1580692177), keywordElement);
            }
        }
    }
}
