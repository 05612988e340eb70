/*
 * Resolve computes ancr from the constructor's default, or from the name itself when a check
 * against supportedValues passes, or from a style value of the owner; Visit does nothing.
 */
using System;
using System.Linq;

internal sealed class FactoryProduct92 : ResourceBase
{

    private string supportedValues = StringTable5.Lookup(-844683341);

    public FactoryProduct92(string name, ActionBase3 owner)
    {
        ancq = name;
        anco = owner;
        ancp = StringTable5.Lookup(-844740210);
        anct = false;
        ancv = false;
    }
    public override void Resolve()
    {
        ancr = ancp;
        if (StreamCopier.bequ(supportedValues, StringTable5.Lookup(-844753871) + ancq + StringTable5.Lookup(-844753871), true))
        {
            ancr = ancq;
        }

        // Checked last, so for this name the style value wins over both earlier choices.
        if (ancq.Equals(StringTable5.Lookup(-844740205)))
        {
            ancr = DocumentLoader2.GetStyleValue(anco.bnfe, StringTable5.Lookup(-844685118));
        }
    }

    public override void Visit(ActionBase3 action)
    {
    }
}
