/*
 * Renders element content into a detached copy of a page and collects the results as PageFragment
 * objects in a list the caller supplies. The second constructor creates the working page.
 * RewriteContents copies that page's operators into the operator buffer. DrawAndTrackBounds grows
 * maxRight and maxBottom. EmitFragment packs the buffer, page, annotations and extents into a
 * fragment and then starts a fresh buffer.
 */
using System.Collections.Generic;
using System.Drawing;
using DraneZo;
using Rectangle = DraneZo.Rectangle;

internal sealed class PageCloner : DocumentWrapperBase<ElementOptions>
{
    // Fields
    private Page sourcePage;
    private OperatorList operatorBuffer;
    private IList<PageFragment> fragments;
    private Matrix transform;
    /// <summary>
    /// These hold the largest right and bottom edges seen since the last ResetExtents, measured
    /// after each bound passes through fggo. EmitFragment stores them as the fragment's extent
    /// point.
    /// </summary>
    private float maxRight;
    private float maxBottom;

    // Constructors
    public PageCloner(Document document, ElementOptions options)
        : base(document, options)
    {
        this.operatorBuffer = new OperatorList();
    }

    public PageCloner(Page page, ElementOptions options, IList<PageFragment> fragments, Matrix transform)
        : this(page.fqup, options)
    {
        this.fragments = fragments;
        // A page is added to the source document and then deleted by its number. This leaves fgfq
        // as a page object outside the page list, and fqus then gives it the source page's number.
        this.fgfq = page.fqup.Pages.Add();
        page.fqup.Pages.Delete(this.fgfq.Number);
        this.fgfq.fqus(page.Number);
        this.sourcePage = page;
        this.transform = transform;
    }

    // Methods
    internal Page GetFragmentPage()
    {
        return this.fgfq;
    }

    public OperatorList GetOperatorBuffer()
    {
        return this.operatorBuffer;
    }

    public void SetOperatorBuffer(OperatorList buffer)
    {
        this.operatorBuffer = buffer;
    }

    protected override void ApplyFragment(SizeF size)
    {
        FormattedFragment.fplh(this.sourcePage, this.fgfq);
    }

    protected override OperatorList CreateBuffer()
    {
        return new OperatorList();
    }

    protected override void ResetLayout(SizeF size)
    {
    }

    public override void ResetExtents(SizeF size)
    {
        base.ResetExtents(size);
        // Both maxima restart at 0, so extents from before the reset do not carry into the next
        // fragment.
        this.maxRight = this.maxBottom = 0;
    }

    protected override void RewriteContents()
    {
        // Nothing is rewritten unless bzhy on fquq returns a PageContentStream.
        PageContentStream contentStream = this.fgfq.fquq.bzhy() as PageContentStream;
        if (contentStream != null)
        {
            fgfv.frwn().bpju().cszg();
            this.fgfq.Contents.fqmo().Clear();
            List<Operator> operators = new List<Operator>();
            foreach (Operator op in this.fgfq.Contents.fqmo())
                operators.Add(op);
            this.fgfq.Contents.Add(fgfu);
            fgfw.cwsc(contentStream);
            fgfw.cwsf(this.fgfq.fquq);
            fgfw.cwse();
            this.fgfq.fqvz();
            contentStream.ajcf(-1);
            // Each operator now on the page's content list is appended to the operator buffer,
            // which EmitFragment later moves into a fragment.
            for (int i = 0; i < this.fgfq.Contents.fqmo().Count; i++)
                this.GetOperatorBuffer().Add(this.fgfq.Contents.fqmo()[i]);
            this.fgfq.fqws();
        }
    }

    protected override void TransformRectangle(ref Rectangle rectangle)
    {
        rectangle = this.transform.Transform(rectangle);
    }

    public override bool DrawAndTrackBounds(DomElement element, RectangleF bounds)
    {
        try
        {
            return base.DrawAndTrackBounds(element, bounds);
        }
        finally
        {
            // The finally block tracks extents even if base drawing throws. Assigning to bounds
            // changes only the local copy, because RectangleF is a value type.
            bounds = fggo(bounds);
            if (bounds.Right > this.maxRight)
                this.maxRight = bounds.Right;
            if (bounds.Bottom > this.maxBottom)
                this.maxBottom = bounds.Bottom;
        }
    }

    public override void EmitFragment()
    {
        base.EmitFragment();
        PageFragment fragment = new PageFragment();
        foreach (Operator op in this.GetOperatorBuffer())
            fragment.dcox().Add(op);
        // A new buffer replaces the old one after copying, so the next fragment does not repeat
        // these operators.
        this.SetOperatorBuffer(new OperatorList());
        fragment.dcpc(this.fgfq);
        fragment.dcpa(this.fgfq.Annotations);
        fragment.dcpe(new PointF(this.maxRight, this.maxBottom));
        this.fragments.Add(fragment);
    }

    protected override void FinishPage()
    {
    }
}
