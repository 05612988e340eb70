/// <summary>
/// Expands a space-separated shorthand value into four side declarations, for top, right, bottom
/// and left, added to Context.Declarations. The constructor stores the raw value and context and
/// marks the handler as a shorthand. Attach does nothing, so all the work happens in
/// ApplyShorthand. Each side property is built from one token, and its ParsedValue is the string
/// form of NumberParser.Parse called with that side's key and the same token. The token count picks
/// which token goes to which side, and counts outside 1 to 4 add no declarations.
/// </summary>
sealed class ShorthandDeclaration : BaseHandler
{
    public ShorthandDeclaration(string css, ConfigContext cssBuilder)
    {
        this.Value = css;
        this.Context = cssBuilder;
        this.IsShorthand = true;
    }

    public override void Attach(ConfigContext parent)
    {
    }

    public override void ApplyShorthand()
    {
        // Splitting is on the space character alone, and the resulting count selects one of the
        // four mappings below.
        string[] cssValues = StringMatcher.Split(Value, new char[] { ' ' });
        switch (cssValues.Length)
        {
            // With one token, all four sides get the same value: "5" gives top, right, bottom and
            // left all 5.
            case 1:
                {
                    BoxTopProperty top = new BoxTopProperty(cssValues[0], Context);
                    top.ParsedValue = NumberParser.Parse(StringTable2.Get(936649923), cssValues[0]).ToString();
                    // Each side is stored under the same key that was passed to NumberParser.Parse
                    // for it.
                    Context.Declarations.Add(StringTable2.Get(936649923), top);

                    BoxRightProperty right = new BoxRightProperty(cssValues[0], Context);
                    right.ParsedValue = NumberParser.Parse(StringTable2.Get(936649479), cssValues[0]).ToString();
                    Context.Declarations.Add(StringTable2.Get(936649479), right);

                    BoxBottomProperty bottom = new BoxBottomProperty(cssValues[0], Context);
                    bottom.ParsedValue = NumberParser.Parse(StringTable2.Get(936649514), cssValues[0]).ToString();
                    Context.Declarations.Add(StringTable2.Get(936649514), bottom);

                    BoxLeftProperty left = new BoxLeftProperty(cssValues[0], Context);
                    left.ParsedValue = NumberParser.Parse(StringTable2.Get(936649535), cssValues[0]).ToString();
                    Context.Declarations.Add(StringTable2.Get(936649535), left);
                    break;
                }
            // With two tokens, the first goes to top and right and the second to bottom and left:
            // "5 10" gives top 5, right 5, bottom 10 and left 10.
            case 2:
                {
                    BoxTopProperty top = new BoxTopProperty(cssValues[0], Context);
                    top.ParsedValue = NumberParser.Parse(StringTable2.Get(936649923), cssValues[0]).ToString();
                    Context.Declarations.Add(StringTable2.Get(936649923), top);

                    BoxRightProperty right = new BoxRightProperty(cssValues[0], Context);
                    right.ParsedValue = NumberParser.Parse(StringTable2.Get(936649479), cssValues[0]).ToString();
                    Context.Declarations.Add(StringTable2.Get(936649479), right);

                    BoxBottomProperty bottom = new BoxBottomProperty(cssValues[1], Context);
                    bottom.ParsedValue = NumberParser.Parse(StringTable2.Get(936649514), cssValues[1]).ToString();
                    Context.Declarations.Add(StringTable2.Get(936649514), bottom);

                    BoxLeftProperty left = new BoxLeftProperty(cssValues[1], Context);
                    left.ParsedValue = NumberParser.Parse(StringTable2.Get(936649535), cssValues[1]).ToString();
                    Context.Declarations.Add(StringTable2.Get(936649535), left);
                    break;
                }
            // With three tokens, top takes the first, right the third, and bottom and left the
            // second: "1 2 3" gives top 1, right 3, bottom 2 and left 2.
            case 3:
                {
                    BoxTopProperty top = new BoxTopProperty(cssValues[0], Context);
                    top.ParsedValue = NumberParser.Parse(StringTable2.Get(936649923), cssValues[0]).ToString();
                    Context.Declarations.Add(StringTable2.Get(936649923), top);

                    BoxRightProperty right = new BoxRightProperty(cssValues[2], Context);
                    right.ParsedValue = NumberParser.Parse(StringTable2.Get(936649479), cssValues[2]).ToString();
                    Context.Declarations.Add(StringTable2.Get(936649479), right);

                    BoxBottomProperty bottom = new BoxBottomProperty(cssValues[1], Context);
                    bottom.ParsedValue = NumberParser.Parse(StringTable2.Get(936649514), cssValues[1]).ToString();
                    Context.Declarations.Add(StringTable2.Get(936649514), bottom);

                    BoxLeftProperty left = new BoxLeftProperty(cssValues[1], Context);
                    left.ParsedValue = NumberParser.Parse(StringTable2.Get(936649535), cssValues[1]).ToString();
                    Context.Declarations.Add(StringTable2.Get(936649535), left);
                    break;
                }
            // With four tokens, top takes the first, right the third, bottom the fourth and left
            // the second: "1 2 3 4" gives top 1, right 3, bottom 4 and left 2.
            case 4:
                {
                    BoxTopProperty top = new BoxTopProperty(cssValues[0], Context);
                    top.ParsedValue = NumberParser.Parse(StringTable2.Get(936649923), cssValues[0]).ToString();
                    Context.Declarations.Add(StringTable2.Get(936649923), top);

                    BoxRightProperty right = new BoxRightProperty(cssValues[2], Context);
                    right.ParsedValue = NumberParser.Parse(StringTable2.Get(936649479), cssValues[2]).ToString();
                    Context.Declarations.Add(StringTable2.Get(936649479), right);

                    BoxBottomProperty bottom = new BoxBottomProperty(cssValues[3], Context);
                    bottom.ParsedValue = NumberParser.Parse(StringTable2.Get(936649514), cssValues[3]).ToString();
                    Context.Declarations.Add(StringTable2.Get(936649514), bottom);

                    BoxLeftProperty left = new BoxLeftProperty(cssValues[1], Context);
                    left.ParsedValue = NumberParser.Parse(StringTable2.Get(936649535), cssValues[1]).ToString();
                    Context.Declarations.Add(StringTable2.Get(936649535), left);
                    break;
                }
        }
    }
}
