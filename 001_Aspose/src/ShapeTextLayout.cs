/*
 * Reads a shape's drawing properties from its PropertyTable, each accessor by a fixed numeric id
 * with a second default-like argument. axwq serves floating, colour and bit reads, and axwt serves
 * ints. Length values are divided by UnitConverter3.EmuPerPoint, and the boolean accessors read
 * single bit positions of ids 703 and 767.
 */
using System.Drawing;
using Aspose.Cells.Drawing;

internal sealed class ShapeTextLayout
{
	/// <summary>
	/// Only keeps the shape; nothing is read until an accessor runs.
	/// </summary>
	public ShapeTextLayout(Shape shape)
	{
		this.shape = shape;
	}

	/// <summary>
	/// Fetched anew on every call, so each accessor reflects the shape's current properties.
	/// </summary>
	internal PropertyTable GetFormatSet()
	{
		return this.shape.cejb().rug();
	}

	internal double FillOpacity()
	{
		return this.GetFormatSet().axwq(640, 0f);
	}

	internal double LineOpacity()
	{
		return this.GetFormatSet().axwq(641, 1f);
	}

	internal double LineMiterLimit()
	{
		// The int is widened to double without scaling, unlike the length accessors.
		return (double)this.GetFormatSet().axwt(642, 5);
	}

	internal double LineWidth()
	{
		// The raw value is divided by EmuPerPoint to get points; ShadowOffsetX and the Position
		// accessors use the same conversion.
		return this.GetFormatSet().axwt(643, 12700) / UnitConverter3.EmuPerPoint;
	}

	internal double ShadowOffsetX()
	{
		return this.GetFormatSet().axwt(644, 0) / UnitConverter3.EmuPerPoint;
	}

	internal double ShadowOffsetY()
	{
		return this.GetFormatSet().axwt(645, 457200) / UnitConverter3.EmuPerPoint;
	}

	internal int ShadowType()
	{
		return this.GetFormatSet().axwt(646, 0);
	}

	internal Color ShadowColor()
	{
		return this.GetFormatSet().axwq(647, Color.Empty);
	}

	internal bool IsLineDashed()
	{
		// Ids 703 and 767 pack several flags, one per bit index given as the second argument.
		return this.GetFormatSet().axwq(703, 3, false);
	}

	internal bool IsLineVisible()
	{
		return this.GetFormatSet().axwq(703, 2, false);
	}

	internal bool IsFillVisible()
	{
		return this.GetFormatSet().axwq(703, 1, false);
	}

	internal bool IsTextLocked()
	{
		return this.GetFormatSet().axwq(703, 0, true);
	}

	internal double TextMarginLeft()
	{
		return this.GetFormatSet().axwq(704, 0f);
	}

	internal double TextMarginRight()
	{
		return this.GetFormatSet().axwq(705, 0f);
	}

	internal int TextScaleX()
	{
		return this.GetFormatSet().axwt(706, 100);
	}

	internal int TextScaleY()
	{
		return this.GetFormatSet().axwt(707, 100);
	}

	internal int TextSpacing()
	{
		return this.GetFormatSet().axwt(708, 100);
	}

	internal double TextOffsetTop()
	{
		return this.GetFormatSet().axwq(709, 0f);
	}

	internal double TextOffsetBottom()
	{
		return this.GetFormatSet().axwq(710, 0f);
	}

	internal double TextOffsetLeft()
	{
		return this.GetFormatSet().axwq(711, 0f);
	}

	internal double TextOffsetRight()
	{
		return this.GetFormatSet().axwq(712, 0f);
	}

	internal int TextAlignment()
	{
		return this.GetFormatSet().axwt(713, 0);
	}

	internal double GlowRadius()
	{
		// The second argument is itself passed through the static PropertyTable.axwq first.
		return this.GetFormatSet().axwq(714, PropertyTable.axwq(30000));
	}

	internal double PositionX()
	{
		return this.GetFormatSet().axwt(715, 1250000) / UnitConverter3.EmuPerPoint;
	}

	internal double PositionY()
	{
		// Unlike PositionX, the second argument here is negative.
		return this.GetFormatSet().axwt(716, -1250000) / UnitConverter3.EmuPerPoint;
	}

	internal double PositionZ()
	{
		return this.GetFormatSet().axwt(717, 9000000) / UnitConverter3.EmuPerPoint;
	}

	internal double SkewX()
	{
		return this.GetFormatSet().axwq(718, PropertyTable.axwq(32768));
	}

	internal double SkewY()
	{
		return this.GetFormatSet().axwq(719, PropertyTable.axwq(-32768));
	}

	internal double ShadowFillColor()
	{
		return this.GetFormatSet().axwq(720, PropertyTable.axwq(-8847360));
	}

	internal int ScaleX()
	{
		return this.GetFormatSet().axwt(721, 50);
	}

	internal double RotationAngle()
	{
		return this.GetFormatSet().axwq(722, PropertyTable.axwq(20000));
	}

	internal int CropLeft()
	{
		return this.GetFormatSet().axwt(723, 50000);
	}

	internal int CropTop()
	{
		return this.GetFormatSet().axwt(724, 0);
	}

	internal int CropRight()
	{
		return this.GetFormatSet().axwt(725, 10000);
	}

	internal double ReflectionDistance()
	{
		return this.GetFormatSet().axwq(726, PropertyTable.axwq(38000));
	}

	internal int CropBottom()
	{
		return this.GetFormatSet().axwt(727, -50000);
	}

	internal int OffsetXAdjust()
	{
		return this.GetFormatSet().axwt(728, 0);
	}

	internal double OffsetYAdjust()
	{
		return (double)this.GetFormatSet().axwt(729, 10000);
	}

	internal double FlipAngle()
	{
		return this.GetFormatSet().axwq(730, PropertyTable.axwq(38000));
	}

	internal bool IsHorizontalFlip()
	{
		return this.GetFormatSet().axwq(767, 4, true);
	}

	internal bool IsVerticalFlip()
	{
		return this.GetFormatSet().axwq(767, 3, false);
	}

	internal bool IsLocked()
	{
		return this.GetFormatSet().axwq(767, 2, true);
	}

	internal bool IsHidden()
	{
		return this.GetFormatSet().axwq(767, 1, true);
	}

	internal bool IsFlagged()
	{
		// Bit 0 of id 767; the other bits of that id back the four accessors above.
		return this.GetFormatSet().axwq(767, 0, false);
	}

	private Shape shape;
}
