/*
 * Turns the name in ancq into ResolvedColor when Resolve runs. One looked-up name gives
 * Transparent. Another parses an attribute read from the owner's bnfe if StreamCopier.beqi accepts
 * it. Other names are parsed directly if FactoryProduct76.eiqd accepts them. With no match,
 * ResolvedColor keeps its earlier value.
 */
using System;
using System.Drawing;

internal sealed class FactoryProduct68 : ResourceBase
{
    public System.Drawing.Color ResolvedColor;

    public FactoryProduct68(string name, ActionBase3 owner)
    {
        ancq = name;
        anco = owner;
        anct = true;
    }

    public override void Attach(ActionBase3 action)
    {
    }

    public override void Resolve()
    {
        if (ancq.Equals(StringTable5.Lookup(-844728144)))
        {
            ResolvedColor = System.Drawing.Color.Transparent;
            return;
        }
        if (ancq.Equals(StringTable5.Lookup(-844740205)))
        {
            string text = DocumentLoader2.GetAttributeText(anco.bnfe, StringTable5.Lookup(-844700087));
            if (StreamCopier.beqi(text))
            {
                ResolvedColor = Formatter.cunj(StringTable5.Lookup(-844700087), text, anco.cqmj.dveg);
            }
            // Returns even when the attribute text is rejected, so this name never falls through
            // to eiqd.
            return;
        }
        if (FactoryProduct76.eiqd(ancq))
        {
            ResolvedColor = Formatter.cunj(StringTable5.Lookup(-844700087), ancq, anco.cqmj.dveg);
        }
    }
}
