/*
 * Holds hue, saturation and luminance and converts to and from System.Drawing.Color through
 * ColorUtil, which does the actual RGB/HSL math. The hue and luminance setters clamp to 0–360 and
 * 0–1; the three-argument constructor also clamps saturation to 0–1. Equals compares the three
 * stored doubles exactly, and the hash XORs them.
 */
using System.Drawing;
namespace Aspose.Cells.StyleObject
{
	internal class HSLColor
	{
		internal static readonly HSLColor Empty = new HSLColor();
		private double hue;
		private double saturation;
		private double luminance;
		internal double Hue
		{
			get
			{
				return hue;
			}
			set
			{
				hue = ((value > 360.0) ? 360.0 : ((value < 0.0) ? 0.0 : value));
			}
		}
		internal double Saturation
		{
			get
			{
				return saturation;
			}
			set
			{
				saturation = value;
			}
		}
		internal double Luminance
		{
			get
			{
				return luminance;
			}
			set
			{
				luminance = ((value > 1.0) ? 1.0 : ((value < 0.0) ? 0.0 : value));
			}
		}
		internal HSLColor()
		{
			hue = 0.0;
			saturation = 0.0;
			luminance = 0.0;
		}
		internal HSLColor(double h, double s, double l)
		{
			hue = ((h > 360.0) ? 360.0 : ((h < 0.0) ? 0.0 : h));
			saturation = ((s > 1.0) ? 1.0 : ((s < 0.0) ? 0.0 : s));
			luminance = ((l > 1.0) ? 1.0 : ((l < 0.0) ? 0.0 : l));
		}
		/// <summary>
		/// Copies the components out of the converted instance; the Color setter below does the
		/// same.
		/// </summary>
		internal HSLColor(Color color)
		{
			HSLColor hSLColor = ColorUtil.RGBtoHSL(color);
			hue = hSLColor.Hue;
			saturation = hSLColor.Saturation;
			luminance = hSLColor.Luminance;
		}
		public override int GetHashCode()
		{
			return Hue.GetHashCode() ^ Saturation.GetHashCode() ^ Luminance.GetHashCode();
		}
		public override bool Equals(object obj)
		{
			HSLColor hSLColor = obj as HSLColor;
			if (hSLColor == null)
			{
				return false;
			}
			return hSLColor.hue == hue && hSLColor.saturation == saturation && hSLColor.luminance == luminance;
		}
		internal Color Color
		{
			get
			{
				// The getter first builds a new instance from the current values, so saturation
				// passes through the constructor's 0–1 clamp before conversion.
				HSLColor h = new HSLColor(Hue, Saturation, Luminance);
				return ColorUtil.HSLtoRGB(h);
			}
			set
			{
				HSLColor hSLColor = ColorUtil.RGBtoHSL(value);
				hue = hSLColor.Hue;
				saturation = hSLColor.Saturation;
				luminance = hSLColor.Luminance;
			}
		}
	}
}
