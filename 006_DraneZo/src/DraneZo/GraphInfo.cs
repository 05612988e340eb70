using System;
using System.Xml;

namespace DraneZo
{
	/// <summary>
	/// Provides information to generate content streams depending from a path object and his properties.
	/// </summary>
	public sealed class GraphInfo : ICloneable
	{
		private Color color = Color.Black;

		private int[] dashArray;

		private int dashPhase;

		private Color fillColor = Color.Empty;

		private float lineWidth = 1f;

		private bool isDoubled;

		private double skewAngleX;

		private double skewAngleY;

		private double rotationAngle;

		private double scalingRateX = 1.0;

		private double scalingRateY = 1.0;

		/// <summary>
		/// X and Y start at -1.0 and change only through SetXPosition and SetYPosition.
		/// HasDefaultStyle, Clone and the XML methods never touch them.
		/// </summary>
		private double x = -1.0;

		private double y = -1.0;

		/// <summary>
		/// Gets value indicating whether object has default settings.
		/// </summary>
		internal bool HasDefaultStyle()
		{
			// The colour must match Color.Black exactly, while the width, angles and rates are
			// compared within an epsilon. X and Y are not part of the check.
			if (Color == Color.Black && dashArray == null && dashPhase == 0 && fillColor == Color.Empty && CommonHelpers.IsWithinEpsilon(lineWidth, 1.0) && !isDoubled && CommonHelpers.IsWithinEpsilon(skewAngleX, 0.0) && CommonHelpers.IsWithinEpsilon(skewAngleY, 0.0) && CommonHelpers.IsWithinEpsilon(RotationAngle, 0.0) && CommonHelpers.IsWithinEpsilon(scalingRateX, 1.0))
			{
				return CommonHelpers.IsWithinEpsilon(scalingRateY, 1.0);
			}
			return false;
		}

		/// <summary>
		/// Gets x coordinate of destination of current moving operator.
		/// </summary>
		public double X => x;

		/// <summary>
		/// Sets value of x coordinate of destination of current moving operator.
		/// </summary>
		internal void SetXPosition(double value)
		{
			x = value;
		}

		/// <summary>
		/// Gets y coordinate of destination of current moving operator.
		/// </summary>
		public double Y => y;

		/// <summary>
		/// Sets y coordinate of destination of current moving operator.
		/// </summary>
		internal void SetYPosition(double value)
		{
			y = value;
		}

		/// <summary>
		/// Gets or sets width of lines.
		/// </summary>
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

		/// <summary>
		/// Gets or sets color of path parameters.
		/// </summary>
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

		/// <summary>
		/// Gets or sets line dashes.
		/// </summary>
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

		/// <summary>
		/// Gets or sets phase line dashes.
		/// </summary>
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

		/// <summary>
		/// Gets or sets the filled color.
		/// </summary>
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

		/// <summary>
		/// Gets or sets a value indicating whether use double path.
		/// </summary>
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

		/// <summary>
		/// Gets number of operators in path that consists from double lines.
		/// </summary>
		internal double GetLineMultiplier()
		{
			// A doubled path counts three operators per line and a single path counts one. For
			// example, 4 doubled lines count as 12.
			return isDoubled ? 3 : 1;
		}

		/// <summary>
		/// Gets or sets a skew angle along x-axis.
		/// </summary>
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

		/// <summary>
		/// Gets or sets a skew angle along y-axis.
		/// </summary>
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

		/// <summary>
		/// Gets or sets a degree of scaling along x-axis.
		/// </summary>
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

		/// <summary>
		/// Gets or sets a degree of scaling along y-axis.
		/// </summary>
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

		/// <summary>
		/// Gets or sets a rotation angle.
		/// </summary>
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
		/// Creates a copy of the object.
		/// </summary>
		public object Clone()
		{
			// The dash array reference is shared between the original and the copy.
			GraphInfo graphInfo = new GraphInfo();
			graphInfo.Color = Color;
			graphInfo.LineWidth = LineWidth;
			graphInfo.isDoubled = isDoubled;
			graphInfo.DashArray = DashArray;
			graphInfo.DashPhase = DashPhase;
			graphInfo.FillColor = FillColor;
			graphInfo.SkewAngleX = SkewAngleX;
			graphInfo.SkewAngleY = SkewAngleY;
			graphInfo.ScalingRateX = ScalingRateX;
			graphInfo.ScalingRateY = ScalingRateY;
			graphInfo.RotationAngle = RotationAngle;
			return graphInfo;
		}

		/// <summary>
		/// Saves object to xml stream.
		/// </summary>
		internal void WriteAttributes(XmlTextWriter writer)
		{
			// Each attribute is written only when it differs from its field's initial value, so a
			// default instance writes none. The reader must treat a missing attribute as that
			// default. These comparisons are exact, so a value within HasDefaultStyle's epsilon is
			// still written.
			if (LineWidth != 1f)
			{
				writer.WriteAttributeString(nameof(LineWidth), LineWidth.ToString());
			}
			if (Color != Color.Black)
			{
				writer.WriteAttributeString(nameof(Color), Color.ToString());
			}
			if (DashArray != null)
			{
				writer.WriteAttributeString(nameof(DashArray), string.Join(" ", DashArray));
			}
			if (DashPhase != 0)
			{
				writer.WriteAttributeString(nameof(DashPhase), DashPhase.ToString());
			}
			if (FillColor != Color.Empty)
			{
				writer.WriteAttributeString(nameof(FillColor), FillColor.ToString());
			}
			if (IsDoubled)
			{
				writer.WriteAttributeString(nameof(IsDoubled), IsDoubled.ToString());
			}
			if (SkewAngleX != 0.0)
			{
				writer.WriteAttributeString(nameof(SkewAngleX), SkewAngleX.ToString());
			}
			if (SkewAngleY != 0.0)
			{
				writer.WriteAttributeString(nameof(SkewAngleY), SkewAngleY.ToString());
			}
			if (ScalingRateX != 1.0)
			{
				writer.WriteAttributeString(nameof(ScalingRateX), ScalingRateX.ToString());
			}
			if (ScalingRateY != 1.0)
			{
				writer.WriteAttributeString(nameof(ScalingRateY), ScalingRateY.ToString());
			}
			if (RotationAngle != 0.0)
			{
				writer.WriteAttributeString(nameof(RotationAngle), RotationAngle.ToString());
			}
		}

		/// <summary>
		/// Loads object from xml stream.
		/// </summary>
		internal void ReadAttributes(XmlReader reader)
		{
			// Attributes are visited by index and matched by name, so their order does not matter
			// and unknown names are ignored. The reader is left positioned on the last attribute.
			for (int i = 0; i < reader.AttributeCount; i++)
			{
				reader.MoveToAttribute(i);
				switch (reader.Name)
				{
				case "LineWidth":
					LineWidth = PdfUtility.ParseFloatSafe(reader.Value);
					break;
				case "Color":
					Color = Color.Parse(reader.Value);
					break;
				case "DashArray":
					DashArray = ParseDashArray(reader.Value);
					break;
				case "DashPhase":
					// Convert.ToInt32 throws FormatException on non-numeric text.
					DashPhase = Convert.ToInt32(reader.Value);
					break;
				case "FillColor":
					FillColor = Color.Parse(reader.Value);
					break;
				case "IsDoubled":
					// Convert.ToBoolean accepts "True" or "False" in any case, which matches what
					// bool.ToString writes.
					IsDoubled = Convert.ToBoolean(reader.Value);
					break;
				case "RotationAngle":
					RotationAngle = PdfUtility.ParseDoubleSafe(reader.Value);
					break;
				case "SkewAngleX":
					SkewAngleX = PdfUtility.ParseDoubleSafe(reader.Value);
					break;
				case "SkewAngleY":
					SkewAngleY = PdfUtility.ParseDoubleSafe(reader.Value);
					break;
				case "ScalingRateX":
					ScalingRateX = PdfUtility.ParseDoubleSafe(reader.Value);
					break;
				case "ScalingRateY":
					ScalingRateY = PdfUtility.ParseDoubleSafe(reader.Value);
					break;
				}
			}
		}

		private static int[] ParseDashArray(string value)
		{
			string[] parts = value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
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
