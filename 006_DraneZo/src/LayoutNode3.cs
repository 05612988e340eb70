using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Expands a border shorthand value into separate width, style and color entries on the target
/// element.
/// </summary>
internal sealed class LayoutNode3 : ModelBase
{
    public DashStyle DashStyle;
    public bool IsDashed;
    public Color LineColor = Color.White;
    public float LineWidth = 1f;

    public LayoutNode3(string value, ReportElement element)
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
        // One specific keyword is replaced by an attribute value read from the element's context
        // before the value is split.
        if(this.eqwd.Equals(StringDecoder2.GetString(1580722336)))
            this.eqwd = MarkupLoader.GetAttributeValue(this.target.context, StringDecoder2.GetString(1580693832));
        // Pushing onto a stack processes the tokens in reverse order. Each entry is added with
        // Add, so this relies on a repeated kind throwing if dviv rejects duplicate keys.
        Stack stack = new Stack();
        foreach(string str in UtilityHelpers.SplitWithDelimiters(this.eqwd, new char[1]{ ' '}))
            stack.Push((object)str);
        while(stack.Count > 0)
        {
            string token = stack.Pop() as string;
            // Numeric tokens are converted to a length before they are stored as the width entry.
            if(MarkupLoader.IsNumeric(token))
            {
                BoxShorthandHandler handler = new BoxShorthandHandler(token, this.target);
                handler.eqwe = UnitParser.ParseLength(StringDecoder2.GetString(1580726108), token).ToString();
                this.target.dviv.Add((object)StringDecoder2.GetString(1580726108), (object)handler);
            }
            else if(StyleDefinition2.IsSpecialStyle(token))
            {
                PathNodeBuilder builder = new PathNodeBuilder(token, this.target);
                builder.__nb8defe3c7382b964bf469f5e();
                this.target.dviv.Add((object)StringDecoder2.GetString(1580725427), (object)builder);
            }
            else if(ColorValue7.IsColorLiteral(token))
            {
                ListRuleKey rule = new ListRuleKey(token, this.target);
                rule.__nb8defe3c7382b964bf469f5e();
                this.target.dviv.Add((object)StringDecoder2.GetString(1580725414), (object)rule);
            }
            else if(token.Equals(StringDecoder2.GetString(1580679294)) || token.Equals(StringDecoder2.GetString(1580679283)) || token.Equals(StringDecoder2.GetString(1580679174)))
            {
                BoxShorthandHandler handler = new BoxShorthandHandler(token, this.target);
                if(token.Equals(StringDecoder2.GetString(1580679294)))
                    handler.eqwe = StringDecoder2.GetString(1580726572);
                if(token.Equals(StringDecoder2.GetString(1580679283)))
                    handler.eqwe = StringDecoder2.GetString(1580708995);
                if(token.Equals(StringDecoder2.GetString(1580679174)))
                    handler.eqwe = StringDecoder2.GetString(1580679194);
                this.target.dviv.Add((object)StringDecoder2.GetString(1580726108), (object)handler);
            }
        }
    }
}
