/*
 * Lays out content for a real page and cuts it into PageFragment objects that are appended to the
 * shared pageContents list. Operators collected during layout accumulate in an operator buffer,
 * while ProcessElement and the text-showing overrides widen a running maximum X and Y extent.
 * EmitFragment packages the buffered operators, the annotations of the scratch page bcbh and that
 * extent into one fragment, then starts a fresh buffer. LayoutContent must run before emitting,
 * since it resets the extent to zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.OCG;
using Operator = DraneZo.Operator;
using Rectangle = DraneZo.Rectangle;

internal sealed partial class FragmentPageBuilder : ContentBlock<BlockOptions>
{
	public FragmentPageBuilder(Document document, BlockOptions info)
		: base(document, info, true)
	{
		SetOperatorBuffer(new OperatorBuffer());
	}

	/// <summary>
	/// The page is added and then deleted by number, so bcbh is built through the page collection
	/// but is not left in it; hgus then receives the real page's number.
	/// </summary>
	public FragmentPageBuilder(Page realPage, BlockOptions info, IList<PageFragment> pageContents, Matrix pageMatrix, Matrix reversedPageMatrix)
		: this(realPage.hguf, info)
	{
		this.pageContents = pageContents;
		bcbh = realPage.hguf.Pages.Add();
		realPage.hguf.Pages.Delete(bcbh.Number);
		bcbh.hgus(realPage.Number);
		this.realPage = realPage;
		this.pageMatrix = pageMatrix;
		this.reversedPageMatrix = reversedPageMatrix;
	}

	public float GetCurrentX()
	{
		return currentX;
	}

	private void SetCurrentX(float x)
	{
		currentX = x;
	}

	public float GetCurrentY()
	{
		return currentY;
	}

	private void SetCurrentY(float y)
	{
		currentY = y;
	}

	public OperatorBuffer GetOperatorBuffer()
	{
		return operatorBuffer;
	}

	public void SetOperatorBuffer(OperatorBuffer operators)
	{
		operatorBuffer = operators;
	}

	internal int GetFragmentCount()
	{
		return pageContents.Count;
	}

	protected override void ApplyFormatting(SizeF cropBoxSize)
	{
		FormattedFragment.heka(realPage, bcbh);
	}

	protected override OperatorBuffer CreateOperatorBuffer()
	{
		return new OperatorBuffer();
	}

	protected override void StoreCropBoxSize(SizeF cropBoxSize)
	{
		this.cropBoxSize = cropBoxSize;
	}

	public override void LayoutContent(SizeF cropBoxSize)
	{
		base.LayoutContent(cropBoxSize);
		SetCurrentX(0f);
		SetCurrentY(0f);
	}

	protected override void CommitFragment()
	{
		// Without a StructureElement nothing is committed, and the operator buffer stays
		// unchanged.
		StructureElement structureElement = bcbh.hgug.__n816a21760ab5665e6a8db089() as StructureElement;
		if (structureElement == null)
		{
			return;
		}
		bcbm.hikf().bgpn().bssz();
		bcbh.Contents.hgii().Clear();
		bcbh.Contents.hgib(true);
		List<Operator> list = new List<Operator>();
		foreach (Operator item in bcbh.Contents.hgii())
		{
			list.Add(item);
		}
		bcbh.Contents.Add(bcbl);
		bcbn.apcw(structureElement);
		bcbn.apcz(bcbh.hgug);
		bcbn.apcy();
		bcbh.hgwl();
		structureElement.__n2c634c068d832017ef52a234(-1);
		// After the commit steps, every operator now in bcbh's contents is appended to the
		// operator buffer, in order.
		for (int i = 0; i < bcbh.Contents.hgii().Count; i++)
		{
			GetOperatorBuffer().Add(bcbh.Contents.hgii()[i]);
		}
		bcbh.hgxj();
	}

	protected override Rectangle TransformRectangle(Rectangle rectangle)
	{
		// The first fragment uses pageMatrix; once any fragment exists, reversedPageMatrix is used
		// instead.
		if (pageContents.Count == 0)
		{
			return pageMatrix.Transform(rectangle);
		}
		return reversedPageMatrix.Transform(rectangle);
	}

	public override bool ProcessElement(TaggedElement item, RectangleF textFragmentRectangle)
	{
		try
		{
			return base.ProcessElement(item, textFragmentRectangle);
		}
		finally
		{
			RectangleF rectangleF = bccl(textFragmentRectangle);
			if (item.TagName != StringTable.foup(619430783) && item.TagName != StringTable.foup(619374237))
			{
				SetCurrentX(Math.Max(GetCurrentX(), rectangleF.Right));
				SetCurrentY(Math.Max(GetCurrentY(), rectangleF.Bottom));
			}
		}
	}

	public override void ShowTextAtPoint(string fontResource, PointF point)
	{
		UpdateExtents(point);
		base.ShowTextAtPoint(fontResource, point);
	}

	public override void ShowTextLineAtPoint(string fontResource, PointF point)
	{
		UpdateExtents(point);
		base.ShowTextLineAtPoint(fontResource, point);
	}

	private void UpdateExtents(PointF extraOffset)
	{
		// The X extent is the point's X plus ecys() and ecyt() of each segment: X 10 with segments
		// giving 5+2 and 3+0 yields 20. Y uses the point's Y alone.
		float num = extraOffset.X;
		foreach (TextSegment item in gynf().__ne88302a69eabbcf145bd5adf().gulh())
		{
			num += item.ecys() + item.ecyt();
		}
		SetCurrentX(Math.Max(GetCurrentX(), num));
		float num2 = extraOffset.Y;
		SetCurrentY(Math.Max(GetCurrentY(), num2));
	}

	public override void EmitFragment()
	{
		base.EmitFragment();
		PageFragment pageFragment = new PageFragment();
		foreach (Operator item in GetOperatorBuffer())
		{
			pageFragment.fjkj().Add(item);
		}
		// A new buffer keeps this fragment's operators out of the next one.
		SetOperatorBuffer(new OperatorBuffer());
		pageFragment.fjko(bcbh);
		pageFragment.fjkm(new AnnotationCollection(bcbh));
		// Annotations are cleared after the collection is built, so the next fragment starts with
		// none.
		bcbh.Annotations.Clear();
		pageFragment.fjkq(new PointF(GetCurrentX(), GetCurrentY()));
		pageContents.Add(pageFragment);
	}

	protected override void ResetState()
	{
	}
}
