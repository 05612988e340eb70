/*
 * Draws a corner printer mark placed against the page's bleed box, and stores a name value in the
 * mark's appearance when the mark is built.
 */
using System;

namespace DraneZo.Annotations
{
	public sealed class BleedMarkAnnotation : CornerPrinterMarkAnnotation
	{
		public BleedMarkAnnotation(Page page, PrinterMarkCornerPosition position) : base(page, 
			position, 21
			, page.BleedBox)
		{
			INamedValue markName = PdfObjectFactory.CreateName(StringDecoder2.GetString(1581217967));
			// The existing entry is replaced if the key is already there and added otherwise, so
			// the constructor works either way.
			if (MarkAppearance().Contains(StringDecoder2.GetString(1581217983)))
			{
				MarkAppearance().Update(StringDecoder2.GetString(1581217983), (IStreamObject)markName);
			}
			else
			{
				MarkAppearance().Add(StringDecoder2.GetString(1581217983), (IStreamObject)markName);
			}
		}

		public override DraneZo.Annotations.AnnotationType AnnotationType
		{
			get
			{ 
				return DraneZo.Annotations.AnnotationType.BleedMark;
			}
		}

		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		protected override double MarkLineLength
		{
			get
			{
				return 18;
			}
		}

		protected override double MarkOffset
		{
			get
			{
				return 3;
			}
		}

		protected override double DefaultMarkSize
		{
			get
			{
				// 21 equals MarkLineLength 18 plus MarkOffset 3, and it matches the size passed to
				// the base constructor.
				return 21;
			}
		}

		protected override DraneZo.Rectangle DesignatedPageBox
		{ 
			get
			{
				return GetPage().BleedBox;
			}
		}

		protected override bool IsOutsideOfPageBox()
		{
			// This checks against the same bleed box that DesignatedPageBox returns.
			return IsOutsideOfPageBox(GetPage().BleedBox);
		}
	}
}
