/*
 * Captures one source page as a PageSnapshot appended to a caller-supplied list. The second
 * constructor makes a detached working page, FormatFragment clones the source onto it, and
 * BuildContents copies the rebuilt page operators into _lines. BeginLayout zeroes the extents, and
 * RenderElement then widens them to the furthest right and bottom edges drawn. CommitFragment
 * packages operators, page, annotations and extents, then starts a fresh operator list.
 */
using System.Collections.Generic;
using DraneZo;

using System.Drawing;
using sw = System.Drawing;
using System.Collections;

#region PageLayoutFragment implementation
internal sealed class PageLayoutFragment : ContentFragmentBase<FragmentContext>
{
    public PageLayoutFragment(Document document, FragmentContext column): base(document, column)
    {
        _lines = new OperatorList();
    }

    public PageLayoutFragment(DraneZo.Page page, FragmentContext column, IList<PageSnapshot> ignoredPages) : this(page.Document, column)
    {
        _ignoredPages = ignoredPages;
        // The page is created through the collection and removed again by its number, and then
        // given the source page's number.
        _page = page.Document.Pages.Add();
        page.Document.Pages.Delete(_page.Number);
        _page.SetPageNumber(page.Number);
        _pageToClone = page;
    }

    internal DraneZo.Page GetPage()
    {
        return _page;
    }

    public OperatorList GetOperators()
    {
        return _lines;
    }

    public void SetOperators(OperatorList lines)
    {
        _lines = lines;
    }

    protected override void FormatFragment(sw::SizeF margin)
    {
        FormattedFragment.ClonePage(_pageToClone, _page);
    }

    protected override OperatorList CreateOperatorList()
    {
        return new OperatorList();
    }

    protected override void ArrangeFragment(sw::SizeF suggestedSize)
    {
    }

    public override void BeginLayout(sw::SizeF pageSize)
    {
        base.BeginLayout(pageSize);
        // Resetting here keeps the extents from an earlier layout pass out of this one.
        _maxRight = _maxBottom = 0f;
    }

    protected override void BuildContents()
    {
        // Define resources
        ResourceDictionary resources = _page.InternalResources.GetDictionary() as ResourceDictionary;
        // When the dictionary is not a ResourceDictionary, nothing is rebuilt and no operators are
        // collected.
        if (resources != null)
        {
            _layout.GetWriter().GetState().Reset();

            // Clear page contents
            _page.Contents.GetList().Clear();

            _page.Contents.Add(_pdfState);

            _pdfFactory.Apply(resources);

            _pdfFactory.Apply(_page.InternalResources);
            _pdfFactory.Apply();

            _page.PrepareContents();

            resources.SetState(-1);

            // Add each operator from the stream collection
            for (int i = 0; i < _page.Contents.GetList().Count; i++)
                GetOperators().Add(_page.Contents.GetList()[i]);

            _page.RestoreContents();
        }
    }


    public override bool RenderElement(FragmentElement line, RectangleF bounds)
    {
        try 
        {
            return base.RenderElement(line, bounds);
        }
        finally 
        {
            // Runs in finally, so the extents grow even if rendering throws; reassigning the
            // struct parameter does not affect the caller.
            bounds = TransformBounds(bounds);
            // For example, a transformed Right of 300 against a _maxRight of 250 raises _maxRight
            // to 300.
            if (bounds.Right > _maxRight)
                _maxRight = bounds.Right;

            if (bounds.Bottom > _maxBottom)
                _maxBottom = bounds.Bottom;
        }
    }

    public override void CommitFragment()
    {
        base.CommitFragment();
        PageSnapshot page = new PageSnapshot();
        foreach (DraneZo.Operator op in GetOperators())
            page.GetLines().Add(op);

        // The snapshot keeps the collected operators, and the next fragment starts from an empty
        // list.
        SetOperators(new OperatorList());

        page.SetPage(_page);

        page.SetAnnotations(_page.Annotations);

        page.SetSizes(new sw::PointF(_maxRight, _maxBottom));
        _ignoredPages.Add(page);
    }

    protected override void ReleaseResources()
    {
    }

    private OperatorList _lines;
    private IList<PageSnapshot> _ignoredPages;
    private DraneZo.Page _pageToClone;
    private float _maxRight;
    private float _maxBottom;
}
#endregion
