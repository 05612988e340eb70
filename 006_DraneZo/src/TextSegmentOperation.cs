/*
 * Places one text segment on a page and writes it as a block of text operators. The constructor
 * fixes the bounds from the segment's baseline position and size. When drawn, the segment's font
 * is found in, or added to, the page's font resources, and the resulting name is used by
 * SelectFont inside the BT/ET block.
 */
using DraneZo;

using DraneZo.Text;

internal sealed class TextSegmentOperation : PlacedItem
{
	public TextSegment Segment;

	private Rectangle bounds;

	internal override Rectangle GetBounds()
	{
		return bounds;
	}

	internal TextSegmentOperation(PageContent content, TextSegment segment)
		: base(content)
	{
		Segment = segment;
		// The first two coordinates are the baseline X and Y; the next two add the segment
		// rectangle's width and height to them.
		bounds = new Rectangle(Segment.BaselinePosition.XIndent, Segment.BaselinePosition.YIndent, Segment.BaselinePosition.XIndent + Segment.Rectangle.Width, Segment.BaselinePosition.YIndent + Segment.Rectangle.Height, true);
	}

	private string GetFontResourceName(Page page, Font font)
	{
		INamedValueMap fontMap;
		if (!page.Resources.hkny().ContainsKey(StringDecoder2.GetString(1580727635)))
		{
			fontMap = new DictionaryNode(page.Resources.hkny());
			page.Resources.hkny().AddChild(StringDecoder2.GetString(1580727635), new LazyPdfObject(page.Resources.hkny(), page.Resources.hkny().__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, fontMap));
		}
		else
		{
			fontMap = page.Resources.hkny()[StringDecoder2.GetString(1580727635)].__na9da9eac0c02df734c1add76();
		}
		// A font whose FontName already appears among the page's fonts reuses that key, so the
		// same font is added only once per page.
		foreach (string item in page.Resources.Fonts.hlfc().Keys())
		{
			if (page.Resources.Fonts[item].FontName == font.FontName)
			{
				return item;
			}
		}
		// Otherwise the first unused numeric suffix from 1 up is taken: with prefix+1 and prefix+2
		// present, the new key is prefix+3.
		int num = 1;
		string prefix = StringDecoder2.GetString(1580727635);
		while (fontMap.ContainsKey(prefix + num))
		{
			num++;
		}
		fontMap.AddChild(prefix + num, page.hjxx.hfra().bnir(font.hleb()));
		return prefix + num;
	}

	protected override void __nd3b549276c52d46b69b6beab(Page page, double yPosition)
	{
		Font fontName = Segment.TextState.Font;
		string text = GetFontResourceName(page, Segment.TextState.Font);
		page.hkao().gjyw(new DraneZo.Operators.BT());
		page.hkao().gjyw(new DraneZo.Operators.SetCharacterSpacing(Segment.TextState.CharacterSpacing));
		page.hkao().gjyw(new DraneZo.Operators.SetRGBColor(Segment.TextState.hmkd().ToRgb()));
		page.hkao().gjyw(new DraneZo.Operators.SetHorizontalTextScaling(Segment.TextState.HorizontalScaling));
		Matrix matrix = Segment.TextState.__n4341849be5229ab2265e78a8();
		AffineMatrix6 transform = Segment.hmec().blwp().gdun();
		// The text state matrix is multiplied by the segment's affine transform. Only the first
		// four products are kept; the translation becomes the segment's X and the caller's
		// yPosition.
		Matrix product = matrix.Multiply(new Matrix(transform.GetA(), transform.GetB(), transform.GetC(), transform.GetD(), transform.GetE(), transform.GetF()));
		matrix = new Matrix(product.A, product.B, product.C, product.D, Segment.Position.XIndent, yPosition);
		page.hkao().gjyw(new DraneZo.Operators.SetTextMatrix(matrix));
		page.hkao().gjyw(new DraneZo.Operators.SelectFont(text, Segment.TextState.hmic()));
		page.hkao().gjyw(GetOwner().GetPage().Contents[Segment.hmec().bluf.bxnl()]);
		page.hkao().gjyw(new DraneZo.Operators.ET());
	}
}
