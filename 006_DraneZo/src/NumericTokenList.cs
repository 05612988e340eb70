/*
 * Works out which operator a name stands for and pulls numeric pieces out of certain names. The
 * constructor records the name, the operand and a registered default. Resolve starts from that
 * default and switches to the name itself when knownNames contains it. For one particular name,
 * Resolve instead reads the operator from a style value on the operand's parent, and for names
 * containing a marker it also collects numeric tokens.
 */
using System;
using System.Collections;

internal sealed class NumericTokenList : ResourceBase
{
    public NumericTokenList(string operatorName, ActionBase3 operand)
    {
        OperatorName = operatorName;
        this.Operand = operand;
        this.IsShowText = true;
        this.RegisteredOperatorName = StringTable5.Lookup(-844701766);
    }

    private string knownNames = StringTable5.Lookup(-844701778);
    public System.Collections.ArrayList Tokens = new System.Collections.ArrayList();

    public override void Resolve()
    {
        ActualOperator = RegisteredOperatorName;
        if (StreamCopier.Contains(knownNames, StringTable5.Lookup(-844753871) + OperatorName + StringTable5.Lookup(-844753871), true))
        {
            ActualOperator = OperatorName;
        }
        if (OperatorName.Equals(StringTable5.Lookup(-844740205)))
        {
            ActualOperator = DocumentLoader2.GetStyleValue(Operand.Parent, StringTable5.Lookup(-844703680));
        }
        if (StreamCopier.Contains(OperatorName, StringTable5.Lookup(-844751658), true))
        {
            // The name is split on '%', and each piece is trimmed. A piece is kept as a string
            // only when it is non-empty and ParseIntOrMin does not return Int32.MinValue for it.
            string[] strings = StreamCopier.Split(OperatorName, new char[] { '%' });
            foreach (string token in strings)
            {
                if (token.Trim().Length > 0 && Conversions.ParseIntOrMin(token.Trim()) != Int32.MinValue)
                {
                    Tokens.Add(token.Trim());
                }
            }
        }
    }

    public override void Bind(ActionBase3 operand)
    {
    }
}
