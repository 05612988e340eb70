using System;
using System.Xml;
using DraneZo.LowLevel;
using DraneZo.Text;
using DraneZo.Operators;
using DraneZo.Facades;
using DraneZo.Text.Builder;


namespace DraneZo
{
    /// <summary>
    /// Line and fill styling for a drawn shape. Defaults are width 1, black line, empty fill, no
    /// dash, no skew or rotation, and scaling 1 on both axes. IsDefault and WriteXml both measure
    /// against these values, so a change to an initializer must be made there too.
    /// </summary>
    public sealed class GraphInfo : ICloneable
    {
        #region public properties

        /// <summary>
        ///     Gets or sets line width.
        /// </summary>
        public float LineWidth
        {
            get { return _lineWidth; }
            set { _lineWidth = value; }
        }

        /// <summary>
        ///     Gets or sets line color.
        /// </summary>
        public Color Color
        {
            get { return _lineColor; }
            set { _lineColor = value; }
        }

        /// <summary>
        ///     Gets or sets line dash pattren in phases.
        /// </summary>
        /// <remarks><para>D in pdf specification</para></remarks>
        public int[] DashArray
        {
            get { return _dashArray; }
            set { _dashArray = value; }
        }

        /// <summary>
        ///     Gets or sets the distance in the dash pattern at which to start the pattern.
        /// </summary>
        /// <remarks><para>P in pdf specification</para></remarks>
        public int DashPhase
        {
            get { return _dashPhase; }
            set { _dashPhase = value; }
        }

        /// <summary>
        ///     Gets or sets graph area fill color.
        /// </summary>
        public Color FillColor
        {
            get { return _fillColor; }
            set { _fillColor = value; }
        }

        /// <summary>
        ///     Gets or sets border muliplicty.
        /// </summary>
        /// <remarks><para>IsDoubled == false in pdf specification if border is simple</para></remarks>
        public bool IsDoubled
        {
            get { return _isDoubled; }
            set { _isDoubled = value; }
        }

        /// <summary>
        ///     Angle in radians.
        /// </summary>
        public double SkewAngleX
        {
            get { return _skewX; }
            set { _skewX = value; }
        }

        /// <summary>
        ///     Angle in radians.
        /// </summary>
        public double SkewAngleY
        {
            get { return _skewY; }
            set { _skewY = value; }
        }

        /// <summary>
        ///     Gets or sets scaling rate by X-axis in percentage.
        /// </summary>
        public double ScalingRateX
        {
            get { return _scalingRateX; }
            set { _scalingRateX = value; }
        }

        /// <summary>
        ///     Gets or sets scaling rate by Y-axis in percentage.
        /// </summary>
        public double ScalingRateY
        {
            get { return _scalingRateY; }
            set { _scalingRateY = value; }
        }

        /// <summary>
        /// Gets X coordinate of graph.
        /// </summary>
        public double X
        {
            get { return _x; }
        }

        /// <summary>
        /// X and Y have no public setters. They stay at -1 until SetOriginX and SetOriginY are
        /// called.
        /// </summary>
        internal void SetOriginX(double x)
        {
            _x = x;
        }

        /// <summary>
        /// Gets Y coordinate of graph.
        /// </summary>
        public double Y
        {
            get { return _y; }
        }

        internal void SetOriginY(double y)
        {
            _y = y;
        }

        /// <summary>
        /// Angle in radians.
        /// </summary>
        public double RotationAngle
        {
            get { return _rotationAngle; }
            set { _rotationAngle = value; }
        }
        #endregion


        #region public methods

        /// <summary>
        /// Creates and returns copy of current object.
        /// </summary>
        /// <returns>GraphInfo cloned object</returns>
        public object Clone()
        {
            // Color, width, doubling, dash settings, fill, skew, scaling and rotation are copied.
            // The origin keeps its defaults in the clone. The dash array is assigned by
            // reference, so the clone and the original share one int[].
            GraphInfo clone = new GraphInfo {Color = this.Color, LineWidth = this.LineWidth};
            clone.IsDoubled = IsDoubled;
            clone.DashArray = DashArray;
            clone.DashPhase = DashPhase;
            clone.FillColor = FillColor;
            clone.SkewAngleX = SkewAngleX;
            clone.SkewAngleY = SkewAngleY;
            clone.ScalingRateX = ScalingRateX;
            clone.ScalingRateY = ScalingRateY;
            clone.RotationAngle = RotationAngle;

            return clone;
        }

        #endregion

        /// <summary>
        /// Returns true only when every styling value equals its field initializer. Floating values
        /// go through DoubleComparer rather than exact equality. X and Y are not checked, so a
        /// positioned instance can still count as default.
        /// </summary>
        internal bool IsDefault()
        {
            if ((_lineColor == Color.Black) &&
                (_dashArray == null) &&
                (_dashPhase == 0) &&
                (_fillColor == Color.Empty) &&
                DoubleComparer.AreEqual(_lineWidth, 1.0) &&
                (_isDoubled == false) &&
                DoubleComparer.AreEqual(_skewX, 0.0) &&
                DoubleComparer.AreEqual(_skewY, 0.0) &&
                DoubleComparer.AreEqual(RotationAngle, 0.0) &&
                DoubleComparer.AreEqual(_scalingRateX, 1.0) &&
                DoubleComparer.AreEqual(this._scalingRateY, 1.0))
                return true;
            return false;
        }


        /// <summary>
        /// An attribute is written only when its value differs from the default, so a default
        /// instance writes no attributes at all. Numbers use ToString with no culture argument.
        /// Rotation is written under the name "Rotation", not "RotationAngle".
        /// </summary>
        internal void WriteXml(XmlTextWriter writer)
        {
            if (LineWidth != 1.0F)
                writer.WriteAttributeString("LineWidth", LineWidth.ToString());
            if (Color != Color.Black)
                writer.WriteAttributeString("LineColor", Color.ToString());
            if (DashArray != null)
                writer.WriteAttributeString("DashArray", string.Join(" ", Array.ConvertAll(DashArray, d => d.ToString())));
            if (DashPhase != 0)
                writer.WriteAttributeString("DashPhase", DashPhase.ToString());
            if (FillColor != Color.Empty)
                writer.WriteAttributeString("FillColor", FillColor.ToString());
            if (IsDoubled)
                writer.WriteAttributeString("IsDoubled", IsDoubled.ToString());
            if (SkewAngleX != 0.0)
                writer.WriteAttributeString("SkewAngleX", SkewAngleX.ToString());
            if (SkewAngleY != 0.0)
                writer.WriteAttributeString("SkewAngleY", SkewAngleY.ToString());
            if (ScalingRateX != 1.0)
                writer.WriteAttributeString("ScalingRateX", ScalingRateX.ToString());
            if (ScalingRateY != 1.0)
                writer.WriteAttributeString("ScalingRateY", ScalingRateY.ToString());
            if (RotationAngle != 0.0)
                writer.WriteAttributeString("Rotation", RotationAngle.ToString());
        }

        /// <summary>
        /// Visits every attribute by index and ignores names it does not know. A property whose
        /// attribute is absent keeps its current value. The reader ends positioned on the last
        /// attribute, not on the element.
        /// </summary>
        internal void ReadXml(XmlReader reader)
        {
            for (var n = 0; n < reader.AttributeCount; n++)
            {
                reader.MoveToAttribute(n);
                switch (reader.Name)
                {
                    case "LineWidth":
                        LineWidth = NumberParser.ParseFloat(reader.Value);
                        break;
                    case "LineColor":
                        Color = Color.Parse(reader.Value);
                        break;
                    case "DashArray":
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
                    case "Rotation":
                        RotationAngle = NumberParser.ParseDouble(reader.Value);
                        break;
                    case "SkewAngleX":
                        SkewAngleX = NumberParser.ParseDouble(reader.Value);
                        break;
                    case "SkewAngleY":
                        SkewAngleY = NumberParser.ParseDouble(reader.Value);
                        break;
                    case "ScalingRateX":
                        ScalingRateX = NumberParser.ParseDouble(reader.Value);
                        break;
                    case "ScalingRateY":
                        ScalingRateY = NumberParser.ParseDouble(reader.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// A doubled border gives factor 3 and a simple one gives 1. For example, a width of 2
        /// multiplied by the factor of a doubled border gives 6.
        /// </summary>
        internal double GetLineWidthFactor()
        {
            if (_isDoubled == true)
                return 3.0;
            return 1.0;
        }

        private static int[] ParseDashArray(string value)
        {
            string[] parts = value.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
            int[] result = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                int v;
                if (!int.TryParse(parts[i], out v))
                    return null;
                result[i] = v;
            }
            return result;
        }

        #region private members

        private float _lineWidth = 1.0F;
        private int[] _dashArray;
        private int _dashPhase;
        private Color _lineColor = Color.Black;
        private Color _fillColor = Color.Empty;
        private bool _isDoubled;
        private double _rotationAngle = 0;
        private double _skewX = 0;
        private double _skewY = 0;
        private double _scalingRateX = 1;
        private double _scalingRateY = 1;

        //parameters for absolute positioning
        private double _x = -1;
        private double _y = -1;
        #endregion
    }
}
