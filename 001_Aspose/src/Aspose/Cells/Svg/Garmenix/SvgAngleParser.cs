/*
 * Converts a CSS angle with a deg, grad, rad or turn suffix to degrees, e.g. 100grad to 90 and
 * 0.5turn to 180; any other suffix returns false with 0.
 */
using System;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace Aspose.Cells.Svg.Garmenix
{
	internal class SvgAngleParser
	{
		public static bool TryGetAngle(string angleValue, out float angle)
		{
			angleValue = angleValue.Trim();

			if (angleValue.EndsWith("deg"))
			{
				// A recognised suffix with a non-numeric body throws from Convert instead of
				// returning false.
				angle = Convert.ToSingle(angleValue.Replace("deg", String.Empty).Replace("~", String.Empty).Trim(), CultureInfo.InvariantCulture);
				return true;
			}
			else if (angleValue.EndsWith("grad"))
			{
				angle = 0.9f * Convert.ToSingle(angleValue.Replace("grad", String.Empty).Replace("~", String.Empty).Trim(), CultureInfo.InvariantCulture);
				return true;
			}
			else if (angleValue.EndsWith("rad"))
			{
				angle = (float)(57.29577951308232 * Convert.ToSingle(angleValue.Replace("rad", String.Empty).Replace("~", String.Empty).Trim(), CultureInfo.InvariantCulture));
				return true;
			}
			else if (angleValue.EndsWith("turn"))
			{
				angle = 360 * Convert.ToSingle(angleValue.Replace("turn", String.Empty).Replace("~", String.Empty).Trim(), CultureInfo.InvariantCulture);
				return true;
			}

			angle = 0;
			return false;
		}
	}
}
