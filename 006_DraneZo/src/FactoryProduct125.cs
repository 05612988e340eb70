/*
 * Sets ancr to an integer string. It starts from a looked-up default, is replaced by ancq when
 * ancq parses, and is replaced again by an attribute of anco.bnfe when ancq equals one looked-up
 * key and that attribute's text passes both checks.
 */
using System;

internal sealed class FactoryProduct125 : ResourceBase
{
    public FactoryProduct125(string value, ActionBase3 action)
    {
        ancq = value;
        anco = action;
        anct = true;
    }

    public override void ComputeValue()
    {
        base.ancr = StringTable5.Lookup(-844753496);
        // A parse result of exactly int.MinValue counts as failure, so that value leaves the
        // default in place.
        if (Conversions.ParseIntOrMin(ancq) != int.MinValue)
        {
            base.ancr = Convert.ToString(Convert.ToInt32(ancq));
        }
        string text = string.Empty;
        if (ancq.Equals(StringTable5.Lookup(-844740205)))
        {
            text = DocumentLoader2.GetAttributeText(anco.bnfe, StringTable5.Lookup(-844679156));
        }
        if (StreamCopier.beqi(text) && (Conversions.ParseIntOrMin(text) != int.MinValue))
        {
            base.ancr = Convert.ToString(Convert.ToInt32(text));
        }
    }

    public override void Attach(ActionBase3 action)
    {
    }
}
