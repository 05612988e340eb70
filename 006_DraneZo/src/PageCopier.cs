/*
 * Copies a source page onto a new page of the same document and records what each fragment drew.
 * Drawing goes through the base class; this class widens a running extent after each DrawFragment,
 * and CompleteFragment packages the buffered operators, the page, its annotations and that extent
 * into a FragmentOperatorSet appended to the shared artifacts list. UpdateExtent resets the
 * extent, so each fragment is measured from zero.
 */
using System.Collections.Generic;
using System.Drawing;
using DraneZo;
using Rectangle = DraneZo.Rectangle;

internal sealed class PageCopier : PageFragmentBase<PageContext>
{
    private IList<FragmentOperatorSet> artifacts;
    private Page page1;
    private Matrix pageMatrix;
    private SizeF pageSize;
    private float maxX;
    private float maxY;
    private OperatorBuffer artifactRect;

    public PageCopier(Document pdfDoc, PageContext frag)
        : base(pdfDoc, frag, true)
    {
        this.artifactRect = new OperatorBuffer();
    }

    public PageCopier(Page srcPage, PageContext frag, IList<FragmentOperatorSet> artifacts, Matrix matrix)
        : this(srcPage.PdfDoc, frag)
    {
        this.artifacts = artifacts;
        // The new page is created through the page collection, deleted from it again, and given
        // the source page's number.
        this.page = srcPage.PdfDoc.Pages.Add();
        srcPage.PdfDoc.Pages.Delete(this.page.Number);
        this.page.SetNumber(srcPage.Number);
        //remember source page
        this.page1 = srcPage;
        this.pageMatrix = matrix;
    }

    public OperatorBuffer GetBuffer()
    {
        return this.artifactRect;
    }
    public void SetBuffer(OperatorBuffer value)
    {
        this.artifactRect = value;
    }

    protected override void ApplyFragment(SizeF pageSize)
    {
        FormattedFragment.CopyPage(this.page1, this.page);
    }

    protected override OperatorBuffer CreateBuffer()
    {
        return new OperatorBuffer();
    }

    protected override void SetPageSize(SizeF value)
    {
        this.pageSize = value;
    }

    public override void UpdateExtent(SizeF pageSize)
    {
        base.UpdateExtent(pageSize);
        this.maxX = this.maxY = 0;
    }

    protected override void CommitContents()
    {
        ImageResource drawIm = this.page._Resources.GetImage() as ImageResource;
        // Nothing is written unless the page resources yield an ImageResource; then the existing
        // contents are cleared, the collected operators and the image are written, and every
        // resulting content item is copied into the artifact buffer before flushing.
        if (drawIm != null)
        {
            // remove current content
            this.store.GetObjects().GetCache().Reset();
            this.page.Contents.GetList().Clear();

            this.page.Contents.Add(this.operators);

            this.imageWriter.SetImage(drawIm);
            this.imageWriter.SetResources(this.page._Resources);
            this.imageWriter.Write();
            this.page.UpdateContents();

            drawIm.SetOwner(-1);

            for (int i = 0; i < this.page.Contents.GetList().Count; i++)
                this.artifactRect.Add(this.page.Contents.GetList()[i]);

            this.page.FlushContents();
        }
    }

    protected override Rectangle TransformRectangle(Rectangle r)
    {
        return this.pageMatrix.Transform(r);
    }

    public override bool DrawFragment(AbsLine line, RectangleF rect)
    {
        try
        {
            return base.DrawFragment(line, rect);
        }
        finally
        {
            // Runs in finally, so the extent grows even if drawing throws. Bottoms are capped at
            // the page height: with a height of 842, a bottom of 900 records 842.
            RectangleF aRect = this.ToPageRect(rect);
            if (aRect.Right > this.maxX)
                this.maxX = aRect.Right;

            if (aRect.Bottom > this.maxY)
            {
                if (aRect.Bottom > this.pageSize.Height)
                    this.maxY = this.pageSize.Height;
                else
                    this.maxY = aRect.Bottom;
            }
        }
    }

    // append collected operators to the artifacts list
    public override void CompleteFragment()
    {
        base.CompleteFragment();

        FragmentOperatorSet art_entry = new FragmentOperatorSet();

        foreach (Operator op in this.GetBuffer())
            art_entry.GetOperators().Add(op);

        // A fresh buffer makes the next fragment's operators start empty instead of repeating this
        // one's.
        this.SetBuffer(new OperatorBuffer());

        art_entry.SetPage(this.page);
        art_entry.SetAnnotations(this.page.Annotations);
        art_entry.SetExtent(new PointF(this.maxX, this.maxY));
        this.artifacts.Add(art_entry);
    }

    protected override void ReleaseResources()
    {
    }
}
