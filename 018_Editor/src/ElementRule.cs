/*
 * Rule element restricted to node kinds 22 through 30 and bound to a document context whose mode
 * is 1. The constructor checks the kind, then a null context, then the context mode, and throws
 * before storing the context if any check fails. ToString renders the result of GetValue.
 */
using System;
using System.ComponentModel;

internal sealed partial class ElementRule : ElementBaseType, IDisplayable
{
    private const int FirstRuleKind = 22;
    private const int LastRuleKind = 30;

    private readonly DocumentContext context;
    private readonly ElementNode kind;

    public ElementRule(DocumentContext context, ElementNode kind)
    {
        // The range is inclusive: kinds 22 and 30 pass, while 21 or 31 throw
        // InvalidEnumArgumentException.
        if ((int)kind >= FirstRuleKind && (int)kind <= LastRuleKind)
        {
            this.kind = kind;
        }
        else
        {
            throw new InvalidEnumArgumentException(StringTable.Lookup(2080189236), (int)kind, typeof(ElementNode));
        }
        if (context == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(2080264022));
        }
        if (context.GetMode() != 1)
        {
            throw new ArgumentException(StringTable.Lookup(2080263272), StringTable.Lookup(2080264029));
        }
        this.context = context;
    }

    public override string ToString()
    {
        return GetValue().ToString();
    }
}
