/// <summary>
/// Parses a space-separated style string held in name and adds one property object per recognised
/// token to the target element's Properties. Tokens are classified in a fixed order (numeric,
/// special style, colour literal, then three flag words) and any other token is ignored; LineColor,
/// LineDash, Dashed and LineWidth are plain public fields with defaults of white and width 1.
/// </summary>
internal sealed class StyleNode2 : ModelBase
{
    public System.Drawing.Color LineColor = System.Drawing.Color.White;

    public System.Drawing.Drawing2D.DashStyle LineDash;

    public bool Dashed;

    public float LineWidth = 1f;

    public StyleNode2(string className, ReportElement document)
    {
        name = className;
        target = document;
        isActive = false;
        isEnabled = false;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement document)
    {
    }

    public override void Parse()
    {
        // The literal "$parent" is replaced by text read from the parent element before splitting.
        if (name.Equals("$parent"))
        {
            name = MarkupLoader.GetPropertyText(target.Parent, "offline.properties");
        }

        string[] parts = UtilityHelpers.SplitWithDelimiters(name, new char[] { ' ' });
        System.Collections.Stack stack = new System.Collections.Stack();
        foreach (string part in parts)
        {
            // Blank entries from the split are skipped.
            if (part.Trim().Length > 0)
            {
                stack.Push(part);
            }
        }

        // Popping from a stack handles tokens last to first: "a b c" is processed as c, then b,
        // then a.
        while (stack.Count > 0)
        {
            string item = (stack.Pop() as string);
            // The checks run in order, so a token that is numeric is never tested as a special
            // style or colour literal.
            if (MarkupLoader.IsNumeric(item))
            {
                NamedComponent o = new NamedComponent(item, target);
                o.value = UnitParser.ParseLength("color", item).ToString();
                target.Properties.Add("color", o);
            }
            else if (StyleDefinition2.IsSpecialStyle(item))
            {
                LabelProvider13 o = new LabelProvider13(item, target);
                o.Parse();
                target.Properties.Add("font", o);
            }
            else if (ColorValue7.IsColorLiteral(item))
            {
                DefaultNameProvider3 o = new DefaultNameProvider3(item, target);
                o.Parse();
                target.Properties.Add("image", o);
            }
            else if (item.Equals("kerning") || item.Equals("hinting") || item.Equals("antialiasing"))
            {
                NamedComponent q = new NamedComponent(item, target);
                // kerning maps to True, while hinting and antialiasing both map to Off.
                if (item.Equals("kerning"))
                {
                    q.value = "True";
                }

                if (item.Equals("hinting"))
                {
                    q.value = "Off";
                }

                if (item.Equals("antialiasing"))
                {
                    q.value = "Off";
                }

                target.Properties.Add("color", q);
            }
        }
    }
}
