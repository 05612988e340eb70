/*
 * Holds outer-shadow settings in raw stored units and converts them in the public accessors. Size
 * works in points over an EMU field, and Opacity goes through the hundred-thousandths conversions.
 * CopyFrom and MatchesShadow cast the other effect to OuterShadowEffect, so passing any other
 * subtype throws InvalidCastException.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class OuterShadowEffect : ShadowEffectBase
{
	internal int size;

	internal RectangleAlignmentType alignment;

	internal int offsetX;

	internal int offsetY;

	internal bool mirror;

	/// <summary>
	/// A new effect starts with auto-scaling on and both scales at 100000.
	/// </summary>
	internal bool autoScale = true;

	internal int horizontalScale = 100000;

	internal int verticalScale = 100000;

	internal OuterShadowEffect(ShadowEffect A_0)
		: base(A_0)
	{
	}

	internal override ShadowKind CreateFormat()
	{
		return ShadowKind.Outer;
	}

	internal override void CopyFrom(ShadowEffectBase A_0, CopyOptions A_1)
	{
		// The base fields are copied first, then each field declared here.
		OuterShadowEffect other = (OuterShadowEffect)A_0;
		base.CopyFrom(other, A_1);
		size = other.size;
		horizontalScale = other.horizontalScale;
		offsetX = other.offsetX;
		alignment = other.alignment;
		verticalScale = other.verticalScale;
		offsetY = other.offsetY;
		autoScale = other.autoScale;
		mirror = other.mirror;
	}

	/// <summary>
	/// Returns false at the first field that differs; the base class fields are checked last.
	/// </summary>
	internal override bool MatchesShadow(ShadowEffectBase A_0)
	{
		OuterShadowEffect other = (OuterShadowEffect)A_0;
		if (size != other.size)
		{
			return false;
		}
		if (horizontalScale != other.horizontalScale)
		{
			return false;
		}
		if (offsetX != other.offsetX)
		{
			return false;
		}
		if (alignment != other.alignment)
		{
			return false;
		}
		if (verticalScale != other.verticalScale)
		{
			return false;
		}
		if (offsetY != other.offsetY)
		{
			return false;
		}
		if (autoScale != other.autoScale)
		{
			return false;
		}
		if (!base.MatchesShadow(A_0))
		{
			return false;
		}
		return true;
	}

	public override double Size()
	{
		return UnitConverter3.EmuToPoints(size);
	}

	public override void Size(double A_0)
	{
		size = UnitConverter3.PointsToEmu(A_0);
	}

	public override double Opacity()
	{
		return UnitConverter3.HundredThousandthsToFraction(horizontalScale);
	}

	/// <summary>
	/// Writes one converted value to both horizontalScale and verticalScale, while the getter reads
	/// back only horizontalScale.
	/// </summary>
	public override void Opacity(double A_0)
	{
		verticalScale = (horizontalScale = UnitConverter3.FractionToHundredThousandths(A_0));
	}

	internal RectangleAlignmentType GetAlignment()
	{
		return alignment;
	}

	internal void SetAlignment(RectangleAlignmentType A_0)
	{
		alignment = A_0;
	}

	internal int GetOffsetX()
	{
		return offsetX;
	}

	internal void SetOffsetX(int A_0)
	{
		offsetX = A_0;
	}

	internal int GetOffsetY()
	{
		return offsetY;
	}

	internal void SetOffsetY(int A_0)
	{
		offsetY = A_0;
	}

	internal bool GetAutoScale()
	{
		return autoScale;
	}

	internal void SetAutoScale(bool A_0)
	{
		autoScale = A_0;
	}

	internal int GetHorizontalScale()
	{
		return horizontalScale;
	}

	internal void SetHorizontalScale(int A_0)
	{
		horizontalScale = A_0;
	}

	internal int GetVerticalScale()
	{
		return verticalScale;
	}

	internal void SetVerticalScale(int A_0)
	{
		verticalScale = A_0;
	}

	internal bool GetMirror()
	{
		return mirror;
	}

	internal void SetMirror(bool A_0)
	{
		mirror = A_0;
	}
}
