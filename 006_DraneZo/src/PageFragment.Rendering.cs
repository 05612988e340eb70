/*
 * Renders a page's content into a detached target page and collects the resulting operators into
 * FragmentPage results. RenderContent refills the target page from the pending operators, runs the
 * processor, and copies the output operators into this fragment's list. DrawFragment grows the
 * maxRight/maxBottom extents as elements are drawn, and UpdateBounds resets them. CommitToPage
 * packages the operators, target page, annotations and extents into a result, then starts a fresh
 * operator list.
 */
using System.Collections.Generic;
using System.Drawing;
using DraneZo;

internal sealed partial class PageFragment : FragmentBase<FragmentOptions>
{
    public PageFragment(DraneZo.Document document, FragmentOptions options) : base(document, options)
    {
        this.SetOperators(new OperatorList());
    }

    public PageFragment(DraneZo.Page page, FragmentOptions options, System.Collections.Generic.IList<FragmentPage> results, DraneZo.Matrix matrix) : this(page.OwnerDocument, options)
    {
        this.results = results;
        // Creates the page through the document's page collection, then deletes it at its number
        // so it stays detached from the document, and gives it the source page's number.
        this.targetPage = page.OwnerDocument.Pages.CreatePage();
        page.OwnerDocument.Pages.Delete(targetPage.PageNumber);
        this.targetPage.SetPageNumber(page.PageNumber);
        this.sourcePage = page;
        this.matrix = matrix;
    }

    /// <summary>
    /// Returns the detached target page, not sourcePage.
    /// </summary>
    internal DraneZo.Page SourcePage()
    {
        return this.targetPage;
    }

    public OperatorList Operators()
    {
        return this.operators;
    }

    public void SetOperators(OperatorList value)
    {
        this.operators = value;
    }

    protected override void FormatFragment(SizeF size)
    {
        DraneZo.FormattedFragment.ApplyPageSettings(this.sourcePage, targetPage);
    }

    protected override OperatorList CreateOperators()
    {
        return new OperatorList();
    }

    protected override void ResetLayout(System.Drawing.SizeF size)
    {
    }

    public override void UpdateBounds(SizeF size)
    {
        base.UpdateBounds(size);
        // Extents restart at zero whenever bounds are recomputed, so they reflect only later
        // DrawFragment calls.
        this.maxRight = 0f;
        this.maxBottom = 0f;
    }

    protected override void RenderContent()
    {
        ContentStream content = targetPage.EngineNode.Content() as ContentStream;
        if (content != null)
        {
            // Graphics state and the target page's operators are cleared first, so each render
            // starts only from pendingOperators.
            context.GetState().GetGraphics().Reset();
            this.targetPage.Contents.GetOperators().Clear();
            targetPage.Contents.Add((System.Collections.Generic.ICollection<DraneZo.Operator>)pendingOperators);
            this.processor.SetContent(content);
            this.processor.SetPage(targetPage.EngineNode);
            this.processor.Process();
            targetPage.UpdateContents();
            // After processing, the rendered operators are appended to Operators(), and the target
            // page's resources are released.
            content.SetState(-1);
            for (int index = 0; index < targetPage.Contents.GetOperators().Count; index++)
            {
                Operators().Add(targetPage.Contents.GetOperators()[index]);
            }
            this.targetPage.ReleaseResources();
        }
    }

    protected override void TransformBounds(ref DraneZo.Rectangle rectangle)
    {
        rectangle = this.matrix.Transform(rectangle);
    }

    public override bool DrawFragment(HtmlElement element, System.Drawing.RectangleF rectanglef)
    {
        try
        {
            return base.DrawFragment(element, rectanglef);
        }
        finally
        {
            // Runs even when the base draw throws, so the extents include the attempted rectangle;
            // reassigning the by-value parameter does not affect the caller.
            rectanglef = this.ToPageRectangle(rectanglef);
            if (rectanglef.Right > maxRight)
            {
                this.maxRight = rectanglef.Right;
            }
            if (rectanglef.Bottom > maxBottom)
            {
                this.maxBottom = rectanglef.Bottom;
            }
        }
    }

    public override void CommitToPage()
    {
        base.CommitToPage();
        FragmentPage result = new FragmentPage();
        foreach (DraneZo.Operator item in this.Operators())
        {
            result.GetOperators().Add(item);
        }
        // Replacing the list means the next commit does not repeat operators already placed in
        // this result.
        this.SetOperators(new OperatorList());
        result.SetPage(targetPage);
        result.SetAnnotations(targetPage.Annotations);
        // The result's size is the furthest right and bottom edges seen since the last
        // UpdateBounds.
        result.SetSize(new PointF(maxRight, maxBottom));
        this.results.Add(result);
    }

    protected override void Finish()
    {
    }
}
