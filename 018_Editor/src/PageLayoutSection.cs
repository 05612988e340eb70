/*
 * Converter for a header region. It validates its node and, when applied, tags the node with its
 * element name, pads it from the page setup's header distance and side margins, caps its height,
 * then passes it to HeaderRegistry.ApplyHeader. Its static ValidateSource is also the check
 * FooterSection uses under the footer's name. The page setup is read through a context that must
 * implement ISectionHolder, or InvalidCastException is thrown.
 */
using System;

internal sealed class PageLayoutSection<T> : ElementConverterBase<T> where T : ElementNodeBase, new()
{
    private PageLayoutSection(Context context, T node) : base(node, context)
    {
    }

    private PageLayoutSection(Context context) : base(context)
    {
    }

    public static PageLayoutSection<T> CreateWithContent(Context context, T node)
    {
        return new PageLayoutSection<T>(context, node);
    }

    public static PageLayoutSection<T> CreateEmpty(Context context)
    {
        return new PageLayoutSection<T>(context);
    }

    private static void ApplyStyles(PageLayoutSection<T> section)
    {
        ZenbeMex.PageSetup pageSetup = section.GetSectionHolder().PageSetup;
        section.node.GetAttributes().Add(new StringSet(section.GetElementName(), false));
        // The top padding uses HeaderDistance and the bottom padding is zero; the left and right
        // padding mirror the page margins in points.
        RequestOptions style = new RequestOptions(new DeclarationCollection(new PaddingValue(
            PaddingTop.Create(CssValue.Create(pageSetup.HeaderDistance, CssValue.Unit.Point)),
            PaddingRightValue.Create(CssValue.Create(pageSetup.RightMargin, CssValue.Unit.Point)),
            PaddingBottomValue.Create(CssValue.Zero),
            PaddingLeftValue.Create(CssValue.Create(pageSetup.LeftMargin, CssValue.Unit.Point))))
        {
            // The height is capped at 40% of the page; for example, PageHeight 792 gives 316.8pt.
            MaxHeightValue.Create(CssValue.Create(pageSetup.PageHeight * 0.4, CssValue.Unit.Point))
        });
        section.node.GetAttributes().SetStyle(style);
    }

    /// <summary>
    /// The checks run in order and the first failure wins, each with its own looked-up message. A
    /// null source or a missing class fails first, then a source with no children, and only then is
    /// the result Accepted.
    /// </summary>
    internal static CheckResult<T> ValidateSource(T source, string elementName)
    {
        // && binds tighter than ||, so the class check runs only for a non-empty name, and a null
        // source short-circuits before GetAttributes is called.
        if (source == null || !string.IsNullOrEmpty(elementName) && !source.GetAttributes().GetClassList().Contains(elementName))
        {
            return CheckResult<T>.Fail(source, FormatOptions.Rejected, StringTable.Lookup(2080130708));
        }
        // A tagged node with zero children is rejected, so an empty header or footer never
        // validates.
        if (source.GetChildCount() <= 0)
        {
            return CheckResult<T>.Fail(source, FormatOptions.Rejected, StringTable.Lookup(2080160005));
        }
        return CheckResult<T>.Success(source, FormatOptions.Accepted);
    }

    internal override string GetElementName()
    {
        return StringTable.Lookup(2080160143);
    }

    public override NodeBase2 Validate(FormatOptions options)
    {
        return ValidateSource(node, GetElementName());
    }

    private ISectionHolder GetSectionHolder()
    {
        ISectionHolder holder = context as ISectionHolder;
        if (holder == null)
        {
            throw new InvalidCastException(string.Format(StringTable.Lookup(2080130650), typeof(ISectionHolder)));
        }
        return holder;
    }

    internal void Apply()
    {
        ApplyStyles(this);
        // The page styles are applied first, then the node is handed to the header registry with
        // the first list state.
        HeaderRegistry.ApplyHeader(GetSectionHolder().PageSetup, node, GetListStates()[0]);
    }
}
