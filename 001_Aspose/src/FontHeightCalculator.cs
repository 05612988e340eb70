/// <summary>
/// Abstract base for measuring and laying out text over a worksheet cell model. It holds the
/// position, size, padding, per-column widths, border flags, margins and scale factor that
/// subclasses share. MeasureDigitWidth derives a width from the depths of the ten digit glyphs at a
/// font size, and MeasureStringWidth falls back on it when FontSizeAdjuster gives no size.
/// Subclasses supply number, glyph and text measurement and Layout.
/// </summary>
internal abstract class FontHeightCalculator
	{
		// Fields
		internal System.Collections.ArrayList Items;
		internal float Left;
		internal float Top;
		internal float Width;
		internal float Height;
		internal float Padding;
		internal float Spacing;
		protected System.Drawing.SizeF measuredSize;
		internal float Indent;
		protected float scaleFactor;
		protected double[] Widths;
		internal bool IsDirty;
		internal ShapeVisitor Visitor;
		internal WorksheetCellModel CellModel;
		protected bool IsLocked;
		protected bool[] borderFlags;
		protected float MarginLeft;
		protected float MarginTop;
		internal Aspose.Cells.Rendering.ImageOrPrintOptions Options;
		internal bool IsPreview;

		// Constructors
		protected FontHeightCalculator(bool isLocked, bool[] flags, float marginLeft, float marginTop, WorksheetCellModel cellModel, float scale, double[] widths)
		{
			this.IsLocked = isLocked;
			this.borderFlags = flags;
			this.MarginLeft = marginLeft;
			this.MarginTop = marginTop;
			this.Widths = widths;
			this.scaleFactor = scale;
			this.CellModel = cellModel;
			this.Items = new System.Collections.ArrayList();
			// Starts with an empty item list and a zero measured size.
			this.measuredSize = default(System.Drawing.SizeF);
		}

		// Methods
		protected static float GetDefaultDpi()
		{
			return DpiHelper.GetDpi();
		}

		public static int MeasureDigitWidth(string fontName, float fontSize, System.Drawing.FontStyle style)
		{
			// Converts points to a pixel height at 96 DPI, rounding: size 11 gives
			// (11*20*96+720)/1440 = 15 after truncation.
			int height = (int)((fontSize * 20f * 96 + 720f) / 1440f);
			// Two's-complement negation; the sign is dropped again by Math.Abs below.
			height = ~height + 1;
			int[] widths = new int[10];
			FontMetrics fontMetrics = FontCatalog.atnc().auca(fontName, style, false);
			// Character codes 48 to 57 are the digits 0 to 9; each digit's Depth() result is
			// stored at its digit index.
			for (int i = 48; i < 58; i++)
			{
				int depth = fontMetrics.RenderGlyph(System.Math.Abs(height), (int)(ushort)i, (int)fontSize).Depth();
				widths[i - 48] = depth;
			}
			int sum = 0;
			for (int j = 0; j < 10; j++)
			{
				sum += widths[j];
			}
			int max = widths[0];
			for (int k = 0; k < 10; k++)
			{
				int width = widths[k];
				if (max < width)
				{
					max = width;
				}
			}
			// Average rounded up: a sum of 71 gives (71+9)/10 = 8.
			int average = (sum + 9) / 10;
			if (max < average)
			{
				max = average;
			}
			// Integer division takes a rounded-up quarter of the average (8 gives (8+3)/4 = 2),
			// which is then scaled by the ratio of the two DPI values and rounded to the nearest
			// integer.
			return (int)((average + 3) / 4 * FontHeightCalculator.GetDefaultDpi() / DpiHelper.GetDefaultDpi() + 0.5);
		}

		protected virtual float MeasureStringWidth(string fontName, float fontSize, System.Drawing.FontStyle style)
		{
			float width = FontSizeAdjuster.AdjustSize(fontName, fontSize, this.scaleFactor);
			// A result above -1 is taken as the adjuster's size; otherwise the width is twice the
			// digit width plus one, so a digit width of 7 gives 15.
			if (width > -1f)
			{
				return width;
			}
			return 2f * FontHeightCalculator.MeasureDigitWidth(fontName, fontSize, style) + 1f;
		}

		protected virtual float MeasureWithFont(FontMetrics fontMetrics, float size, RichTextRun run)
		{
			return FontSizeAdjuster.AdjustSize(fontMetrics.awtu(size), run.font, this.scaleFactor, this.Visitor, this.CellModel);
		}

		protected virtual float MeasureHeight(FontMetrics fontMetrics, RichTextRun run)
		{
			return FontMetrics.awtt(run.font.Name, (float)run.font.DoubleSize, StringTable.xjd(-301367945), run.font.cffa()).Height;
		}

		protected abstract float MeasureNumber(double value, float size);

		[BoolFlag(true)]
		protected abstract float MeasureGlyph(FontMetrics fontMetrics, int glyph, float size);

		[BoolFlag(true)]
		protected abstract float MeasureText(FontMetrics fontMetrics, string text, float size);

		[BoolFlag(true)]
		internal abstract void Layout();
	}
