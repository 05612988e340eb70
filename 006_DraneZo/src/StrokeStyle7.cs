/*
 * Parses a stroke shorthand into separate style entries on the target element. Non-blank tokens
 * are classified as numeric, special style keyword, colour literal or width keyword. Each kind
 * adds a provider to target.Styles under its own key, and tokens matching none are ignored.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class StrokeStyle7 : ModelBase
{
    public DashStyle dashStyle;

    /// <summary>
    /// Defaults are white and width 1; Resolve never assigns these fields.
    /// </summary>
    public Color strokeColor = Color.White;

    public bool isDashed;

    public float strokeWidth = 1f;

    public StrokeStyle7(string a, ReportElement b)
    {
        rawText = a;
        target = b;
        // Unlike ElementCountEntry, this entry starts inactive and disabled.
        isActive = false;
        isEnabled = false;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement a) { }

    public override void Resolve()
    {
        // "inherit" is replaced by the stroke text taken from the target's context, and that text
        // is then split like any other.
        if (rawText.Equals("inherit"))
        {
            rawText = MarkupLoader.GetPropertyText(target.context, "stroke");
        }

        string text;
        // Tokens are pushed onto a stack, so they are handled last to first: "a b c" is processed
        // as c, b, a.
        var stack = new Stack();
        var array = UtilityHelpers.SplitWithDelimiters(
            rawText,
            new char[1] {' '});
        foreach (string item in array)
        {
            // Pieces that are empty or only whitespace, such as from repeated spaces, are not
            // pushed.
            if (item.Trim().Length > 0)
            {
                stack.Push(item);
            }
        }

        while (stack.Count > 0)
        {
            text = stack.Pop() as string;
            // Tests run in this order, so a token matching several takes the first: numeric before
            // style keyword before colour.
            if (MarkupLoader.IsNumeric(text))
            {
                var @string = new UnitNameProvider(text, target);
                @string.computedValue = UnitParser.ParseLength("currentColor", text)
                    .ToString();
                // A numeric token becomes a parsed length stored under "currentColor".
                target.Styles.Add("currentColor", @string);
                continue;
            }

            if (StyleDefinition2.IsSpecialStyle(text))
            {
                var namedProvider = new NamedProvider2(text, target);
                namedProvider.Resolve();
                // A special style keyword is resolved and stored under "inherit".
                target.Styles.Add("inherit", namedProvider);
                continue;
            }

            if (ColorValue7.IsColorLiteral(text))
            {
                var displayNameSource = new DisplayNameSource(text, target);
                displayNameSource.Resolve();
                // A colour literal is resolved and stored under "none".
                target.Styles.Add("none", displayNameSource);
                continue;
            }

            // Width keywords are applied in order. Each keyword sets only its own width value.
            if (text.Equals("thick") || text.Equals("thin") || text.Equals("medium"))
            {
                // thick, thin and medium map to 1.1, 0.9 and 1 and share the "currentColor" key
                // with numeric tokens.
                var unitNameProvider = new UnitNameProvider(text, target);
                if (text.Equals("thick"))
                {
                    unitNameProvider.computedValue = "1.1";
                }

                if (text.Equals("thin"))
                {
                    unitNameProvider.computedValue = "0.9";
                }

                if (text.Equals("medium"))
                {
                    unitNameProvider.computedValue = "1";
                }

                target.Styles.Add("currentColor", unitNameProvider);
            }
        }
    }
}
