/*
 * Holds the drawing style of a graphic object (stroke color and width, dash pattern, fill color, a
 * doubled-line flag, skew, scaling and rotation) plus an origin that only internal code sets.
 * WriteXml stores each style value as an XML attribute only when it differs from its field
 * default. ReadXml matches attributes by the same resource-string names and leaves everything it
 * does not find unchanged. IsDefault tests the same default values, and Clone copies the style but
 * not the origin.
 */
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Specifies how graphic objects are displayed
    /// </summary>
    public sealed class GraphInfo : System.ICloneable
    {
        /// <summary>
        /// Null means no dash pattern has been set; in that case WriteXml writes no dash attribute,
        /// and IsDefault requires this state.
        /// </summary>
        private int[] dashArray = null;
        private int dashPhase = 0;
        private Color color = Color.Black;
        private Color fillColor = Color.Empty;
        private float lineWidth = 1f;
        private bool isDoubled = false;
        private double rotationAngle = 0;
        private double skewAngleX = 0;
        private double skewAngleY = 0;
        private double scalingRateX = 1;
        private double scalingRateY = 1;
        /// <summary>
        /// The origin starts at -1 on both axes and changes only through SetOriginX and SetOriginY;
        /// Clone, WriteXml and ReadXml never touch it.
        /// </summary>
        private double x = -1;
        private double y = -1;

        public GraphInfo() { }
        
        internal bool IsDefault()
        {
            // Float and double values are checked against their defaults through
            // DictionaryHelper.cdsb, while colors, the dash phase and the flag use plain equality.
            // DashArray must be null, so even an empty array makes the style non-default. The
            // origin takes no part in the test.
            return Color == Color.Black && DashArray == null && DashPhase == 0
                    && FillColor == Color.Empty && DictionaryHelper.cdsb(LineWidth, 1d) && !IsDoubled
                    && DictionaryHelper.cdsb(SkewAngleX, 0d) && DictionaryHelper.cdsb(SkewAngleY, 0d) && DictionaryHelper.cdsb(RotationAngle, 0d)
                    && DictionaryHelper.cdsb(ScalingRateX, 1d) && DictionaryHelper.cdsb(ScalingRateY, 1d);
        }

        /// <summary>
        /// Gets the X coordinate of the lowest left angle
        /// </summary>
        public double X { get { return x; } }

        /// <summary>
        /// Sets X coordinate
        /// </summary>
        internal void SetOriginX(double x) { this.x = x; }
        
        /// <summary>
        /// Gets the Y coordinate of the lowest left angle
        /// </summary>
        public double Y { get { return y; } }

        /// <summary>
        /// Sets Y coordinate
        /// </summary>
        internal void SetOriginY(double y) { this.y = y; }

        /// <summary>
        /// Gets/sets the width Of the line
        /// </summary>
        public float LineWidth
        {
            get { return lineWidth; }
            set { lineWidth = value; }
        }

        /// <summary>
        /// Gets/sets the color of the line
        /// </summary>
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }
        
        public int[] DashArray
        {
            get { return dashArray; }
            set { dashArray = value; }
        }
        
        public int DashPhase
        {
            get { return dashPhase; }
            set { dashPhase = value; }
        }
        
        public Color FillColor
        {
            get { return fillColor; }
            set { fillColor = value; }
        }

        public bool IsDoubled
        {
            get { return isDoubled; }
            set { isDoubled = value; }
        }

        /// <summary>
        /// Returns a factor rather than changing LineWidth: a doubled style reports 3 and a plain
        /// one reports 1, while LineWidth itself stays as set.
        /// </summary>
        internal double GetDoubleMultiplier() { return isDoubled ? 3d : 1d; }
        
        public double SkewAngleX
        {
            get { return skewAngleX; }
            set { skewAngleX = value; }
        }

        public double SkewAngleY
        {
            get { return skewAngleY; }
            set { skewAngleY = value; }
        }

        public double ScalingRateX
        {
            get { return scalingRateX; }
            set { scalingRateX = value; }
        }

        public double ScalingRateY
        {
            get { return scalingRateY; }
            set { scalingRateY = value; }
        }

        public double RotationAngle
        {
            get { return rotationAngle; }
            set { rotationAngle = value; }
        }

        /// <summary>
        /// Copies the color, line width, dash array, dash phase, doubled flag, fill color, skew,
        /// scaling and rotation. The dash array is assigned, not copied, so both objects share one
        /// array.
        /// </summary>
        public object Clone()
        {
            // The origin fields are not assigned, so the clone keeps -1, -1 from its initializers
            // whatever this instance holds.
            GraphInfo result = new GraphInfo { Color = this.Color, LineWidth = this.LineWidth };
            bool isDoubledtemp = IsDoubled;
            result.DashArray = DashArray;
            result.DashPhase = DashPhase;
            result.IsDoubled = isDoubledtemp;
            result.FillColor = FillColor;
            result.SkewAngleX = SkewAngleX;
            result.SkewAngleY = SkewAngleY;
            result.ScalingRateX = ScalingRateX;
            result.ScalingRateY = ScalingRateY;
            result.RotationAngle = RotationAngle;
            return result;
        }

        internal void WriteXml(XmlTextWriter writer)
        {
            // Each attribute is emitted only when it differs from its field initializer, using
            // exact comparisons here rather than the cdsb check IsDefault uses; an all-default
            // style writes no attributes at all.
            if (LineWidth != 1f)
                writer.WriteAttributeString(ResourceStrings.ezih(937319207), LineWidth.ToString());
            if (Color != Color.Black)
                writer.WriteAttributeString(ResourceStrings.ezih(936656509), Color.ToString());
            if (DashArray != null)
            {
                // The dash values are joined with single spaces, so {3, 2} becomes "3 2", which is
                // the form ParseDashArray splits back into integers; an empty array writes an
                // empty attribute.
                writer.WriteAttributeString(ResourceStrings.ezih(937388086), string.Join(" ", System.Array.ConvertAll(DashArray, d => d.ToString())));
            }
            if (DashPhase != 0)
                writer.WriteAttributeString(ResourceStrings.ezih(937388486), DashPhase.ToString());
            if (FillColor != Color.Empty)
                writer.WriteAttributeString(ResourceStrings.ezih(937388502), FillColor.ToString());
            // bool.ToString gives "True", which Convert.ToBoolean in ReadXml accepts when reading
            // it back.
            if (IsDoubled)
                writer.WriteAttributeString(ResourceStrings.ezih(937388518), IsDoubled.ToString());
            
            if (SkewAngleX != 0)
                writer.WriteAttributeString(ResourceStrings.ezih(937388534), SkewAngleX.ToString());
            if (SkewAngleY != 0)
                writer.WriteAttributeString(ResourceStrings.ezih(937388421), SkewAngleY.ToString());
            if (ScalingRateX != 1)
                writer.WriteAttributeString(ResourceStrings.ezih(937388436), ScalingRateX.ToString());
            if (ScalingRateY != 1)
                writer.WriteAttributeString(ResourceStrings.ezih(937388473), ScalingRateY.ToString());
            if (RotationAngle != 0)
                writer.WriteAttributeString(ResourceStrings.ezih(937181722), RotationAngle.ToString());
        }
        
        internal void ReadXml(XmlReader reader)
        {
            // Attributes are visited by index, and each MoveToAttribute leaves the reader
            // positioned on the attribute last visited.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                string name = reader.Name;
                // Names not matched below are ignored, and a missing attribute leaves its property
                // as it was, so reading into a fresh instance keeps the defaults. Convert.ToInt32
                // throws on a non-numeric dash phase, while a malformed dash array just becomes
                // null.
                if (name == ResourceStrings.ezih(937319207))
                    LineWidth = AngleHelper.covz(reader.Value);
                else if (name == ResourceStrings.ezih(936656509))
                    this.Color = DraneZo.Color.Parse(reader.Value);
                else if (name == ResourceStrings.ezih(937388086))
                    DashArray = ParseDashArray(reader.Value);
                else if (name == ResourceStrings.ezih(937388486))
                    DashPhase = System.Convert.ToInt32(reader.Value);
                else if (name == ResourceStrings.ezih(937388502))
                    FillColor = DraneZo.Color.Parse(reader.Value);
                else if (name == ResourceStrings.ezih(937388518))
                    IsDoubled = System.Convert.ToBoolean(reader.Value);
                else if (name == ResourceStrings.ezih(937181722))
                    RotationAngle = AngleHelper.covy(reader.Value);
                else if (name == ResourceStrings.ezih(937388534))
                    SkewAngleX = AngleHelper.covy(reader.Value);
                else if (name == ResourceStrings.ezih(937388421))
                    SkewAngleY = AngleHelper.covy(reader.Value);
                else if (name == ResourceStrings.ezih(937388436))
                    ScalingRateX = AngleHelper.covy(reader.Value);
                else if (name == ResourceStrings.ezih(937388473))
                    ScalingRateY = AngleHelper.covy(reader.Value);
            }
        }

        /// <summary>
        /// Splits on spaces and drops empty entries, so repeated spaces do no harm: "3  2" yields
        /// {3, 2}, and an empty or all-space string yields an empty array.
        /// </summary>
        private static int[] ParseDashArray(string value)
        {
            string[] parts = value.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            int[] result = new int[parts.Length];
            // A single token that int.TryParse rejects discards the whole array and returns null.
            // For example, "3 x" gives null, which IsDefault and WriteXml handle the same as no
            // pattern.
            for (int i = 0; i < parts.Length; i++)
                if (!int.TryParse(parts[i], out result[i]))
                    return null;
            return result;
        }
    }
}
