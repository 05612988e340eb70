/*
 * Holds twelve theme colors and a list of tint-style pairs, and turns them into series color
 * arrays for a chart title's chart. ApplyTheme installs caller colors, tint styles, a render
 * context and a base color count. BuildShades then either cycles base colors through tint styles,
 * varies one named color, or derives bases and calls GenerateVariations with style c % 8. The
 * lighter and darker steps come from TintColor and ShadeColor, which work in linear light through
 * ToLinear and ToSrgbByte.
 */
using Aspose.Cells.Drawing;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Drawing;


namespace Aspose.Cells
{	
	#region Color Styles
	internal sealed class TintPalette
	{
		/// <summary>
		/// Twelve slots, filled with defaults by InitializeColors and overwritten by ApplyTheme;
		/// GetNamedColor and the accessors read them by index.
		/// </summary>
		internal Color[] ThemeColors = new Color[12];
		[FieldFlagAttribute]
		readonly ChartTitle chartTitle;
		ChartRenderContext renderContext;
		/// <summary>
		/// Each entry is an int[2]: element 0 becomes a LumMod modifier and element 1 a LumOff
		/// modifier, and a zero element applies nothing. The constructor adds nine entries and
		/// ApplyTheme only replaces or appends, so the list is never empty, which the modulo in
		/// BuildStyledColors needs.
		/// </summary>
		readonly ArrayList tintStyles = new ArrayList();
		/// <summary>
		/// The number of named base colors BuildStyledColors cycles through; it must be positive,
		/// or that method's outer loop never advances.
		/// </summary>
		int baseColorCount = 6;

 		public TintPalette(ChartTitle c)
		{
			this.chartTitle = c;
			this.InitializeColors();
			#region colorful styles
			// All zeros, so the first pass of BuildStyledColors returns the base colors unchanged.
			var style1 = new int[2];
			tintStyles.Add(style1);
			var style2 = new int[] { 60000, 0 };
			tintStyles.Add(style2);
			var style3 = new int[] { 80000, 20000 };
			tintStyles.Add(style3);
			var style4 = new int[] { 80000, 0 };
			tintStyles.Add(style4);
			var style5 = new int[] { 60000, 40000 };
			tintStyles.Add(style5);
			var style6 = new int[] { 50000, 0 };
			tintStyles.Add(style6);
			var style7 = new int[] { 70000, 30000 };
			tintStyles.Add(style7);
			var style8 = new int[] { 70000, 0 };
			tintStyles.Add(style8);
			var style9 = new int[] { 50000, 50000 };
			tintStyles.Add(style9);
			#endregion
		}

		private void InitializeColors()
		{
			for (int i = 0; i < ThemeColors.Length; i++)
			{
				ThemeColors[i] = GetDefaultColor(i);
			}
		}

		Color GetDefaultColor(int c)
		{
           switch (c)
           {
               case 0:
                   return ParseHexColor("00FFFF");
               case 1:
                   return ParseHexColor("FF00FF");
               case 2:
                   return ParseHexColor("FFFF00");
               case 3:
                   return ParseHexColor("000000");
               case 4:
                   return ParseHexColor("FFFFFF");
               case 5:
                   return ParseHexColor("FF0000");
               case 6:
                   return ParseHexColor("00FF00");
               case 7:
                   return ParseHexColor("0000FF");
               case 8:
                   return ParseHexColor("FFFF00");
               case 9:
                   return ParseHexColor("FF00FF");
               case 10:
                   return ParseHexColor("00FFFF");
               case 11:
                   return ParseHexColor("800000");
               default:
                   return ParseHexColor("FF00FF");
           }
		}

		static Color ParseHexColor(string c)
		{
			// A six-digit hex number parses with alpha 0, so the next line forces alpha 255.
			Color clr = Color.FromArgb(int.Parse(c, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
			clr = Color.FromArgb(255, clr);
			return clr;
		}

		public void ApplyTheme(Color[] c,ChartRenderContext e, int g,IList i)
		{
			renderContext = e;
			baseColorCount = g;
			// Replaces tintStyles[index] for each supplied style and appends once past the end;
			// RemoveAt followed by Insert or Add keeps the other entries in order. This runs even
			// when c is null.
			for (int index = 0; index < i.Count; index++)
			{
				int[] style = (int[])i[index];
				if (index < tintStyles.Count)
				{
					tintStyles.RemoveAt(index);
					if (index < tintStyles.Count)
					{
						tintStyles.Insert(index, style);
					}
					else
					{
						tintStyles.Add(style);
					}
				}
				else
					tintStyles.Add(style);
			}
			// With a null or empty c the theme colors stay as they were. Otherwise up to twelve
			// entries are copied with alpha forced to 255, empty entries take the default, and
			// slots beyond c.Length are reset to their defaults.
			if (c != null && c.Length > 0)
			{
				int i2 = 0;
				for (; i2 < c.Length && i2 < ThemeColors.Length; i2++)
				{
					if (!ColorHelper2.IsEmptyColor(c[i2]))
					{
						ThemeColors[i2] = Color.FromArgb(255, c[i2].R, c[i2].G, c[i2].B);
					}
					else
					{
						ThemeColors[i2] = GetDefaultColor(i2);
					}
				}
				if (i2 < ThemeColors.Length)
				{
					for (; i2 < ThemeColors.Length; i2++)
					{
						ThemeColors[i2] = GetDefaultColor(i2);
					}
				}
			}
		}



		internal Color GetNamedColor(string colorKey)
		{
			int index = GetColorIndex(colorKey);
			return ThemeColors[index];
		}

		int GetColorIndex(string colorKey)
		{
			// Keys are compared exactly and case-sensitively; any key not listed maps to slot 11.
			int result = 0;
			if (colorKey.Equals("CAStyleColor1.0")||colorKey.Equals("CAColCategory1_1"))
				result = 0;
			else if (colorKey.Equals("CAStyleColor2.0")||colorKey.Equals("CAColCategory2_1"))
				result = 1;
			else if (colorKey.Equals("CAStyleColor3.0")||colorKey.Equals("CAColCategory1_3"))
				result = 2;
			else if (colorKey.Equals("CAStyleColor4.0")||colorKey.Equals("CAColCategory1_2"))
				result = 3;
			else if (colorKey.Equals("CAStyleColor5.0"))
				result = 4;
			else if (colorKey.Equals("CAStyleColor6.0"))
				result = 5;
			else if (colorKey.Equals("CAStyleColor7.0"))
				result = 6;
			else if (colorKey.Equals("CAStyleColor8.0"))
				result = 7;
			else if (colorKey.Equals("CAStyleColor9.0"))
				result = 8;
			else if (colorKey.Equals("CAStyleColor10.0"))
				result = 9;
			else if (colorKey.Equals("CAStyleColor11.0"))
				result = 10;
			else if (colorKey.Equals("CAStyleColor12.0"))
				result = 11;
			else
				result = 11;// default
			return result;
		}

		public Color[] BuildShades(int c, int e)
		{
			if (e <= 0)
			{
				return null;
			}
			if (chartTitle.IsStackedType())
			{
				if (renderContext == 0)
				{
					Color[] clrs = this.BuildStyledColors(e);
					this.MakeOpaque(clrs);
					return clrs;
				}
				else if (renderContext == ChartRenderContext.SingleColor)
				{
					Color a = this.GetNamedColor(StringTable.xjd(-301075191));
					Color[] p = this.GenerateVariations(new Color[]{a}, 4, e);
					this.MakeOpaque(p);
					return p;
				}
			}

			Color[] bases = new Color[6];
			for (int k = 1; k < 7; k++)
			{
				bases[k - 1] = this.GetNamedColor(StringTable.xjd(-301419611)/*CAStyleColor*/ + k.ToString());
			}
			// Picks one of eight styles; for example, c = 41 gives 1. A negative c gives a
			// negative remainder and reaches the default case, where GenerateVariations returns
			// null.
			int style = c % 8;

			Color[] newColors;
			switch (style)
			{
				case 0:
				newColors =this.GenerateVariations(new Color[]{bases[5]}, style, e);
				break;
				case 1:
				Color b = this.GetNamedColor(StringTable.xjd(-301075144)/*CAStyleColor2.0*/);
				// Case 1 shades the second accent into six bases. For c = 41 it uses its own
				// offsets and returns before MakeOpaque, and ShadeColor's output already has alpha
				// 255.
				if (c == 41)
				{
					double[] S5ToneOffsets = new double[]{
					0.05,//the first color's offset
					0.55,//the offset for other colors
					0.78,
					0.15,
					0.7,
					0.3
				};
					for (int i = 0; i < 6; i++)
					{
						bases[i] = this.ShadeColor(b, S5ToneOffsets[i]);
					}
					return this.GenerateVariations(bases, style, e);
				}
				double[] S1ToneOffsets = new double[]{
				0.88,//the first color's offset
				0.55,//the offset for other colors
				0.78,
				0.92,
				0.7,
				0.3
			};
				for(int j=0;j<6;j++)
				{
					bases[j] = this.ShadeColor(b, S1ToneOffsets[j]);
				}
				newColors =  this.GenerateVariations(bases, style, e);
				break;
				case 2:
				newColors =  this.GenerateVariations(bases, style, e);
				break;
				case 3:
				newColors =  this.GenerateVariations(new Color[]{bases[0]}, style, e);
				break;
				case 4:
				newColors =  this.GenerateVariations(new Color[]{bases[1]}, style, e);
				break;
				case 5:
				newColors =  this.GenerateVariations(new Color[]{bases[2]}, style, e);
				break;
				case 6:
				newColors =  this.GenerateVariations(new Color[]{bases[3]}, style, e);
				break;
				case 7:
				newColors =  this.GenerateVariations(new Color[]{bases[4]}, style, e);
				break;
				default:
				newColors =  this.GenerateVariations(bases, style, e);
				break;
			}
			this.MakeOpaque(newColors);
			return newColors;
		}

		Color[] GenerateVariations(Color[] c, int e, int g)
		{
			int i;
			Color[] array = new Color[g];
			i = 0;
			// Only two shapes are accepted: six bases with style 1 or 2, or one base with style 0
			// or above 2. Anything else returns null.
			if (!((e == 1 || e == 2) && c.Length == 6) && !((e == 0 || e > 2) && c.Length == 1))
			{
				return null;
			}
			if (c.Length == 6)
			{
				// Six bases asked for fewer than six colors are returned as the bases themselves.
				if (g < c.Length)
				{
					while (i < g)
					{
						array[i] = c[i];
						i++;
					}
					return array;
				}
			}
			else if (e > 2 && g == 1)
			{
				array[0] = c[0];
				return array;
			}
			int num2;
			if (c.Length == 6)
			{
				// num2 is the number of rounds, each emitting one color per base. num3, which is
				// num2 / 2 rounded half up, is the number of tint rounds, and the rest are shade
				// rounds.
				num2 = g / 6 + 1;
			}
			else
			{
				num2 = g;
			}
			int num3 = (int)(num2 / 2.0 + 0.5);
			int j;
			for (j = 1; j < num3 + 1; j++)
			{
				if (i >= g)
				{
					break;
				}
				// The tint factor is floor(30 + 140j / (num2 + 1)) / 100. One base with g = 3
				// gives num2 = 3 and num3 = 2, so the tint factors are 0.65 and 1.0, followed by
				// one shade round at j = 3 with ceil(170 - 105) / 100 = 0.65.
				double num4 = Math.Floor(30.0+(140.0*j)/(num2+1.0))/ 100.0;
				if (c.Length == 6)
				{
					int num5 = 0;
					while (num5 < 6 && i < g)
					{
						// Six bases with g = 6 skip the early return: num2 = 2 and num3 = 1, so
						// all six are tinted by 0.76, which fills the array before any shade
						// round.
						Color color = this.TintColor(c[num5], num4);
						array[i] = color;
						i++;
						num5++;
					}
				}
				else
				{
					Color color2 = this.TintColor(c[0], num4);
					array[i] = color2;
					i++;
				}
			}
			for (; j < num2 + 1; j++)
			{
				if (i >= g)
				{
					break;
				}
				// The shade factor falls as j grows, and in ShadeColor a smaller factor moves
				// further toward white, so later rounds come out lighter.
				double num6 = Math.Ceiling(170.0-(140.0*j)/(num2+1.0))/100.0;
				if (c.Length == 6)
				{
					int num7 = 0;
					while (num7 < 6 && i < g)
					{
						Color color3 = this.ShadeColor(c[num7], num6);
						array[i] = color3;
						i++;
						num7++;
					}
				}
				else
				{
					Color color4 = this.ShadeColor(c[0], num6);
					array[i] = color4;
					i++;
				}
			}
			return array;
		}

		private Color[] BuildStyledColors(int c)
		{
			Color[] array = new Color[this.baseColorCount];
			for (int i = 1; i < this.baseColorCount + 1; i++)
			{
				array[i - 1] = this.GetNamedColor(StringTable.xjd(-301419611)/*"CAStyleColor"*/ + i.ToString());
			}
			Color[] array2 = new Color[c];
			int num = 0;
			int num2 = 0;
			while (num < c)
			{
				// Each full pass over the bases uses the next tint style, wrapping around. With
				// six bases and c = 8, colors 0–5 use style 0 and colors 6–7 use style 1.
				int[] array3 = (int[])this.tintStyles[num2 % this.tintStyles.Count];
				for (int j = 0; j < array.Length && num < c; j++)
				{
					Color c2 = array[j];
					array2[num] = this.ApplyTintStyle(c2, array3);
					num++;
				}
				num2++;
			}
			return array2;
		}

		internal Color ShadeColor(Color c, double e)
		{
			int[] array = new int[3];
			array[0] = (int)c.R;
			array[1] = (int)c.G;
			array[2] = (int)c.B;
			for (int i = 0; i < 3; i++)
			{
				double num = this.ToLinear(array[i]);
				// For e at or below 0, the linear value is scaled by 2 - e and clipped at 1 by
				// ToSrgbByte. For e above 0 it is blended toward white, so e = 0.7 turns 0.2 into
				// 0.44.
				double num2 = num * (1.0 + (1.0 - e));
				if (e > 0.0)
				{
					num2 = num * (1.0 - (1.0 - e)) + (1.0 - e);
				}
				array[i] = this.ToSrgbByte(num2);
			}
			return Color.FromArgb(array[0], array[1], array[2]);
		}

		internal Color TintColor(Color c, double e)
		{
			int[] array = new int[3];
			array[0] = (int)c.R;
			array[1] = (int)c.G;
			array[2] = (int)c.B;
			for (int i = 0; i < 3; i++)
			{
				// Scales linear intensity by e and clamps the result to 0..1, so factors below 1
				// darken and a factor of 1.0 leaves the color unchanged.
				double num = this.ToLinear(array[i]) * e;
				if (num < 0.0)
				{
					num = 0.0;
				}
				else if (num > 1.0)
				{
					num = 1.0;
				}
				array[i] = this.ToSrgbByte(num);
			}
			return Color.FromArgb(array[0], array[1], array[2]);
		}

		double ToLinear(int c)
		{
			// Standard sRGB decoding of a byte to linear light: 128 gives about 0.216.
			double num = (double)c / 255.0;
			double result = 0.0;
			if (num < 0.0)
			{
				result = 0.0;
			}
			else if (num <= 0.04045)
			{
				result = num / 12.92;
			}
			else if (num <= 1.0)
			{
				result = Math.Pow((num + 0.055) / 1.055, 2.4);
			}
			else
			{
				result = 1.0;
			}
			return result;
		}

        int ToSrgbByte(double c)
		{
			double num = 0.0;
			if (c < 0.0)
			{
				num = 0.0;
			}
			else if (c <= 0.0031308)
			{
				num = c * 12.92;
			}
			else if (c < 1.0)
			{
				// Standard sRGB encoding, where 0.41666... is 1 / 2.4. The result is rounded half
				// away from zero, so 0.216 maps back to 128.
				num = 1.055 * Math.Pow(c, 0.41666666666666669) - 0.055;
			}
			else
			{
				num = 1.0;
			}
			return (int)Math.Round(num * 255.0, 0, MidpointRounding.AwayFromZero);
		}

		void MakeOpaque(Color[] c)
		{
			if (c == null)
			{
				return;
			}
			for (int i = 0; i < c.Length; i++)
			{
				Color color = c[i];
				c[i] = Color.FromArgb(255, color);
			}
		}

		/// <summary>
		/// Each accessor reads one fixed slot, and some pairs share a slot, such as Dark1Color and
		/// Light1Color, which both return slot 0.
		/// </summary>
		internal Color Dark1Color()
		{
			return this.ThemeColors[0];
		}

		internal Color Light1Color()
		{
			return this.ThemeColors[0];
		}

		internal Color Dark2Color()
		{
			return this.ThemeColors[1];
		}

		internal Color Light2Color()
		{
			return this.ThemeColors[1];
		}

		internal Color Accent1Color()
		{
			return this.ThemeColors[2];
		}

		internal Color Accent1Tint()
		{
			return this.ThemeColors[2];
		}

		internal Color Accent2Color()
		{
			return this.ThemeColors[3];
		}

		internal Color Accent2Tint()
		{
			return this.ThemeColors[3];
		}

		internal Color Accent3Color()
		{
			return this.ThemeColors[4];
		}

		internal Color Accent4Color()
		{
			return this.ThemeColors[5];
		}

		internal Color Accent5Color()
		{
			return this.ThemeColors[6];
		}

		internal Color Accent6Color()
		{
			return this.ThemeColors[7];
		}

		internal Color HyperlinkColor()
		{
			return this.ThemeColors[8];
		}

		internal Color FollowedHyperlinkColor()
		{
			return this.ThemeColors[9];
		}

		internal Color Extra1Color()
		{
			return this.ThemeColors[10];
		}

		internal Color Extra2Color()
		{
			return this.ThemeColors[11];
		}

		Color ApplyTintStyle(Color c, int[] e)
		{
            CellColor2 converter = new CellColor2(true);
            converter.SetColor(ColorType.RGB, c.ToArgb());
            int tint = e[0];
            int shade = e[1];
            if (tint != 0)
            {
                ColorModifier e11 = new ColorModifier(SchemeColorKind.LumMod, tint);
                converter.EnsureTintStops().azok(e11);
            }
			if (shade!=0)
			{
                ColorModifier e21 = new ColorModifier(SchemeColorKind.LumOff, shade);
                converter.EnsureTintStops().azok(e21);
			}
            // The modified color is resolved through CellColor2 using the title's target chart and
            // its worksheet.
            return converter.GetColor(chartTitle.GetTargetChart().Worksheet.cixw.cjet(), chartTitle.GetTargetChart());

		}

	}
	#endregion
}
