/*
 * Lays out a working copy of a page and gathers its content operators into page fragments. The
 * second constructor adds a fresh page to the owner document, deletes it from the page list again
 * and gives it the source page's number, so the object carries that number while detached from the
 * document. RenderContents writes pending operators into the page's content stream and appends
 * every resulting operator to the current fragment collection, while ExpandBounds records the
 * farthest right and bottom edges seen. CommitFragment then wraps the collected operators, the
 * page, its annotations and that extent in a PageFragment, adds it to pageFragments and starts an
 * empty collection.
 */
using System.Collections.Generic;
using System.Drawing;
using DraneZo;
using Rectangle = DraneZo.Rectangle;

internal sealed partial class PdfFragmentLayout : FragmentLayoutBase<FragmentContext>
{
	public PdfFragmentLayout(Document document, FragmentContext context) : base(document, context)
	{
		this.fragments = new FragmentCollection();
	}

	public PdfFragmentLayout(Page sourcePage, FragmentContext context, IList<PageFragment> pageFragments, Matrix transform) : this(sourcePage.OwnerDocument, context)
	{
		this.pageFragments = pageFragments;
		this.page = sourcePage.OwnerDocument.Pages.Add();
		sourcePage.OwnerDocument.Pages.Delete(this.page.Number);
		this.page.SetNumber(sourcePage.Number);
		this.sourcePage = sourcePage;
		this.transform = transform;
	}

	internal Page GetPage()
	{
		return this.page;
	}

	public FragmentCollection GetFragments()
	{
		return this.fragments;
	}

	public void SetFragments(FragmentCollection value)
	{
		this.fragments = value;
	}

	protected override void ApplyFragmentLayout(SizeF size)
	{
		// The source page's content is copied into the working page before any rendering touches
		// it.
		FormattedFragment.CopyPage(this.sourcePage, this.page);
	}

	protected override FragmentCollection CreateFragments()
	{
		return new FragmentCollection();
	}

	protected override void ArrangeFragments(SizeF size)
	{
	}

	public override void UpdateOffsets(SizeF size)
	{
		base.UpdateOffsets(size);
		// Resetting the extent here makes each layout pass measure only its own bounds.
		this.maxRight = 0f;
		this.maxBottom = 0f;
	}

	protected override void RenderContents()
	{
		ContentStream contentStream = this.page.PageObject.GetContents() as ContentStream;
		if (contentStream != null)
		{
			// Graphics state and existing operators are cleared first so only this.operators end
			// up in the stream.
			this.renderer.GetGraphics().GetState().Reset();
			this.page.Contents.GetOperators().Clear();
			List<Operator> list = new List<Operator>();
			foreach (Operator item in this.page.Contents.GetOperators())
			{
				list.Add(item);
			}
			this.page.Contents.Add((ICollection<Operator>)this.operators);
			this.writer.SetStream(contentStream);
			this.writer.SetResources(this.page.PageObject);
			this.writer.Flush();
			this.page.UpdateContents();
			contentStream.SetPosition(-1);
			// After UpdateContents the page holds the rewritten operators, and each one is
			// appended to the current fragment collection.
			for (int i = 0; i < this.page.Contents.GetOperators().Count; i++)
			{
				this.GetFragments().Add(this.page.Contents.GetOperators()[i]);
			}
			this.page.ReleaseContents();
		}
	}

	protected override void TransformBounds(ref Rectangle bounds)
	{
		bounds = this.transform.Transform(bounds);
	}

	public override bool ExpandBounds(BindingAdapter adapter, RectangleF bounds)
	{
		bool result;
		// The finally block updates the extent even when the base call throws, so a failed
		// expansion still counts toward the fragment size.
		try
		{
			result = base.ExpandBounds(adapter, bounds);
		}
		finally
		{
			// Bounds are converted first, so the extent is tracked in converted coordinates; a
			// rectangle with right 120 raises maxRight from 80 to 120.
			bounds = this.ConvertRectangle(bounds);
			if (bounds.Right > this.maxRight)
			{
				this.maxRight = bounds.Right;
			}
			if (bounds.Bottom > this.maxBottom)
			{
				this.maxBottom = bounds.Bottom;
			}
		}
		return result;
	}

	public override void CommitFragment()
	{
		base.CommitFragment();
		PageFragment fragment = new PageFragment();
		foreach (Operator item in this.GetFragments())
		{
			fragment.GetOperators().Add(item);
		}
		// Operators were already copied into the fragment, so swapping in a new collection leaves
		// the next fragment starting empty.
		this.SetFragments(new FragmentCollection());
		fragment.SetPage(this.page);
		fragment.SetAnnotations(this.page.Annotations);
		// The offset is the largest right and bottom edge recorded by ExpandBounds since the last
		// UpdateOffsets.
		fragment.SetOffset(new PointF(this.maxRight, this.maxBottom));
		this.pageFragments.Add(fragment);
	}

	protected override void ResetState()
	{
	}
}
