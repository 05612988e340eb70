/*
 * Maps the rule's value to a System.Drawing DashStyle when that value is among a set of supported
 * names, then hands off to the base rule step. The constructor leaves a new rule at Solid and
 * disabled until that step runs.
 */
using System.Drawing.Drawing2D;

internal sealed class DashStyleRule2 : StyleDefinition2
{
    public DashStyle dashStyle;

    private string supportedStyles = StringDecoder2.GetString(1580609171);

    public DashStyleRule2(string strProperty, ReportElement oFieldContainer) : base(strProperty, oFieldContainer)
    {
        key = StringDecoder2.GetString(1580722376);
        dashStyle = DashStyle.Solid;
        isEnabled = false;
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        // The value is looked up with the same decoded string placed on both sides of it, so a
        // match needs those surrounding characters in the list too, not just the bare value.
        if (UtilityHelpers.Contains(supportedStyles, StringDecoder2.GetString(1580700880) + eqwd + StringDecoder2.GetString(1580700880), true))
        {
            string text = eqwd;
            // Several listed names map to Custom. The name equal to the constructor's key maps to
            // Solid, and a listed name that no branch matches also falls back to Solid.
            if (text == StringDecoder2.GetString(1580722387))
            {
                dashStyle = DashStyle.Custom;
            }
            else if (text == StringDecoder2.GetString(1580722229))
            {
                dashStyle = DashStyle.Dash;
            }
            else if (text == StringDecoder2.GetString(1580722214))
            {
                dashStyle = DashStyle.Dot;
            }
            else if (text == StringDecoder2.GetString(1580722396))
            {
                dashStyle = DashStyle.Custom;
            }
            else if (text == StringDecoder2.GetString(1580722313))
            {
                dashStyle = DashStyle.Custom;
            }
            else if (text == StringDecoder2.GetString(1580722376))
            {
                dashStyle = DashStyle.Solid;
            }
            else if (text == StringDecoder2.GetString(1580699529))
            {
                dashStyle = DashStyle.Custom;
            }
            else
            {
                dashStyle = DashStyle.Solid;
            }
        }
        else
        {
            // A value missing from the supported list gives Custom, not the Solid default.
            dashStyle = DashStyle.Custom;
        }
        // Every branch has assigned dashStyle before this point, so it is already set whichever
        // branch ran.
        base.__nb8defe3c7382b964bf469f5e();
    }

    protected override string GetStyleName()
    {
        return StringDecoder2.GetString(1580719591);
    }
}
