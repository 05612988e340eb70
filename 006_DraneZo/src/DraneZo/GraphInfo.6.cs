/*
 * Holds stroke and fill settings (colour, fill colour, line width, dash pattern, a doubled flag)
 * together with skew, scaling and rotation values, each with a fixed default. IsDefault and
 * WriteXml both compare against those defaults, so only changed values are written as XML
 * attributes, and ReadXml restores them by matching attribute names. Clone copies the settings but
 * not the position. Position can be changed only through the internal setters.
 */
using System;
using System.Xml;
using DraneZo;

namespace DraneZo
{
	public sealed class GraphInfo : ICloneable
	{
		/// <summary>
		/// Null means no dash pattern; IsDefault and WriteXml treat only null, not an empty array,
		/// as the default.
		/// </summary>
		private int[] dashArray = null;

		private int dashPhase = 0;

		private bool isDoubled = false;

		private Color color = Color.Black;

		private Color fillColor = Color.Empty;

		private float lineWidth = 1f;

		private double rotationAngle = 0.0;

		private double skewAngleX = 0.0;

		private double skewAngleY = 0.0;

		private double scalingRateX = 1.0;

		private double scalingRateY = 1.0;

		/// <summary>
		/// Both position fields start at -1 and change only through SetPositionX and SetPositionY;
		/// IsDefault, Clone, WriteXml and ReadXml never touch them.
		/// </summary>
		private double positionX = -1.0;

		private double positionY = -1.0;

		/// <summary>
		/// Returns true only when every style and transform setting equals its initial value,
		/// comparing numbers through StreamUtility.AreEqual; position is not checked, so an object
		/// with a set position can still count as default.
		/// </summary>
		internal bool IsDefault()
		{
			if (color != Color.Black || dashArray != null || dashPhase != 0 || this.fillColor != Color.Empty || !StreamUtility.AreEqual(lineWidth, 1.0) || isDoubled || !StreamUtility.AreEqual(skewAngleX, 0.0) || !StreamUtility.AreEqual(skewAngleY, 0.0) || !StreamUtility.AreEqual(RotationAngle, 0.0) || !StreamUtility.AreEqual(scalingRateX, 1.0) || !StreamUtility.AreEqual(scalingRateY, 1.0))
			{
				return false;
			}
			return true;
		}

		public double PositionX
		{
			get
			{
				return positionX;
			}
		}

		internal void SetPositionX(double value)
		{
			positionX = value;
		}

		public double PositionY
		{
			get
			{
				return positionY;
			}
		}

		internal void SetPositionY(double value)
		{
			positionY = value;
		}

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
				this.fillColor = value;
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

		internal double GetDoubleCount()
		{
			if (!isDoubled)
			{
				return 1.0;
			}
			return 3.0;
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

		/// <summary>
		/// Copies colour, width, the doubled flag, dash settings, fill colour, skew, scaling and
		/// rotation. DashArray is assigned by reference, so edits to its elements show in both
		/// instances.
		/// </summary>
		public object Clone()
		{
			GraphInfo graphInfo = new GraphInfo
			{
				Color = Color,
				LineWidth = LineWidth
			};
			graphInfo.isDoubled = isDoubled;
			graphInfo.DashArray = DashArray;
			graphInfo.DashPhase = DashPhase;
			graphInfo.FillColor = FillColor;
			graphInfo.SkewAngleX = SkewAngleX;
			graphInfo.SkewAngleY = SkewAngleY;
			graphInfo.ScalingRateX = ScalingRateX;
			graphInfo.ScalingRateY = ScalingRateY;
			graphInfo.RotationAngle = RotationAngle;
			// PositionX and PositionY of the copy stay at -1, whatever this instance holds.
			return graphInfo;
		}

		/// <summary>
		/// Writes one attribute per setting that differs from its default, using exact comparisons
		/// here, so an object with all defaults writes no attributes at all. Numbers are written
		/// with ToString, which follows the current culture.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer)
		{
			if (LineWidth != 1f)
			{
				writer.WriteAttributeString(StringTable.GetString(-292555690), LineWidth.ToString());
			}
			if (Color != Color.Black)
			{
				writer.WriteAttributeString(StringTable.GetString(-293233990), Color.ToString());
			}
			if (DashArray != null)
			{
				// The dash array is written as its elements joined by single spaces, e.g. {3, 2}
				// becomes "3 2", the form ParseDashArray splits again.
				writer.WriteAttributeString(StringTable.GetString(-292628219), string.Join(" ", Array.ConvertAll<int, string>(DashArray, Convert.ToString)));
			}
			if (DashPhase != 0)
			{
				writer.WriteAttributeString(StringTable.GetString(-292628203), DashPhase.ToString());
			}
			if (FillColor != Color.Empty)
			{
				writer.WriteAttributeString(StringTable.GetString(-292628187), FillColor.ToString());
			}
			if (IsDoubled)
			{
				writer.WriteAttributeString(StringTable.GetString(-292628171), IsDoubled.ToString());
			}
			if (SkewAngleX != 0.0)
			{
				writer.WriteAttributeString(StringTable.GetString(-292628155), SkewAngleX.ToString());
			}
			if (SkewAngleY != 0.0)
			{
				writer.WriteAttributeString(StringTable.GetString(-292628138), SkewAngleY.ToString());
			}
			if (ScalingRateX != 1.0)
			{
				writer.WriteAttributeString(StringTable.GetString(-292628121), ScalingRateX.ToString());
			}
			if (ScalingRateY != 1.0)
			{
				writer.WriteAttributeString(StringTable.GetString(-292628110), ScalingRateY.ToString());
			}
			if (RotationAngle != 0.0)
			{
				writer.WriteAttributeString(StringTable.GetString(-292684666), RotationAngle.ToString());
			}
		}

		/// <summary>
		/// Visits every attribute of the current element by index and sets the matching property;
		/// unknown names are ignored, attributes may come in any order, and a missing attribute
		/// leaves its property unchanged. The reader is left on the last attribute visited.
		/// </summary>
		internal void ReadXml(XmlReader reader)
		{
			int attributeCount = reader.AttributeCount;
			for (int i = 0; i < attributeCount; i++)
			{
				reader.MoveToAttribute(i);
				string name = reader.Name;
				if (name == null)
				{
					continue;
				}
				if (name == StringTable.GetString(-292555690))
				{
					LineWidth = ColorPalette.ParseFloat(reader.Value);
				}
				else if (name == StringTable.GetString(-293233990))
				{
					Color = Color.Parse(reader.Value);
				}
				else if (name == StringTable.GetString(-292628219))
				{
					// A dash value with a non-integer token yields null and so clears any dash
					// pattern already set.
					DashArray = ParseDashArray(reader.Value);
				}
				else if (name == StringTable.GetString(-292628203))
				{
					DashPhase = Convert.ToInt32(reader.Value);
				}
				else if (name == StringTable.GetString(-292628187))
				{
					FillColor = Color.Parse(reader.Value);
				}
				else if (name == StringTable.GetString(-292628171))
				{
					IsDoubled = Convert.ToBoolean(reader.Value);
				}
				else if (name == StringTable.GetString(-292684666))
				{
					RotationAngle = ColorPalette.ParseDouble(reader.Value);
				}
				else if (name == StringTable.GetString(-292628155))
				{
					SkewAngleX = ColorPalette.ParseDouble(reader.Value);
				}
				else if (name == StringTable.GetString(-292628138))
				{
					SkewAngleY = ColorPalette.ParseDouble(reader.Value);
				}
				else if (name == StringTable.GetString(-292628121))
				{
					ScalingRateX = ColorPalette.ParseDouble(reader.Value);
				}
				else if (name == StringTable.GetString(-292628110))
				{
					ScalingRateY = ColorPalette.ParseDouble(reader.Value);
				}
			}
		}

		/// <summary>
		/// Splits on spaces and drops empty entries, so "3  2" gives {3, 2}; a blank or empty
		/// string gives an empty array, and any token that int.TryParse rejects makes the whole
		/// result null.
		/// </summary>
		private static int[] ParseDashArray(string value)
		{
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
}
