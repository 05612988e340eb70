/*
 * Holds the stroke, fill and transform settings shared by line-like graphics, plus a last X/Y
 * position used as the start of the next graphic. Defaults are black, no dash, no fill, width 1,
 * not doubled, zero angles and scale 1, and IsDefaultStyle and WriteXml both measure against those
 * same defaults. WriteXml emits only the attributes that differ from them, while ReadXml applies
 * whichever attributes are present on top of the current values. On a fresh instance, any
 * attribute that is absent therefore keeps its default. The X/Y position stays outside this cycle:
 * it is not compared, cloned or serialized.
 */
using System;
using System.Xml;
using System.Drawing;

namespace DraneZo
{
    /// <summary>
    /// This is common data for Line, Polyline etc
    /// </summary>
    public sealed class GraphInfo : ICloneable
    {
        /// <summary>
        /// Compare with default object
        /// </summary>
        /// <returns>true. if no settings</returns>
        internal bool IsDefaultStyle()
        {
            // Checks every style property against the defaults set by the field initializers. The
            // numeric ones go through AnnotationFactory.IsZero with the matching default (1 for
            // width and scaling, 0 for angles), while colors, dash and doubling are compared
            // exactly. X and Y take no part in the check.
            return Color == Color.Black &&
            DashArray == null &&
            DashPhase == 0 &&
            FillColor == Color.Empty &&
            AnnotationFactory.IsZero(LineWidth, 1) &&
            IsDoubled == false &&
            AnnotationFactory.IsZero(SkewAngleX, 0) &&
            AnnotationFactory.IsZero(SkewAngleY, 0) &&
            AnnotationFactory.IsZero(RotationAngle, 0) &&
            AnnotationFactory.IsZero(ScalingRateX, 1) &&
            AnnotationFactory.IsZero(ScalingRateY, 1);
        }

        /// <summary>
        /// Last X as start of next graphics
        /// </summary>
        public double X
        {
            get
            {
                return x;
            }
        }

        /// <summary>
        /// Set last X
        /// </summary>
        /// <param name="x">X</param>
        internal void SetX(double x)
        {
            this.x = x;
        }

        /// <summary>
        /// A fresh instance reports -1 for X until SetX is called, and Clone leaves the copy at -1
        /// as well.
        /// </summary>
        private double x = -1;

        /// <summary>
        /// Last Y as start of next graphics
        /// </summary>
        public double Y
        {
            get
            {
                return y;
            }
        }

        /// <summary>
        /// Set last Y
        /// </summary>
        /// <param name="y">Y</param>
        internal void SetY(double y)
        {
            this.y = y;
        }

        private double y = -1;

        /// <summary>
        /// A null array means a solid line. It stays null unless it is assigned directly or set by
        /// ReadXml.
        /// </summary>
        private int[] dashArray;

        private Color color = Color.Black;
        private Color colorFill = Color.Empty;
        /// <summary>
        /// Width 1 is the default that IsDefaultStyle tests and that WriteXml leaves out.
        /// </summary>
        private float lineWidth = 1;

        private bool isDoubled;
        private double angle;
        private double xAngle;
        private double yAngle;
        /// <summary>
        /// The scale factors start at 1 rather than 0, so an untouched instance is not scaled.
        /// </summary>
        private double sx = 1;
        private double sy = 1;

        private int dashPhase;

        /// <summary>
        /// Get or set line width
        /// </summary>
        public float LineWidth
        {
            get { return lineWidth; }
            set { lineWidth = value; }
        }

        /// <summary>
        /// Get or set line color
        /// </summary>
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// Get or set Line DashArray
        /// </summary>
        public int[] DashArray
        {
            get { return dashArray; }
            set { dashArray = value; }
        }

        /// <summary>
        /// Get or set Line DashPhase
        /// </summary>
        public int DashPhase
        {
            get { return dashPhase; }
            set { dashPhase = value; }
        }

        /// <summary>
        /// Get or set inner figure color
        /// </summary>
        public Color FillColor
        {
            get { return colorFill; }
            set { colorFill = value; }
        }

        /// <summary>
        /// Duplicate when moving to next level
        /// </summary>
        public bool IsDoubled
        {
            get { return isDoubled; }
            set { isDoubled = value; }
        }

        /// <summary>
        /// Stroke count
        /// </summary>
        internal double GetStrokeCount()
        {
            // Doubling changes the count from 1 to 3 strokes. The result is returned as a double
            // so callers can use it directly in arithmetic.
            return IsDoubled ? 3 : 1;
        }

        /// <summary>
        /// Skew angle degrees X
        /// </summary>
        public double SkewAngleX
        {
            get { return xAngle; }
            set { xAngle = value; }
        }

        /// <summary>
        /// Skew angle degrees Y
        /// </summary>
        public double SkewAngleY
        {
            get { return yAngle; }
            set { yAngle = value; }
        }

        /// <summary>
        /// Scaling rate X
        /// </summary>
        public double ScalingRateX
        {
            get { return sx; }
            set { sx = value; }
        }

        /// <summary>
        /// Scaling rate Y
        /// </summary>
        public double ScalingRateY
        {
            get { return sy; }
            set { sy = value; }
        }

        /// <summary>
        /// Get or set angle in degrees as double
        /// </summary>
        public double RotationAngle
        {
            get { return angle; }
            set { angle = value; }
        }

        /// <summary>
        /// Duplicate
        /// </summary>
        /// <returns>new info</returns>
        public object Clone()
        {
            // Copies the style properties one by one. X and Y are not copied, so the clone starts
            // at -1, -1.
            GraphInfo info = new GraphInfo();

            info.LineWidth = LineWidth;
            info.Color = Color;
            // Only the array reference is copied, so the original and the clone share one dash
            // array. Changing an element through either one affects both.
            info.DashArray = DashArray;
            info.DashPhase = DashPhase;
            info.IsDoubled = IsDoubled;
            info.FillColor = FillColor;
            info.SkewAngleX = SkewAngleX;
            info.SkewAngleY = SkewAngleY;
            info.ScalingRateX = ScalingRateX;
            info.ScalingRateY = ScalingRateY;
            info.RotationAngle = RotationAngle;

            return info;
        }

        /// <summary>
        /// Save settings
        /// </summary>
        /// <param name="writer">Xml writer</param>
        internal void WriteXml(XmlTextWriter writer)
        {
            // Each attribute is written only when its value differs from the default. A style that
            // is all defaults therefore writes no attributes at all.
            if (LineWidth != 1)
                writer.WriteAttributeString("LineWidth", LineWidth.ToString());
            if (Color != Color.Black)
                writer.WriteAttributeString("Color", Color.ToString());
            // The dash values are joined with single spaces; for example {3, 2} becomes "3 2".
            // ParseDashArray splits on the same separator.
            if (DashArray != null)
                writer.WriteAttributeString("DashArray", string.Join(" ", DashArray));
            if (DashPhase != 0)
                writer.WriteAttributeString("DashPhase", DashPhase.ToString());
            if (FillColor != Color.Empty)
                writer.WriteAttributeString("FillColor", FillColor.ToString());
            if (IsDoubled != false)
                writer.WriteAttributeString("IsDoubled", IsDoubled.ToString());
            if (SkewAngleX != 0)
                writer.WriteAttributeString("SkewAngleX", SkewAngleX.ToString());
            if (SkewAngleY != 0)
                writer.WriteAttributeString("SkewAngleY", SkewAngleY.ToString());
            if (ScalingRateX != 1)
                writer.WriteAttributeString("ScalingRateX", ScalingRateX.ToString());
            if (ScalingRateY != 1)
                writer.WriteAttributeString("ScalingRateY", ScalingRateY.ToString());
            if (RotationAngle != 0)
                writer.WriteAttributeString("RotationAngle", RotationAngle.ToString());
        }

        /// <summary>
        /// Load settings
        /// </summary>
        /// <param name="reader">Xml reader</param>
        internal void ReadXml(XmlReader reader)
        {
            // Walks the attributes by index on the current element and leaves the reader
            // positioned on the last attribute. Attributes that are not present leave their
            // properties unchanged.
            int count = reader.AttributeCount;
            for (int i = 0; i < count; i++)
            {
                reader.MoveToAttribute(i);

                // Any attribute name not listed below is skipped silently.
                switch (reader.Name)
                {
                    case "LineWidth":
                        LineWidth = DefaultColors.GetFloat(reader.Value);
                        break;
                    case "Color":
                        Color = Color.Parse(reader.Value);
                        break;
                    case "DashArray":
                        // If any token in the value is not an integer, DashArray is reset to null,
                        // which means a solid line.
                        DashArray = ParseDashArray(reader.Value);
                        break;
                    case "DashPhase":
                        DashPhase = Convert.ToInt32(reader.Value);
                        break;
                    case "FillColor":
                        FillColor = Color.Parse(reader.Value);
                        break;
                    case "IsDoubled":
                        IsDoubled = Convert.ToBoolean(reader.Value);
                        break;
                    case "RotationAngle":
                        RotationAngle = DefaultColors.GetDouble(reader.Value);
                        break;
                    case "SkewAngleX":
                        SkewAngleX = DefaultColors.GetDouble(reader.Value);
                        break;
                    case "SkewAngleY":
                        SkewAngleY = DefaultColors.GetDouble(reader.Value);
                        break;
                    case "ScalingRateX":
                        ScalingRateX = DefaultColors.GetDouble(reader.Value);
                        break;
                    case "ScalingRateY":
                        ScalingRateY = DefaultColors.GetDouble(reader.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Turns space-separated integers into an array. For example, "3 2" gives {3, 2} and "3 x"
        /// gives null. An empty or all-space string gives an empty array, not null.
        /// </summary>
        private static int[] ParseDashArray(string value)
        {
            // With RemoveEmptyEntries, runs of spaces count as one separator; for example "4  1"
            // gives two parts.
            string[] parts = value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int[] result = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                // The first token that fails to parse discards the whole result, including values
                // that were already parsed.
                if (!int.TryParse(parts[i], out result[i]))
                    return null;
            }
            return result;
        }
    }
}
