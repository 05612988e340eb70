/*
 * Resolves a font-weight value to "normal" or "bold", with "normal" as the default. The value
 * "Head" is first replaced by the owner element's font-weight attribute text, and the result is
 * then checked by keyword and by number.
 */
using System;

internal sealed class FactoryProduct112 : ResourceBase
{
    private static String Keywords = ":FONT:STYLE:";

    public FactoryProduct112(String value, ActionBase3 owner)
    {
        Value = value;
        Owner = owner;
        IsInherited = true;
        IsInherited = true;
    }

    public override void Resolve()
    {
        ResolvedValue = "normal";
        if (Value.Equals("Head"))
        {
            Value = DocumentLoader2.GetAttributeText(Owner.Element, "font-weight");
        }

        if (Value.Equals("normal"))
        {
            ResolvedValue = "normal";
        }

        if (Value.Equals("bold"))
        {
            ResolvedValue = "bold";
        }

        // Numeric weights of 700 or more are bold, e.g. 700 or 900, while 400 stays normal. Text
        // that does not parse leaves the earlier keyword result.
        int weight = Conversions.ParseIntOrMin(Value);
        if (weight != int.MinValue && weight >= 700)
        {
            ResolvedValue = "bold";
        }
    }

    public override void Apply(ActionBase3 action)
    {
    }

    public static bool MatchesDefault(String name)
    {
        // Colons wrap the name so that only whole keywords match: FONT or STYLE match, a fragment
        // such as FON does not.
        return StreamCopier.Contains(Keywords, ":" + name + ":", true);
    }
}
