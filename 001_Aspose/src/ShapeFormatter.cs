/*
 * Reads and writes a shape's text-frame settings in the option table from shape.cejb().rug():
 * wrapping, automatic margins, rotation with the shape and four margins. ApplyTextAlignment pushes
 * these to the shape's text alignment, and LoadFrom pulls margin settings back from a font setting
 * collection. The three flags default to false when unset.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;

internal sealed class ShapeFormatter
{
	[FieldFlag]
	private Shape shape;

	internal ShapeFormatter(Shape shape)
	{
		this.shape = shape;
	}

	internal PropertyTable Options()
	{
		return this.shape.cejb().rug();
	}

	public bool Wrap()
	{
		return this.Options().axwq(191, 1, false);
	}

	public void Wrap(bool value)
	{
		this.Options().axwt(191, 1, value);
	}

	public bool AutoMargin()
	{
		return this.Options().axwq(191, 3, false);
	}

	public void AutoMargin(bool value)
	{
		this.Options().axwt(191, 3, value);
	}

	public bool RotateWithShape()
	{
		return this.Options().axwq(191, 2, false);
	}

	public void RotateWithShape(bool value)
	{
		this.Options().axwt(191, 2, value);
	}

	internal int LeftMargin()
	{
		// Left and top default to 7.2 and right and bottom to 3.6 times
		// UnitConverter3.EmuPerPoint, rounded to nearest by adding 0.5 before truncating.
		return this.Options().axwt(129, (int)(7.2 * (double)UnitConverter3.EmuPerPoint + 0.5));
	}

	internal void LeftMargin(int value)
	{
		this.Options().axwq(129, 0, value);
	}

	internal int TopMargin()
	{
		return this.Options().axwt(131, (int)(7.2 * (double)UnitConverter3.EmuPerPoint + 0.5));
	}

	internal void TopMargin(int value)
	{
		this.Options().axwq(131, 0, value);
	}

	internal int RightMargin()
	{
		return this.Options().axwt(130, (int)(3.6 * (double)UnitConverter3.EmuPerPoint + 0.5));
	}

	internal void RightMargin(int value)
	{
		this.Options().axwq(130, 0, value);
	}

	internal int BottomMargin()
	{
		return this.Options().axwt(132, (int)(3.6 * (double)UnitConverter3.EmuPerPoint + 0.5));
	}

	internal void BottomMargin(int value)
	{
		this.Options().axwq(132, 0, value);
	}

	internal void ApplyTextAlignment()
	{
		// Nothing is applied when wrapping is off, margins are automatic and shape.cehm is null.
		if (!this.Wrap() && this.AutoMargin() && this.shape.cehm == null)
		{
			return;
		}
		ShapeTextAlignment textAlignment = this.shape.TextBody.TextAlignment;
		if (this.Wrap())
		{
			textAlignment.cesk(true);
		}
		textAlignment.IsAutoMargin = this.AutoMargin();
		// Explicit margins are copied only when automatic margins are off.
		if (!textAlignment.IsAutoMargin)
		{
			textAlignment.cesk(this.LeftMargin());
			textAlignment.cesl(this.TopMargin());
			textAlignment.cesi(this.RightMargin());
			textAlignment.cesj(this.BottomMargin());
		}
		textAlignment.RotateTextWithShape = this.RotateWithShape();
	}

	internal void LoadFrom(FontSettingCollection settings)
	{
		// A null collection leaves the options unchanged. Margins are stored only when the source
		// does not use automatic margins, and wrap and rotation are never read from it.
		if (settings != null)
		{
			ShapeTextAlignment textAlignment = settings.TextAlignment;
			this.AutoMargin(textAlignment.IsAutoMargin);
			if (!textAlignment.IsAutoMargin)
			{
				this.LeftMargin(textAlignment.cest());
				this.TopMargin(textAlignment.cesu());
				this.RightMargin(textAlignment.cesr());
				this.BottomMargin(textAlignment.cess());
			}
		}
	}
}
