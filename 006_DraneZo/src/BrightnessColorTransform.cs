/*
 * Shifts a color's brightness by the filter amount scaled to 0–255 and keeps hue, saturation and
 * alpha unchanged.
 */
using System;

class BrightnessColorTransform : ColorFilterBase
{
	public override ColorValue6 Transform(ColorValue6 backgroundColor)
	{
		// For example, an amount of 0.1 gives Math.Round(25.5) = 26, and 26 is added to the
		// current brightness.
		ColorValue6 color = new ColorValue6(backgroundColor.GetHue(), backgroundColor.GetSaturation(), backgroundColor.GetBrightness() + (int)Math.Round(255.0 * GetSettings().GetAmount()), backgroundColor.GetAlpha());
		return color;
	}

	protected override ColorFilterBase CreateNew()
	{
		return new BrightnessColorTransform();
	}
}
