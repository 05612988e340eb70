/*
 * Holds line attributes (weight, ARGB color, pattern, visibility flags and opacity) and builds
 * them from numbered property records. FromRecords starts from defaults of weight 1, opaque black
 * and opacity 1. It applies each record in list order, so a later record for the same property
 * wins. Clone copies every field, and PackArgb and UnpackArgb convert between the packed color and
 * four bytes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class LineStyle : ICloneable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private MarkerShape pattern;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool visible;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool hidden;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double weight = 1.0;

		/// <summary>
		/// -16777216 is 0xFF000000: alpha 255 with zero red, green and blue.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int color = -16777216;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double opacity = 1.0;

		public double GetWeight()
		{
			return weight;
		}

		public void SetWeight(double e)
		{
			weight = e;
		}

		public int GetColor()
		{
			return color;
		}

		public void SetColor(int e)
		{
			color = e;
		}

		public MarkerShape GetPattern()
		{
			return pattern;
		}

		public void SetPattern(MarkerShape e)
		{
			pattern = e;
		}

		public bool GetVisible()
		{
			return visible;
		}

		public void SetVisible(bool e)
		{
			visible = e;
		}

		public bool GetHidden()
		{
			return hidden;
		}

		public void SetHidden(bool e)
		{
			hidden = e;
		}

		public double GetOpacity()
		{
			return opacity;
		}

		public void SetOpacity(double e)
		{
			opacity = e;
		}

		public object Clone()
		{
			LineStyle obj = new LineStyle();
			obj.SetWeight(GetWeight());
			obj.SetColor(GetColor());
			obj.SetPattern(GetPattern());
			obj.SetVisible(GetVisible());
			obj.SetHidden(GetHidden());
			obj.SetOpacity(GetOpacity());
			return obj;
		}

		public static LineStyle FromRecords(List<IntObjectPair> e)
		{
			LineStyle lineStyle = new LineStyle();
			foreach (IntObjectPair item in e)
			{
				switch (item.Number())
				{
				case 18:
					lineStyle.SetColor((int)item.Value());
					break;
				case 19:
					lineStyle.SetWeight(Convert.ToSingle(item.Value()));
					lineStyle.SetOpacity(lineStyle.GetWeight());
					break;
				case 20:
					lineStyle.SetOpacity(Convert.ToSingle(item.Value()));
					break;
				case 21:
					lineStyle.SetPattern((MarkerShape)item.Value());
					break;
				case 22:
					ApplyFlags((int)item.Value(), lineStyle);
					break;
				case 71:
					break;
				case 72:
					lineStyle.SetColor((int)item.Value());
					break;
				case 144:
					lineStyle.SetPattern((MarkerShape)item.Value());
					break;
				case 69:
					// Integer values here are scaled by 96/2540, so 2540 becomes 96.0 and 127
					// becomes 4.8.
					lineStyle.SetWeight((int)item.Value() * 96.0 / 2540.0);
					lineStyle.SetOpacity(lineStyle.GetWeight());
					break;
				case 70:
					lineStyle.SetOpacity((int)item.Value() * 96.0 / 2540.0);
					break;
				}
			}
			return lineStyle;
		}

		private static void ApplyFlags(int e, LineStyle f)
		{
			// Bit 0 sets Visible and bit 1 sets Hidden independently, so a value of 3 sets both.
			f.SetVisible((e & 1) != 0);
			f.SetHidden((e & 2) != 0);
		}

		public static int PackArgb(byte e, byte f, byte i, byte v)
		{
			// Bytes are placed from high to low as e, f, i, v. For example, 0xFF, 0x10, 0x20, 0x30
			// packs to 0xFF102030, which is negative as an int.
			return (int)e << 24 | (int)f << 16 | (int)i << 8 | v;
		}

		public void UnpackArgb(out byte e, out byte f, out byte i, out byte v)
		{
			// Each cast keeps the low byte after shifting, which reverses PackArgb.
			e = (byte)(GetColor() >> 24);
			f = (byte)(GetColor() >> 16);
			i = (byte)(GetColor() >> 8);
			v = (byte)GetColor();
		}
	}
