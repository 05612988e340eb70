/*
 * Holds the stroke and fill settings of a drawn shape. These are line width and color, dash
 * pattern and phase, fill color, a doubled flag, skew, scaling and rotation. It also holds two
 * pattern steps that only internal setters change. IsDefault, WriteAttributes and ReadAttributes
 * share the same default for each setting. So an XML element carries only the attributes that
 * differ, and reading into a fresh instance leaves absent settings at those defaults.
 */
using System;
using System.Xml;

namespace DraneZo;

public sealed class GraphInfo : ICloneable
{
	/// <summary>
	/// Null means no dash pattern. IsDefault and WriteAttributes both treat null as the default,
	/// and dash text that fails to parse also yields null.
	/// </summary>
	private int[] dashArray;

	private int dashPhase;

	private bool isDoubled;

	private double rotationAngle;

	private double skewAngleX;

	private double skewAngleY;

	/// <summary>
	/// Black here and Empty for the fill are the defaults that IsDefault checks and WriteAttributes
	/// omits.
	/// </summary>
	private Color color = DraneZo.Color.Black;

	private Color fillColor = DraneZo.Color.Empty;

	private float lineWidth = 1f;

	private double scalingRateX = 1.0;

	private double scalingRateY = 1.0;

	/// <summary>
	/// Both pattern steps start at -1 and change only through SetPatternStepX and SetPatternStepY.
	/// IsDefault, Clone and the XML methods ignore them.
	/// </summary>
	private double patternStepX = -1.0;

	private double patternStepY = -1.0;

	public double PatternStepX => patternStepX;

	public double PatternStepY => patternStepY;

	public float LineWidth
	{
		get
		{
			return lineWidth;
		}
		set
		{
			lineWidth = value;
		}
	}

	public Color Color
	{
		get
		{
			return color;
		}
		set
		{
			color = value;
		}
	}

	public int[] DashArray
	{
		get
		{
			return dashArray;
		}
		set
		{
			dashArray = value;
		}
	}

	public int DashPhase
	{
		get
		{
			return dashPhase;
		}
		set
		{
			dashPhase = value;
		}
	}

	public Color FillColor
	{
		get
		{
			return fillColor;
		}
		set
		{
			fillColor = value;
		}
	}

	public bool IsDoubled
	{
		get
		{
			return isDoubled;
		}
		set
		{
			isDoubled = value;
		}
	}

	public double SkewAngleX
	{
		get
		{
			return skewAngleX;
		}
		set
		{
			skewAngleX = value;
		}
	}

	public double SkewAngleY
	{
		get
		{
			return skewAngleY;
		}
		set
		{
			skewAngleY = value;
		}
	}

	public double ScalingRateX
	{
		get
		{
			return scalingRateX;
		}
		set
		{
			scalingRateX = value;
		}
	}

	public double ScalingRateY
	{
		get
		{
			return scalingRateY;
		}
		set
		{
			scalingRateY = value;
		}
	}

	public double RotationAngle
	{
		get
		{
			return rotationAngle;
		}
		set
		{
			rotationAngle = value;
		}
	}

	internal bool IsDefault()
	{
		// True only when every setting except the pattern steps equals its initializer value. The
		// numeric settings are compared through StreamCopier.eces, and the first mismatch gives
		// false.
		if (color == DraneZo.Color.Black && dashArray == null && dashPhase == 0 && fillColor == DraneZo.Color.Empty && StreamCopier.eces(lineWidth, 1.0) && !isDoubled && StreamCopier.eces(skewAngleX, 0.0) && StreamCopier.eces(skewAngleY, 0.0) && StreamCopier.eces(RotationAngle, 0.0) && StreamCopier.eces(scalingRateX, 1.0))
		{
			return StreamCopier.eces(scalingRateY, 1.0);
		}
		return false;
	}

	internal void SetPatternStepX(double value)
	{
		patternStepX = value;
	}

	internal void SetPatternStepY(double value)
	{
		patternStepY = value;
	}

	/// <summary>
	/// Carries color, width, dash array, dash phase, the doubled flag, fill, angles and scaling.
	/// Pattern steps stay at their defaults in the copy. The dash array reference is shared, so
	/// changing its elements affects both objects.
	/// </summary>
	public object Clone()
	{
		GraphInfo graphInfo = new GraphInfo
		{
			Color = Color,
			LineWidth = LineWidth
		};
		bool doubled = this.IsDoubled;
		graphInfo.DashArray = DashArray;
		graphInfo.DashPhase = DashPhase;
		graphInfo.IsDoubled = doubled;
		graphInfo.FillColor = FillColor;
		graphInfo.SkewAngleX = SkewAngleX;
		graphInfo.SkewAngleY = SkewAngleY;
		graphInfo.ScalingRateX = ScalingRateX;
		graphInfo.ScalingRateY = ScalingRateY;
		graphInfo.RotationAngle = RotationAngle;
		return graphInfo;
	}

	/// <summary>
	/// A doubled line counts as three layers, any other as one.
	/// </summary>
	internal double GetLayerCount()
	{
		if (!this.IsDoubled)
		{
			return 1.0;
		}
		return 3.0;
	}

	/// <summary>
	/// Each attribute is written only when its value differs from the default, so a default
	/// instance writes none. The comparisons here use plain equality. Attribute names come from the
	/// same StringTable keys that ReadAttributes matches.
	/// </summary>
	internal void WriteAttributes(XmlTextWriter writer)
	{
		float lineWidth;
		int dashPhase;
		bool isDoubled;
		double value;
		if (LineWidth != 1f)
		{
			lineWidth = LineWidth;
			writer.WriteAttributeString(StringTable.bcuv(516662449), lineWidth.ToString());
		}
		if (Color != DraneZo.Color.Black)
		{
			writer.WriteAttributeString(StringTable.bcuv(516014481), Color.ToString());
		}
		if (DashArray != null)
		{
			// Elements are joined with single spaces, so {3, 2} becomes "3 2", the form
			// ParseDashArray reads back.
			writer.WriteAttributeString(StringTable.bcuv(516593594), string.Join(" ", DashArray));
		}
		if (DashPhase != 0)
		{
			dashPhase = DashPhase;
			writer.WriteAttributeString(StringTable.bcuv(516593546), dashPhase.ToString());
		}
		if (FillColor != DraneZo.Color.Empty)
		{
			writer.WriteAttributeString(StringTable.bcuv(516593562), FillColor.ToString());
		}
		if (IsDoubled)
		{
			isDoubled = IsDoubled;
			writer.WriteAttributeString(StringTable.bcuv(516593642), isDoubled.ToString());
		}
		if (SkewAngleX != 0.0)
		{
			value = SkewAngleX;
			writer.WriteAttributeString(StringTable.bcuv(516593658), value.ToString());
		}
		if (SkewAngleY != 0.0)
		{
			value = SkewAngleY;
			writer.WriteAttributeString(StringTable.bcuv(516593609), value.ToString());
		}
		if (ScalingRateX != 1.0)
		{
			value = ScalingRateX;
			writer.WriteAttributeString(StringTable.bcuv(516593624), value.ToString());
		}
		if (ScalingRateY != 1.0)
		{
			value = ScalingRateY;
			writer.WriteAttributeString(StringTable.bcuv(516593205), value.ToString());
		}
		if (RotationAngle != 0.0)
		{
			value = RotationAngle;
			writer.WriteAttributeString(StringTable.bcuv(516537972), value.ToString());
		}
	}

	internal void ReadAttributes(XmlReader reader)
	{
		// Attributes are visited by index, so afterwards the reader is positioned on the last
		// attribute rather than on the element.
		int attributeCount = reader.AttributeCount;
		for (int i = 0; i < attributeCount; i++)
		{
			reader.MoveToAttribute(i);
			string name = reader.Name;
			if (name == null)
			{
				continue;
			}
			// Names are sorted first by length and, within a length, by one character, then
			// compared in full. An unknown attribute falls through every case and is ignored.
			switch (name.Length)
			{
			case 5:
				if (name == StringTable.bcuv(516014481))
				{
					Color = DraneZo.Color.Parse(reader.Value);
				}
				break;
			case 9:
				// Nine-character names differ at index 4. The full comparison below still rejects
				// any other name that shares that character.
				switch (name[4])
				{
				case 'A':
					if (name == StringTable.bcuv(516593594))
					{
						DashArray = ParseDashArray(reader.Value);
					}
					break;
				case 'C':
					if (name == StringTable.bcuv(516593562))
					{
						FillColor = DraneZo.Color.Parse(reader.Value);
					}
					break;
				case 'P':
					if (name == StringTable.bcuv(516593546))
					{
						DashPhase = Convert.ToInt32(reader.Value);
					}
					break;
				case 'W':
					if (name == StringTable.bcuv(516662449))
					{
						LineWidth = AngleHelper.gdxm(reader.Value);
					}
					break;
				case 'u':
					if (name == StringTable.bcuv(516593642))
					{
						IsDoubled = Convert.ToBoolean(reader.Value);
					}
					break;
				}
				break;
			case 10:
				switch (name[9])
				{
				case 'X':
					if (name == StringTable.bcuv(516593658))
					{
						SkewAngleX = AngleHelper.gdxl(reader.Value);
					}
					break;
				case 'Y':
					if (name == StringTable.bcuv(516593609))
					{
						SkewAngleY = AngleHelper.gdxl(reader.Value);
					}
					break;
				}
				break;
			case 12:
				switch (name[11])
				{
				case 'X':
					if (name == StringTable.bcuv(516593624))
					{
						ScalingRateX = AngleHelper.gdxl(reader.Value);
					}
					break;
				case 'Y':
					if (name == StringTable.bcuv(516593205))
					{
						ScalingRateY = AngleHelper.gdxl(reader.Value);
					}
					break;
				}
				break;
			case 13:
				if (name == StringTable.bcuv(516537972))
				{
					RotationAngle = AngleHelper.gdxl(reader.Value);
				}
				break;
			}
		}
	}

	private static int[] ParseDashArray(string value)
	{
		// Empty entries are dropped, so "3  2 " gives {3, 2}, and an empty string gives an empty
		// array rather than null. A single token that is not an integer makes the whole result
		// null.
		string[] parts = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		int[] result = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			if (!int.TryParse(parts[i], out result[i]))
			{
				return null;
			}
		}
		return result;
	}
}
