/*
 * Renders content into a scratch page and stores each finished page as a PageAnnotationContext in
 * a list supplied by the caller. The second constructor adds a page to the document, deletes it
 * again by number, and keeps the returned object as newPage with the source page's number. During
 * rendering, RenderElement and the text draw methods grow MaxWidth and MaxHeight. FlushContents
 * writes the buffered operators onto newPage and copies the result into the current fragment.
 * EndPage packs those operators, the page, its annotations and the extents into a new entry, then
 * starts a fresh fragment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class PageFragmentBuilder : DocumentRendererBase<EnabledFlag>
{
	private DraneZo.Page sourcePage;
	private IList<PageAnnotationContext> collectedFragments;
	private DraneZo.Matrix transformMatrix;
	private DraneZo.Matrix fallbackMatrix;
	private SizeF lastSize;
	private float maxWidth;
	private float maxHeight;
	private OperatorList currentFragment;

	/// <summary>
	/// This constructor leaves collectedFragments, sourcePage and both matrices unset, so
	/// FragmentCount, TransformRectangle and EndPage rely on the second constructor having run.
	/// </summary>
	public PageFragmentBuilder(DraneZo.Document document, EnabledFlag flag) : base(document, flag, true)
	{
		SetFragment(new OperatorList());
	}

	public PageFragmentBuilder(DraneZo.Page page, EnabledFlag flag, IList<PageAnnotationContext> fragments, DraneZo.Matrix transform, DraneZo.Matrix fallback) : this(page.OwnerDocument, flag)
	{
		collectedFragments = fragments;
		newPage = page.OwnerDocument.Pages.Add();
		page.OwnerDocument.Pages.Delete(newPage.Number);
		newPage.SetPageNumber(page.Number);
		sourcePage = page;
		transformMatrix = transform;
		fallbackMatrix = fallback;
	}

	public float MaxWidth() => maxWidth;

	private void SetMaxWidth(float value)
	{
		maxWidth = value;
	}

	public float MaxHeight() => maxHeight;

	private void SetMaxHeight(float value)
	{
		maxHeight = value;
	}

	public OperatorList Fragment() => currentFragment;

	public void SetFragment(OperatorList fragment)
	{
		currentFragment = fragment;
	}

	internal int FragmentCount() => collectedFragments.Count;

	protected override void OnBeginPage(SizeF size)
	{
		DraneZo.FormattedFragment.CopyPageSettings(sourcePage, newPage);
	}

	protected override OperatorList CreateOperatorList() => new OperatorList();

	protected override void SetPageSize(SizeF size)
	{
		lastSize = size;
	}

	public override void BeginPage(SizeF size)
	{
		base.BeginPage(size);
		// The extents reset after the base BeginPage, so each page's width and height start from
		// zero.
		SetMaxWidth(0f);
		SetMaxHeight(0f);
	}

	protected override void FlushContents()
	{
		// If CreateA does not return a ContentStreamBuilder, nothing is flushed and the fragment
		// gains no operators.
		var builder = newPage.PageFactory.CreateA() as ContentStreamBuilder;

		if (builder != null)
		{
			renderContext.GetState().GetGraphics().Reset();
			// Old operators are cleared and updates suppressed before the buffered operators are
			// added and written, so the copy loop below sees only this flush's output.
			newPage.Contents.GetOperators().Clear();
			newPage.Contents.SetSuppressUpdate(true);

			newPage.Contents.Add((ICollection<DraneZo.Operator>)operators);

			contentWriter.SetBuilder(builder);
			contentWriter.SetFactory(newPage.PageFactory);

			contentWriter.Write();
			newPage.UpdateContents();

			builder.SetCursor(-1);

			for (int i = 0; i < newPage.Contents.GetOperators().Count; i++)
			{
				Fragment().Add(newPage.Contents.GetOperators()[i]);
			}
			newPage.ReleaseContents();
		}
	}

	protected override DraneZo.Rectangle TransformRectangle(DraneZo.Rectangle rect)
	{
		// Until the first entry is collected, transformMatrix applies; once the list holds an
		// entry, fallbackMatrix is used instead.
		if (collectedFragments.Count == 0)
			return transformMatrix.Transform(rect);
		else
			return fallbackMatrix.Transform(rect);
	}

	public override bool RenderElement(Element6 pdfElement, RectangleF attrs)
	{
		try
		{
			return base.RenderElement(pdfElement, attrs);
		}
		finally
		{
			// The finally block updates the extents even when the base render throws. Elements
			// whose tag matches either of two decoded names do not count toward the extents.
			var realCoord = ToPageCoordinates(attrs);

			if (pdfElement.TagName != StringDecoder2.GetString(1580393579))
			{
				if (pdfElement.TagName != StringDecoder2.GetString(1580449363))
				{
					SetMaxWidth(Math.Max(MaxWidth(), realCoord.Right));
					SetMaxHeight(Math.Max(MaxHeight(), realCoord.Bottom));
				}
			}
		}
	}

	public override void DrawText(string text, PointF position)
	{
		UpdateExtents(position);
		base.DrawText(text, position);
	}

	public override void DrawTextRun(string text, PointF position)
	{
		UpdateExtents(position);
		base.DrawTextRun(text, position);
	}

	/// <summary>
	/// Width is the draw X plus GetX and GetY of every segment on the current text line; X 10 with
	/// segments (2,3) and (4,1), for example, gives 20. Height uses the draw Y alone.
	/// </summary>
	private void UpdateExtents(PointF position)
	{
		TextNode spaceOp = default;
		var currentX = position.X;
		foreach (TextNode op in GetTextState().GetCurrentLine().GetSegments())
		{
			spaceOp = op;
			currentX += spaceOp.GetX() + spaceOp.GetY();
		}

		SetMaxWidth(Math.Max(MaxWidth(), currentX));

		{
			var currentY = position.Y;
			SetMaxHeight(Math.Max(MaxHeight(), currentY));
		}
	}

	public override void EndPage()
	{
		base.EndPage();

		PageAnnotationContext fragObj = new PageAnnotationContext();

		foreach (DraneZo.Operator op in Fragment())
		{
			fragObj.GetContext().Add(op);
		}

		// A fresh list is set before the entry is stored, so the next page's operators do not
		// build on this one's.
		SetFragment(new OperatorList());

		fragObj.SetPage(newPage);
		fragObj.SetAnnotations(new DraneZo.Annotations.AnnotationCollection(newPage));
		// The page's annotations are cleared only after the entry's collection has been created
		// from newPage.
		newPage.Annotations.Clear();

		// The stored origin is the page's maximum width and height extents, given as a point.
		fragObj.SetOrigin(new PointF(MaxWidth(), MaxHeight()));

		collectedFragments.Add(fragObj);
	}

	protected override void Finish()
	{
	}
}
