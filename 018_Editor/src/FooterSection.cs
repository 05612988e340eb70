/*
 * Converter for a footer region. It validates its node with the shared page-layout check under its
 * own element name. When applied, it tags the node with that name, sets padding and a height cap
 * from the page setup, then passes the node to HeaderRegistry.ApplyFooter. The page setup comes
 * from the context, which must implement ISectionHolder.
 */
using System;

internal sealed class FooterSection<T> : ElementConverterBase<T> where T : ElementNodeBase, new()
{
    private FooterSection(Context context, T node) : base(node, context)
    {
    }

    private FooterSection(Context context) : base(context)
    {
    }

    public static FooterSection<T> Create(Context context, T node)
    {
        return new FooterSection<T>(context, node);
    }

    internal override string GetElementName()
    {
        return StringTable.Lookup(2080160115);
    }

    public override NodeBase2 Validate(FormatOptions options)
    {
        // This succeeds only when the node is non-null, carries the footer element name as a class
        // and has at least one child.
        return PageLayoutSection<T>.ValidateSource(node, GetElementName());
    }

    private ISectionHolder GetSectionHolder()
    {
        // This throws InvalidCastException instead of returning null, so styling and Apply fail
        // early when the context holds no page setup.
        ISectionHolder holder = context as ISectionHolder;
        if (holder == null)
        {
            throw new InvalidCastException(string.Format(StringTable.Lookup(2080130650), typeof(ISectionHolder)));
        }
        return holder;
    }

    internal static FooterSection<T> CreateEmpty(Context context)
    {
        return new FooterSection<T>(context);
    }

    private static void ApplyStyles(FooterSection<T> section)
    {
        ZenbeMex.PageSetup pageSetup = section.GetSectionHolder().PageSetup;
        section.node.GetAttributes().Add(new StringSet(section.GetElementName(), false));
        // The top padding is zero and the bottom padding uses FooterDistance, the reverse of the
        // header section, which pads the top with HeaderDistance.
        RequestOptions style = new RequestOptions(new DeclarationCollection(new PaddingValue(
            PaddingTop.Create(CssValue.Zero),
            PaddingRightValue.Create(CssValue.Create(pageSetup.RightMargin, CssValue.Unit.Point)),
            PaddingBottomValue.Create(CssValue.Create(pageSetup.FooterDistance, CssValue.Unit.Point)),
            PaddingLeftValue.Create(CssValue.Create(pageSetup.LeftMargin, CssValue.Unit.Point))))
        {
            // This caps the footer at 40% of the page height; for example, a 792pt page gives a
            // max-height of 316.8pt.
            MaxHeightValue.Create(CssValue.Create(pageSetup.PageHeight * 0.4, CssValue.Unit.Point))
        });
        section.node.GetAttributes().SetStyle(style);
    }

    internal void Apply()
    {
        ApplyStyles(this);
        // The styles are set on the node before the footer registry receives it.
        HeaderRegistry.ApplyFooter(GetSectionHolder().PageSetup, node, GetListStates()[0]);
    }
}
