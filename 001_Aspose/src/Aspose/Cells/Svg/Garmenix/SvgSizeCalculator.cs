/*
 * Converts CSS and SVG length strings to points: the suffix gives the unit, the number is scaled
 * to pixels at UnitHelper.DPI and divided by pixels per point, and percentages are then scaled by
 * a given size or the viewBox.
 */
using System;
using System.Collections;
using System.Globalization;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Svg.Model;

namespace Aspose.Cells.Svg.Garmenix
{
	internal class SvgSizeCalculator
	{
		private readonly Hashtable sizeCache = new Hashtable();

		private float viewBoxWidth = 0;
		private float viewBoxHeight = 0;

		private float dpiScalingFactor = 1f;

		private float dpiValue = UnitHelper.DPI;
		private float unitsPerCm = UnitHelper.DPI / 2.54f;
		private float unitsPerMm = UnitHelper.DPI / 10f;
		private float unitsPerPica = UnitHelper.DPI / 6f;
		private float unitsPerPoint = UnitHelper.DPI / 72f;

		/// <summary>
		/// The viewBox size is the reference for percentages when no definedSize is given.
		/// </summary>
		public float ViewBoxWidth
		{
			get
			{
				return viewBoxWidth;
			}
			set
			{
				 viewBoxWidth=value;
			}
		}


		public float ViewBoxHeight
		{
			get
			{
				return viewBoxHeight;
			}
			set
			{
				viewBoxHeight = value;
			}
		}


		internal float SvgSize(string cssSize, string paramName, SvgNode element)
		{
			return SvgSize(cssSize, paramName, element, System.Drawing.SizeF.Empty);
		}


		internal float SvgSize(string cssSize, string paramName, SvgNode element, System.Drawing.SizeF definedSize)
		{
			// An auto width or height is treated as 100% before the cache lookup.
			if ((paramName == "width" || paramName == "height") && cssSize == "auto")
				cssSize = "100%";


			// The cache key is the string alone, so only values independent of paramName and
			// element are stored, never em or % results.
			if (sizeCache.ContainsKey(cssSize))
			{
				return (float)sizeCache[cssSize];
			}

			if ("normal" == cssSize)
			{
				sizeCache.Add(cssSize, 0f);
				return 0f;
			}

			string unit = string.Empty;
			String size = cssSize;


			// A two-character suffix that does not parse as a number becomes the unit; dots are
			// trimmed so '10.' keeps no unit while '12px' yields px. The %, rem and '!important'
			// checks below override this.
			if (cssSize.Length >= 3)
			{
				String s = cssSize.Substring(cssSize.Length - 2, 2);

				float t;
				if (!PalFormatter.ParseFloat(s.Trim('.'), out t))
				{
					unit = cssSize.Substring(cssSize.Length - 2, 2);
					size = cssSize.Substring(0, cssSize.Length - 2);
				}
			}
			if (cssSize.EndsWith("%"))
			{
				unit = cssSize.Substring(cssSize.Length - 1, 1);
				size = cssSize.Substring(0, cssSize.Length - 1);
			}
			else if (cssSize.EndsWith("rem"))
			{
				unit = cssSize.Substring(cssSize.Length - 3, 3);
				size = cssSize.Substring(0, cssSize.Length - 3);
			}
			else if (cssSize.EndsWith("px !important"))
			{
				unit = "px";
				size = cssSize.Substring(0, cssSize.Length - "px !important".Length);
			}

			float returnedSize = Convert.ToSingle(size, CultureInfo.InvariantCulture);
			bool cache = true;

			switch (unit)
			{
				case "":
				case "px":
					break;
				case "pt":
					returnedSize *= unitsPerPoint;
					break;
				case "em":
					float emValue = 1f;
					// em uses the element's font-size converted back to pixels, or 1 when there is
					// no element or font-size, or when sizing font-size itself.
					if (paramName != "font-size" && element != null && element.Properties.ContainsKey("font-size"))
					{
						emValue = SvgSize(element.Properties["font-size"].ToString(), "font-size", element) * unitsPerPoint;

					}
					returnedSize *= emValue;
					cache = false;
					break;
				case "ex":
					returnedSize /= 4.30554f;
					break;
				case "%":
					cache = false;
					break;
				case "in":
					returnedSize *= dpiValue;
					break;
				case "cm":
					returnedSize *= unitsPerCm;
					break;
				case "mm":
					returnedSize *= unitsPerMm;
					break;
				case "pc":
					returnedSize *= unitsPerPica;
					break;
			}

			// With a DPI of 96, '12pt' becomes 16 pixels above and 12 points after this division,
			// and '16px' also gives 12.
			returnedSize /= unitsPerPoint;

			if (cache)
			{
				sizeCache.Add(cssSize, returnedSize);
			}

			var finalSize = definedSize.IsEmpty ? new System.Drawing.SizeF(viewBoxWidth, viewBoxHeight) : definedSize;

			if (cssSize.EndsWith("%"))
			{
				if (paramName == "x" || paramName == "width")
				{
					returnedSize *= finalSize.Width / 100f;
				}
				else if (paramName == "y" || paramName == "height")
				{
					returnedSize *= finalSize.Height / 100f;
				}
				else if (paramName == "xy")
				{
					// The diagonal factor for a 300 by 400 size is 500/√2, about 353.6, per 100.
					returnedSize *= (float)(Math.Sqrt(finalSize.Width * finalSize.Width + finalSize.Height * finalSize.Height) / Math.Sqrt(2)) / 100f;
				}
			}
			return returnedSize;

		}

		internal float GetValueFromPercent(System.Drawing.RectangleF bounds, float value, bool vertical)
		{
			return (vertical ? bounds.Height : bounds.Width) / 100f * value;
		}

	}
}
