/*
 * Holds the stroke, fill and transform settings for drawing a path, and moves them to and from XML
 * attributes. The field initializers set the defaults: black stroke, width 1, no dashes, empty
 * fill, no skew or rotation, scale 1 and offsets of -1. IsDefault tests the settings against those
 * defaults. WriteXml emits an attribute only for a setting that differs from its default, so
 * ReadXml on a fresh instance restores the skipped ones. The offsets are set only through the
 * internal setters and play no part in XML, cloning or IsDefault.
 */
using System;
using DraneZo.Text;
using System.Xml;



namespace DraneZo
{
    /// <summary>
    /// Class describes drawing path options.
    /// </summary>
    public sealed class GraphInfo : ICloneable
    {
        /// <summary>
        /// Returns true only when every setting except the two offsets matches its initializer.
        /// Line width, skew, rotation and scaling are compared with PdfUtilities.AreDoublesEqual,
        /// while the colors, dash phase and doubling flag must match exactly. Any non-null dash
        /// array makes the result false, even a zero-length one.
        /// </summary>
        internal bool IsDefault()
        {
            if (this.color == Color.Black && this.dashArray == null)
            {
                if (this.dashPhase == 0)
                {
                    if (this.fillColor == Color.Empty && PdfUtilities.AreDoublesEqual((double)this.lineWidth, 1.0) && !this.isDoubled && PdfUtilities.AreDoublesEqual(this.skewAngleX, 0.0) && PdfUtilities.AreDoublesEqual(this.skewAngleY, 0.0) && PdfUtilities.AreDoublesEqual(this.RotationAngle, 0.0) && PdfUtilities.AreDoublesEqual(this.scalingRateX, 1.0))
                    {
                        return PdfUtilities.AreDoublesEqual(this.scalingRateY, 1.0);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Gets X coordinate of the graphics.
        /// </summary>
        public double OffsetX
        {
            get
            {
                return this.offsetX;
            }
        }

        /// <summary>
        /// Public callers can read the offset but not set it; the field stays at -1.0 until this
        /// setter is called.
        /// </summary>
        internal void SetOffsetX(double value)
        {
            this.offsetX = value;
        }

        /// <summary>
        /// Gets Y coordinate of the graphics.
        /// </summary>
        public double OffsetY
        {
            get
            {
                return this.offsetY;
            }
        }

        /// <summary>
        /// Same rule as SetOffsetX: -1.0 until set, and never written to XML.
        /// </summary>
        internal void SetOffsetY(double value)
        {
            this.offsetY = value;
        }

        /// <summary>
        /// Gets and sets line width to be used for drawing operations.
        /// </summary>
        public float LineWidth
        {
            get
            {
                return this.lineWidth;
            }
            set
            {
                this.lineWidth = value;
            }
        }

        /// <summary>
        /// Gets and sets drawing color.
        /// </summary>
        public Color Color
        {
            get
            {
                return this.color;
            }
            set
            {
                this.color = value;
            }
        }

        /// <summary>
        /// Gets and sets array containg lengths of dashes and gaps on drawn path.
        /// </summary>
        public int[] DashArray
        {
            get
            {
                return this.dashArray;
            }
            set
            {
                this.dashArray = value;
            }
        }

        /// <summary>
        /// Gets and sets distance into the dash pattern at which to start the dash.
        /// </summary>
        public int DashPhase
        {
            get
            {
                return this.dashPhase;
            }
            set
            {
                this.dashPhase = value;
            }
        }

        /// <summary>
        /// Gets and sets Drawing FillColor.
        /// </summary>
        public Color FillColor
        {
            get
            {
                return this.fillColor;
            }
            set
            {
                this.fillColor = value;
            }
        }

        /// <summary>
        /// Gets and sets value that specifies if figure will be drawn 2 times with different shift
        /// to look more BOLD.
        /// </summary>
        public bool IsDoubled
        {
            get
            {
                return this.isDoubled;
            }
            set
            {
                this.isDoubled = value;
            }
        }

        /// <summary>
        /// Returns 3.0 when IsDoubled is set and 1.0 otherwise; no other setting affects the count.
        /// </summary>
        internal double GetLineStyleCount()
        {
            if (this.isDoubled)
            {
                return 3.0;
            }
            return 1.0;
        }

        /// <summary>
        /// Gets and sets skew angle x.
        /// </summary>
        public double SkewAngleX
        {
            get
            {
                return this.skewAngleX;
            }
            set
            {
                this.skewAngleX = value;
            }
        }

        /// <summary>
        /// Gets and sets skew angle y.
        /// </summary>
        public double SkewAngleY
        {
            get
            {
                return this.skewAngleY;
            }
            set
            {
                this.skewAngleY = value;
            }
        }

        /// <summary>
        /// Gets and sets scale x rate.
        /// </summary>
        public double ScalingRateX
        {
            get
            {
                return this.scalingRateX;
            }
            set
            {
                this.scalingRateX = value;
            }
        }

        /// <summary>
        /// Gets and sets scale y rate.
        /// </summary>
        public double ScalingRateY
        {
            get
            {
                return this.scalingRateY;
            }
            set
            {
                this.scalingRateY = value;
            }
        }

        /// <summary>
        /// Gets and sets rotation angle.
        /// </summary>
        public double RotationAngle
        {
            get
            {
                return this.rotationAngle;
            }
            set
            {
                this.rotationAngle = value;
            }
        }

        /// <summary>
        /// Color, line width, dash settings, doubling, fill color, skew, scaling and rotation are
        /// carried over; the offsets keep the defaults of a new instance. The dash array is
        /// assigned by reference, so the clone and the source share one array.
        /// </summary>
        public object Clone()
        {
            GraphInfo graphInfo = new GraphInfo()
            {
                Color = this.Color,
                LineWidth = this.LineWidth
            };
            // The doubling flag is written straight to the clone's field rather than through
            // IsDoubled; that setter only stores the value, so the result is the same.
            bool flag = this.isDoubled;
            graphInfo.DashArray = this.DashArray;
            graphInfo.DashPhase = this.DashPhase;
            graphInfo.isDoubled = flag;
            graphInfo.FillColor = this.FillColor;
            graphInfo.SkewAngleX = this.SkewAngleX;
            graphInfo.SkewAngleY = this.SkewAngleY;
            graphInfo.ScalingRateX = this.ScalingRateX;
            graphInfo.ScalingRateY = this.ScalingRateY;
            graphInfo.RotationAngle = this.RotationAngle;
            return graphInfo;
        }

        /// <summary>
        /// Writes each differing setting as an attribute on the element the writer currently has
        /// open, so the caller must start that element first. The comparisons here are exact,
        /// unlike in IsDefault. Values use their default ToString formatting.
        /// </summary>
        internal void WriteXml(XmlTextWriter writer)
        {
            if (this.LineWidth != 1f)
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844355515), this.LineWidth.ToString());
            }
            if (this.Color != Color.Black)
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844739952), this.Color.ToString());
            }
            if (this.DashArray != null)
            {
                // Dash lengths are joined with single spaces, so {3, 2} becomes "3 2", the form
                // ParseDashArray splits back apart.
                writer.WriteAttributeString(StringTable5.Lookup(-844292780), string.Join(" ", Array.ConvertAll(this.DashArray, x => x.ToString())));
            }
            if (this.DashPhase != 0)
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844292764), this.DashPhase.ToString());
            }
            if (this.FillColor != Color.Empty)
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844292748), this.FillColor.ToString());
            }
            if (this.IsDoubled)
            {
                // Only written when true, so the stored text is always the ToString of true.
                writer.WriteAttributeString(StringTable5.Lookup(-844292860), this.IsDoubled.ToString());
            }
            if (this.SkewAngleX != 0.0)
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844292844), this.SkewAngleX.ToString());
            }
            if (this.SkewAngleY != 0.0)
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844292829), this.SkewAngleY.ToString());
            }
            if (this.ScalingRateX != 1.0)
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844292814), this.ScalingRateX.ToString());
            }
            if (this.ScalingRateY != 1.0)
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844292657), this.ScalingRateY.ToString());
            }
            if (this.RotationAngle != 0.0)
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844220747), this.RotationAngle.ToString());
            }
        }

        /// <summary>
        /// Visits each attribute of the current element by index and assigns the setting whose key
        /// matches the attribute's name; unknown names are ignored. Settings without an attribute
        /// keep their current values, so reading into a reused instance does not reset them. The
        /// reader is left on the last attribute visited.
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
                if (name == StringTable5.Lookup(-844739952))
                {
                    this.Color = Color.Parse(reader.Value);
                }
                else if (name == StringTable5.Lookup(-844355515))
                {
                    this.LineWidth = MathHelper.ParseFloat(reader.Value);
                }
                else if (name == StringTable5.Lookup(-844292780))
                {
                    // A malformed dash list makes ParseDashArray return null, which clears any
                    // dash pattern set earlier.
                    this.DashArray = ParseDashArray(reader.Value);
                }
                else if (name == StringTable5.Lookup(-844292764))
                {
                    // Convert.ToInt32 throws on non-integer text, which stops the read and leaves
                    // the remaining attributes unprocessed.
                    this.DashPhase = Convert.ToInt32(reader.Value);
                }
                else if (name == StringTable5.Lookup(-844292748))
                {
                    this.FillColor = Color.Parse(reader.Value);
                }
                else if (name == StringTable5.Lookup(-844292860))
                {
                    // Convert.ToBoolean accepts the text that bool.ToString produced in WriteXml.
                    this.IsDoubled = Convert.ToBoolean(reader.Value);
                }
                else if (name == StringTable5.Lookup(-844292844))
                {
                    this.SkewAngleX = MathHelper.ParseDouble(reader.Value);
                }
                else if (name == StringTable5.Lookup(-844292829))
                {
                    this.SkewAngleY = MathHelper.ParseDouble(reader.Value);
                }
                else if (name == StringTable5.Lookup(-844292814))
                {
                    this.ScalingRateX = MathHelper.ParseDouble(reader.Value);
                }
                else if (name == StringTable5.Lookup(-844292657))
                {
                    this.ScalingRateY = MathHelper.ParseDouble(reader.Value);
                }
                else if (name == StringTable5.Lookup(-844220747))
                {
                    this.RotationAngle = MathHelper.ParseDouble(reader.Value);
                }
            }
        }

        /// <summary>
        /// Splits on spaces, dropping empty pieces, and parses each piece as an int, so "3  2"
        /// yields {3, 2}. An empty or all-space string gives a zero-length array rather than null.
        /// If any piece is not an integer, the whole result is null.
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

        /// <summary>
        /// IsDefault and WriteXml both compare against Color.Black, so changing this initializer
        /// needs matching changes in those methods.
        /// </summary>
        private Color color = Color.Black;

        /// <summary>
        /// Null means no dash pattern: WriteXml omits the attribute, and IsDefault treats only null
        /// as the default.
        /// </summary>
        private int[] dashArray;

        private int dashPhase;

        /// <summary>
        /// Color.Empty is the value that IsDefault and WriteXml treat as unset.
        /// </summary>
        private Color fillColor = Color.Empty;

        /// <summary>
        /// Stored as a float; IsDefault widens it to double before comparing it with 1.0.
        /// </summary>
        private float lineWidth = 1f;

        private bool isDoubled;

        private double rotationAngle;

        private double skewAngleX;

        private double skewAngleY;

        /// <summary>
        /// WriteXml and IsDefault treat 1.0 as the unchanged scale, as they also do for
        /// scalingRateY.
        /// </summary>
        private double scalingRateX = 1.0;

        private double scalingRateY = 1.0;

        /// <summary>
        /// Clone does not copy this field, so a clone keeps -1.0 whatever the source holds.
        /// </summary>
        private double offsetX = -1.0;

        private double offsetY = -1.0;
    }
}
