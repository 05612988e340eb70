/*
 * Holds a hue, saturation and brightness triple, kept in range by the setters and the
 * three-argument constructor: hue is clamped to 0–360 and the other two components to 0–1.
 */
namespace Aspose.Cells.StyleObject
{
	internal class HSBColor
	{
		/// <summary>
		/// Shared instance with all components zero, as the parameterless constructor leaves them.
		/// </summary>
		public static readonly HSBColor Empty = new HSBColor();
		private double hue;
		private double saturation;
		private double brightness;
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
				saturation = ((value > 1.0) ? 1.0 : ((value < 0.0) ? 0.0 : value));
			}
		}
		internal double Brightness
		{
			get
			{
				return brightness;
			}
			set
			{
				brightness = ((value > 1.0) ? 1.0 : ((value < 0.0) ? 0.0 : value));
			}
		}
		internal HSBColor()
		{
			hue = 0.0;
			saturation = 0.0;
			brightness = 0.0;
		}
		internal HSBColor(double h, double s, double b)
		{
			hue = ((h > 360.0) ? 360.0 : ((h < 0.0) ? 0.0 : h));
			saturation = ((s > 1.0) ? 1.0 : ((s < 0.0) ? 0.0 : s));
			brightness = ((b > 1.0) ? 1.0 : ((b < 0.0) ? 0.0 : b));
		}
		/// <summary>
		/// XOR of the three component hashes, so instances with equal components hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			return Hue.GetHashCode() ^ Saturation.GetHashCode() ^ Brightness.GetHashCode();
		}
	}
}
