namespace DraneZo
{
    using System;
    using System.Xml;
    using DraneZo.Text;
    /// <summary>
    /// This class represents a set of graphic settings. These settings can be changed using GraphicsState operator.
    /// </summary>
    public sealed class GraphInfo : System.ICloneable
    {
        /// <summary>
        /// Current stroking color in a device-independent color scheme.
        /// </summary>
        private Color color = Color.Black;
        /// <summary>
        /// Array of numbers specifying the length of alternating "on"
        /// and "off" portions of the line when stroking path.
        /// </summary>
        private int[] dashArray;
        /// <summary>
        /// Offset of distance into the dash pattern at which the stoking
        /// operations start.
        /// </summary>
        private int dashPhase;
        /// <summary>
        /// "Fill path" color.
        /// </summary>
        private Color fillColor = Color.Empty;
        /// <summary>
        /// Line width: Thickness of the line used when path is stoking.
        /// </summary>
        private float lineWidth = 1;
        /// <summary>
        /// Specifies should text be doubled after rotation or not.
        /// </summary>
        private bool isDoubled;
        /// <summary>
        /// Angle that is used to draw a rotated string.
        /// </summary>
        private double rotationAngle;
        /// <summary>
        /// Angle that is used to draw a skewed string (on 'Ox' direction).
        /// </summary>
        private double skewAngleX;
        /// <summary>
        /// Angle that is used to draw a skewed string (on 'Oy' direction).
        /// </summary>
        private double skewAngleY;
        /// <summary>
        /// GraphInfo scaling rate.
        /// </summary>
        private double scalingRateX = 1;

        /// <summary>
        /// GraphInfo scaling rate.
        /// </summary>
        private double scalingRateY = 1;

        /// <summary>
        /// X position of text.
        /// </summary>
        private double positionX = -1;

        /// <summary>
        /// Y position of text.
        /// </summary>
        private double positionY = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphInfo" /> class.
        /// </summary>
        public GraphInfo()
        {
        }

        /// <summary>
        /// Determines if this instance is default or not.
        /// </summary>
        /// <returns>
        /// True for default settings.
        /// </returns>
        internal bool IsDefaultStyle()
        {
            // Each field is tested against its initial value, so a new GraphInfo counts as
            // default. PositionX and PositionY are not part of the test, so an instance that
            // differs only in position is still default.
            var result = Color == Color.Black
                              && DashArray == null && this.DashPhase == 0 && this.fillColor == Color.Empty 
                              && DoubleComparer.bfdw(this.lineWidth, 1) && !this.isDoubled && DoubleComparer.bfdw(this.skewAngleX, 0) 
                              && DoubleComparer.bfdw(this.skewAngleY, 0) && DoubleComparer.bfdw(rotationAngle, 0) && DoubleComparer.bfdw(scalingRateX, 1) 
                              && DoubleComparer.bfdw(scalingRateY, 1);
            return result;
        }

        /// <summary>
        /// X position of the text to be printed.
        /// </summary>
        /// <value>The X.</value>
        public double PositionX
        {
            // Starts at -1. Only SetPositionX changes it, because the property has no public
            // setter.
            get
            {
                return this.positionX;
            }
        }

        /// <summary>
        /// Sets the X position of the text.
        /// </summary>
        /// <param name="value">X position of the text.</param>
        internal void SetPositionX(double value)
        {
            this.positionX = value;
        }

        /// <summary>
        /// Y position of the text to be printed.
        /// </summary>
        /// <value>The Y.</value>
        public double PositionY
        {
            // Like PositionX, this starts at -1 and only SetPositionY changes it.
            get
            {
                return this.positionY;
            }
        }

        /// <summary>
        /// Sets the Y position of the text.
        /// </summary>
        /// <param name="value">Y position of the text.</param>
        internal void SetPositionY(double value)
        {
            this.positionY = value;
        }

        /// <summary>
        /// Thickness of the line used when path is stoking
        /// </summary>
        public float LineWidth
        {
            get
            {
                return this.lineWidth;
            }

            set
            {
                // There is no range check, so zero or negative widths are stored as given.
                // WriteAttributes omits the attribute only when the width is exactly 1.
                this.lineWidth = value;
            }
        }

        /// <summary>
        /// Current stroking color in a device-independent color scheme.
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
        /// Array of numbers specifying the length of alternating "on"
        /// and "off" portions of the line when stroking path.
        /// </summary>
        public int[] DashArray
        {
            get
            {
                return this.dashArray;
            }

            set
            {
                // The array is stored by reference, so later changes to the caller's array show
                // through here. IsDefaultStyle and WriteAttributes treat only null as the default,
                // so an empty array is not default.
                this.dashArray = value;
            }
        }

        /// <summary>
        /// Offset of distance into the dash pattern at which the stoking
        /// operations start.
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
        /// Gets or sets the fill color.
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
        /// Gets or sets a value indicating whether this graph info object is doubled.
        /// </summary>
        /// <value>
        /// True if string should be doubled after rotation.
        /// </value>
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
        /// Gets the line multiplier.
        /// </summary>
        /// <returns>Rotated string length depending on doubled option.</returns>
        internal double GetLineMultiplier()
        {
            // A doubled string counts three times its length, otherwise once. For example, a
            // 40-unit rotated string is treated as 120 units when IsDoubled is true.
            var result = this.IsDoubled ? 3 : 1;
            return result;
        }

        /// <summary>
        /// Gets or sets angle (in degrees) that is used to draw a skewed string (on 'Ox' direction).
        /// </summary>
        /// <remarks>
        /// This option can be used in stamping to imitate italic font from non-italic during adding text.
        /// </remarks>
        /// <value>Value of angle on 'Ox' direction.</value>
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
        /// Gets or sets angle (in degrees) that is used to draw a skewed string (on 'Oy' direction).
        /// </summary>
        /// <remarks>
        /// This option can be used in stamping to imitate italic font from non-italic during adding text.
        /// </remarks>
        /// <value>Value of angle on 'Oy' direction.</value>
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
        /// Gets or sets scaling rate along 'Ox' axis. This option can be used in stamping to make text looks narrow.
        /// </summary>
        /// <value>Scaling rate along 'Ox' axis.</value>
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
        /// Gets or sets scaling rate along 'Oy' axis. This option can be used in stamping to make text looks low.
        /// </summary>
        /// <value>Scaling rate along 'Oy' axis.</value>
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
        /// Gets or sets rotation angle.
        /// </summary>
        /// <value>Rotation angle.</value>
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
        /// Clones this graph info.
        /// </summary>
        /// <returns>Returns new GraphInfo instance with same settings.</returns>
        public object Clone()
        {
            GraphInfo result = new GraphInfo
            {
                Color = this.Color, 
                LineWidth = this.LineWidth, 
                IsDoubled = this.IsDoubled, 
                DashArray = this.DashArray, 
                DashPhase = this.DashPhase,
                FillColor = this.FillColor,
                SkewAngleX = this.SkewAngleX,
                SkewAngleY = this.SkewAngleY,
                ScalingRateX = this.ScalingRateX,
                ScalingRateY = this.ScalingRateY,
                RotationAngle = this.RotationAngle
            };
            return result;
        }

        /// <summary>
        /// Saves GraphInfo settings in XML-format.
        /// </summary>
        /// <param name="writer">An object used save settings.</param>
        internal void WriteAttributes(XmlTextWriter writer)
        {
            // Each attribute is written only when its value differs from the field's initial
            // value, so a default instance writes no attributes. ReadAttributes leaves absent
            // attributes untouched, so reading into a new instance gives back the defaults.
            // Numbers use ToString() with no format provider, so they are formatted with the
            // current culture.
            if (this.LineWidth != 1)
            {
                writer.WriteAttributeString("LineWidth", this.LineWidth.ToString());
            }

            if (this.Color != Color.Black)
            {
                writer.WriteAttributeString("Color", this.Color.ToString());
            }

            if (this.DashArray != null)
            {
                writer.WriteAttributeString("DashArray", string.Join(" ", this.DashArray));
            }

            if (this.DashPhase != 0)
            {
                writer.WriteAttributeString("DashPhase", this.DashPhase.ToString());
            }

            if (this.FillColor != Color.Empty)
            {
                writer.WriteAttributeString("FillColor", this.FillColor.ToString());
            }

            if (this.IsDoubled)
            {
                // The attribute is named "Double", not "IsDoubled", and ReadAttributes matches
                // that name, so both must change together. Only true is ever written.
                writer.WriteAttributeString("Double", this.IsDoubled.ToString());
            }

            if (this.SkewAngleX != 0)
            {
                writer.WriteAttributeString("SkewAngleX", this.SkewAngleX.ToString());
            }

            if (this.SkewAngleY != 0)
            {
                writer.WriteAttributeString("SkewAngleY", this.SkewAngleY.ToString());
            }

            if (this.ScalingRateX != 1)
            {
                writer.WriteAttributeString("ScalingRateX", this.ScalingRateX.ToString());
            }

            if (this.ScalingRateY != 1)
            {
                writer.WriteAttributeString("ScalingRateY", this.ScalingRateY.ToString());
            }

            if (this.RotationAngle != 0)
            {
                writer.WriteAttributeString("RotationAngle", this.RotationAngle.ToString());
            }
        }

        /// <summary>
        /// Loads GraphInfo settings from XML.
        /// </summary>
        /// <param name="reader">An object used load settings.</param>
        internal void ReadAttributes(XmlReader reader)
        {
            {
                // Loading specified attributes.
                var count = reader.AttributeCount;
                // Attributes are visited by index and names not listed below are skipped.
                // Attributes missing from the element leave the current values as they are.
                // Afterwards the reader is left on the last attribute visited, not on the element.
                for (int i = 0; i < count; i++)
                {
                    reader.MoveToAttribute(i);
                    switch (reader.Name)
                    {
                        case "LineWidth":
                            {
                                // LineWidth, a float, is read with CharTable.arfz. The
                                // double-valued angles and scaling rates are read with
                                // CharTable.arfy.
                                this.LineWidth = CharTable.arfz(reader.Value);
                                break;
                            }

                        case "Color":
                            {
                                this.Color = Color.Parse(reader.Value);
                                break;
                            }

                        case "DashArray":
                            {
                                this.DashArray = ParseDashArray(reader.Value);
                                break;
                            }

                        case "DashPhase":
                            {
                                // Convert.ToInt32 throws on text that is not a whole number in the
                                // Int32 range, and this ends the whole read.
                                this.DashPhase = Convert.ToInt32(reader.Value);
                                break;
                            }

                        case "FillColor":
                            {
                                this.FillColor = Color.Parse(reader.Value);
                                break;
                            }

                        case "Double":
                            {
                                // Convert.ToBoolean accepts "True" or "False" in any case, which
                                // matches what bool.ToString writes. Any other text throws
                                // FormatException.
                                this.IsDoubled = Convert.ToBoolean(reader.Value);
                                break;
                            }

                        case "RotationAngle":
                            {
                                this.RotationAngle = CharTable.arfy(reader.Value);
                                break;
                            }

                        case "SkewAngleX":
                            {
                                this.SkewAngleX = CharTable.arfy(reader.Value);
                                break;
                            }

                        case "SkewAngleY":
                            {
                                this.SkewAngleY = CharTable.arfy(reader.Value);
                                break;
                            }

                        case "ScalingRateX":
                            {
                                this.ScalingRateX = CharTable.arfy(reader.Value);
                                break;
                            }

                        case "ScalingRateY":
                            {
                                this.ScalingRateY = CharTable.arfy(reader.Value);
                                break;
                            }

                        default:
                            {
                                break;
                            }
                    }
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

    /// <summary>
    /// This class represents group.
    /// </summary>
    public sealed class Group
    {
        /// <summary>
        /// A dictionary containing page group attributes.
        /// </summary>
        private readonly IObjectDictionary dictionary;

        /// <summary>
        /// Initializes a new instance of the <see cref="Group"/> class.
        /// </summary>
        /// <param name="page">Parent page.</param>
        public Group(Page page)
        {
            // A page that already has a group dictionary is used as it is, and none of its entries
            // are rewritten here.
            this.dictionary = page.hirr.__nbe00f80a8a02ec9ce78ec975().__n0f25efe67394bae4a54cbc79();

            if (this.dictionary == null)
            {
                // need to initialize new group dictionary.
                this.dictionary = PdfObjectFactory.cujh(page.hirr, null);
                // The new dictionary is stored on the page before its entries are filled in. The
                // two name entries and the DeviceRGB colour space are set only on this path.
                page.hirr.GetCollection().__nbf9749bbf95bafb5d4dc474f(StringTable2.GetString2(-1500243900), (IDocumentNode2)this.dictionary);
                this.dictionary.__nbf9749bbf95bafb5d4dc474f(StringTable2.GetString2(-1499676679), (IDocumentNode2)PdfObjectFactory.cuja(StringTable2.GetString2(-1500243900)));
                this.dictionary.__nbf9749bbf95bafb5d4dc474f(StringTable2.GetString2(-1499532315), (IDocumentNode2)PdfObjectFactory.cuja(StringTable2.GetString2(-1500203531)));
                // The ColorSpace setter writes through this.dictionary, so it must run after the
                // dictionary has been assigned above.
                this.ColorSpace = DraneZo.ColorSpace.DeviceRGB;
            }
        }

        /// <summary>
        /// Gets or sets color space of group.
        /// </summary>
        public ColorSpace ColorSpace
        {
            get
            {
                // Only a name entry can be converted. A missing entry, or an entry of any other
                // kind, throws NotImplementedException.
                IDocumentNode2 colorSpace = this.dictionary.__ne5957f675142a9bfb8d7407a(StringTable2.GetString2(-1499838409));
                if (colorSpace is INamedValue)
                {
                    return ColorSpaceConverter.cwgp(colorSpace.ToString());
                }

                throw new NotImplementedException();
            }
            set
            {
                // This replaces whatever entry was there, including one of a kind the getter
                // cannot read.
                INamedValue nameColorSpace = PdfObjectFactory.cuja(ColorSpaceConverter.cwgo(value));
                this.dictionary.__nbf9749bbf95bafb5d4dc474f(StringTable2.GetString2(-1499838409), (IDocumentNode2)nameColorSpace);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the group entry holds a name.
        /// </summary>
        /// <value><c>true</c> if the entry is a name; otherwise, <c>false</c>.</value>
        internal bool HasColorSpaceName()
        {
            // This looks up the key the constructor sets second, which is not the key that
            // ColorSpace reads and writes.
            var result = this.dictionary.__ne5957f675142a9bfb8d7407a(StringTable2.GetString2(-1499532315)) is INamedValue;
            return result;
        }

        /// <summary>
        /// Gets a value indicating whether the group is isolated.
        /// </summary>
        /// <value>The flag value, or undefined when the entry is missing.</value>
        internal ExtendedBoolean GetIsolated()
        {
            // There are three states. An absent entry gives Undefined, and a present entry gives
            // True or False from its stored value.
            if (this.dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499532331)))
            {
                if (this.dictionary.__ne5957f675142a9bfb8d7407a(StringTable2.GetString2(-1499532331)).GetMeta().__n9cab0507b7cbfa02de89d429())
                {
                    return ExtendedBoolean.True;
                }

                return ExtendedBoolean.False;
            }
            else
            {
                return ExtendedBoolean.Undefined;
            }
        }

        /// <summary>
        /// Sets whether the group is isolated.
        /// </summary>
        /// <param name="value">The flag value; undefined removes the entry.</param>
        internal void SetIsolated(ExtendedBoolean value)
        {
            if (value == ExtendedBoolean.Undefined)
            {
                // Removing the entry, rather than storing false, makes GetIsolated report
                // Undefined again.
                this.dictionary.__n47466e3625224cb0ceb58ba5(StringTable2.GetString2(-1499532331));
            }
            else
            {
                bool flag = value == ExtendedBoolean.True;
                this.dictionary.__nbf9749bbf95bafb5d4dc474f(StringTable2.GetString2(-1499532331), (IDocumentNode2)new BooleanValue(flag));
            }
        }
    }
}
