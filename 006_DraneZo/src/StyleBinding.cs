/*
 * Script-side control that owns a normal and a hover Style, both built around the parent node, and
 * registers two hidden functions on that parent when attached. RegisterVisitor either resolves a
 * new Style or stores a flag on the target and resolves the target. ResolveNamedValue fetches a
 * literal by name from the source's literal table.
 */
using System;

[Serializable]
internal sealed class StyleBinding : ControlBase
{
    private Style normalStyle;
    private Style hoverStyle;

    public StyleBinding(IPageContext2 context) : base(context)
    {
        SetName(StringTable5.Lookup(-844388256));
        // A wrapped reference to this object is stored under the prototype key as a permanent
        // property before the styles are built.
        DefineProperty(NamedListNode.PrototypeKey, (BoundValue)context.GetFactory().Wrap(this), ParameterKind.Permanent);
        // Both styles capture GetParentNode() at construction time.
        SetHoverStyle(CreateStyle(true));
        SetNormalStyle(CreateStyle(false));
    }

    public Style GetNormalStyle()
    {
        return normalStyle;
    }

    private void SetNormalStyle(Style style)
    {
        normalStyle = style;
    }

    public Style GetHoverStyle()
    {
        return hoverStyle;
    }

    private void SetHoverStyle(Style style)
    {
        hoverStyle = style;
    }

    public override void Attach(IPageContext2 context)
    {
        ScriptValue parent = GetParentNode();
        // Each function is created with the same looked-up string it is registered under, as a
        // hidden property of the parent.
        parent.DefineProperty(StringTable5.Lookup(-844386471), new BoundFunction(context, StringTable5.Lookup(-844386471), parent), ParameterKind.Hidden);
        parent.DefineProperty(StringTable5.Lookup(-844386454), new BoundFunction(context, StringTable5.Lookup(-844386454), parent), ParameterKind.Hidden);
    }

    public Style CreateStyle()
    {
        return CreateStyle(false);
    }

    public Style CreateStyle(bool hover)
    {
        return new Style(hover, GetParentNode());
    }

    public override BoundValue RegisterVisitor(IExecutionContext context, ConfigContext target, BoundValue[] arguments)
    {
        // A null target, or one that is the context's trace object by reference, gets a new Style;
        // with arguments, that style is built from whether the first argument has text.
        if (target == null || ReferenceEquals(target as IPageContext2, context.GetTrace()))
        {
            context.Resolve(arguments.Length > 0 ? new Style(arguments[0].HasText(), GetParentNode()) : new Style(GetParentNode()));
        }
        else
        {
            if (arguments.Length > 0)
            {
                target.SetValue(arguments[0].HasText());
            }
            else
            {
                target.SetValue(false);
            }

            context.Resolve(target);
        }

        // Returns the target as passed, which is null when the first branch was taken for a null
        // target.
        return target;
    }

    public BoundValue ResolveNamedValue(ConfigContext name, BoundValue[] arguments)
    {
        LiteralTable literals = GetSource().GetLiterals();
        LiteralNode2 literal = literals.Get(name.ToString());
        return literal;
    }
}
