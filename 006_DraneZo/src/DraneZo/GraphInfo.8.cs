namespace DraneZo
{
    using System;
    using System.Xml;

    /// <summary>
    /// Represents graph information. Can be used in class <seealso cref="T:DraneZo.Line" />  
    /// </summary>
    /// <example>
    /// <code><![CDATA[
    /// Document doc = new Document();
    /// 
    /// Page page = doc.Pages.Add();
    /// 
    /// Line lLine = new Line(new float[] { 18, 806, 474, 794 });
    /// lLine.GraphInfo.DashArray = new[] { 4, 2 };
    /// lLine.GraphInfo.DashPhase = 8;
    /// lLine.GraphInfo.Color = Color.Black;
    /// 
    /// page.Contents.Add(lLine);
    /// lLine = new Line(new float[] { 28, 794, 570, 824 });
    /// lLine.GraphInfo.Color = Color.Yellow;
    /// lLine.GraphInfo.LineWidth = 4;
    /// 
    /// page.Contents.Add(lLine);
    /// lLine = new Line(new float[] { 18, 812, 474, 845 });
    /// lLine.GraphInfo.Color = Color.Red;
    /// 
    /// page.Contents.Add(lLine);
    /// 
    /// doc.Save("dashes.pdf");
    /// ]]></code>
    /// </example>
    public sealed class GraphInfo : ICloneable
    {
        /// <summary>
        /// Gets or sets array of distances in current user space units that specify separate lengths of dash segments and gaps in alternation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If an array is defined for this entry, path segments in the current user space units alternately can be drawn with a full coat of rendering ink or not drawn at all.
        /// Path segments are drawn with the ink, then skipped, then drawn, skipped and so on. Each element of the dash array defines a length of gaps and segments.
        /// </para>
        /// <para>
        /// This entry specifies the pattern of dashes and gaps to be used in paint all lines and curves.
        /// </para>
        /// <para>
        /// To add a dash pattern to a <see cref="Line"/> we need to set DashArray and DashPhase properties.
        /// This property gets an array of distances that specify the lengths
        /// in points of alternating dashes and gaps; for example, [6 2] means 6 points dashes, 2 points gaps . [6 p 2 p ] means a pattern of repeating lengths 6,2,6 and gaps of sizes 2,6,2. 
        /// The number of elements in the array must be even (if it is not, the last element is ignored). 
        /// </para>
        /// <para>
        /// If empty, no dash pattern is set.
        /// </para>
        /// </remarks>             
        /// <example>
        /// <code><![CDATA[
        /// Document doc = new Document();
        /// 
        /// Page page = doc.Pages.Add();
        /// 
        /// Line lLine = new Line(new float[] { 18, 806, 474, 794 });
        /// lLine.GraphInfo.DashArray = new[] { 4, 2 };
        /// lLine.GraphInfo.DashPhase = 8;
        /// lLine.GraphInfo.Color = Color.Black;
        /// 
        /// page.Contents.Add(lLine);
        /// lLine = new Line(new float[] { 28, 794, 570, 824 });
        /// lLine.GraphInfo.Color = Color.Yellow;
        /// lLine.GraphInfo.LineWidth = 4;
        /// 
        /// page.Contents.Add(lLine);
        /// lLine = new Line(new float[] { 18, 812, 474, 845 });
        /// lLine.GraphInfo.Color = Color.Red;
        /// 
        /// page.Contents.Add(lLine);
        /// 
        /// doc.Save("dashes.pdf");
        /// ]]></code>
        /// </example>
        public int[] DashArray { get; set; }
        
        /// <summary>
        /// Gets or sets the line width, in default user space units, at which path is to be
        /// drawn by any line-stroking operations. 
        /// </summary>
        /// <example>
        /// <para> Please see the "Solution Example" section of
        /// <see cref="T:DraneZo.TextState" /> class to find full
        /// code sample for this property </para></example> 
        public float LineWidth { get; set; }
        
        /// <summary>
        /// Gets or sets value of the distance into the phase of the dash pattern at which to start the dash. 
        /// The default value is 0 (zero).
        /// </summary>
        /// <remarks>
        /// <para>
        /// This property gets or sets a value that specifies the distance in points into the dash pattern.
        /// The dash phase is useful when, for example, you want the pattern to start (phase) in the
        /// middle of a dash or gap. This number of points is skipped in the first dash pattern and then
        /// the pattern continues normally. For example, a phase of zero would cause the 12 point dash to be
        /// drawn completely to begin the cycle of dashes and gaps; a phase of four would cause the dash pattern 
        /// to start four points into the 12 point dash. The behavior beyond the end of the specified
        /// dash table is not defined.
        /// </para>
        /// </remarks>
        public int DashPhase { get; set; }

        /// <summary>
        /// Gets or sets value of the color to be applied to the default user space or to an area enclosed by a path of <see cref="DraneZo.Drawing.Shape" />.
        /// </summary>
        /// <remarks>
        /// This color also is used in some drawing operations (stroking).
        /// </remarks>
        /// <example>
        /// <para>See the "Solution Example" section of
        /// <see cref="T:DraneZo.TextState" /> class to find full
        /// code sample for this attribute</para>
        /// </example>
        public Color Color { get; set; }

        /// <summary>
        /// Gets or sets value of the color to fill holes of shape.
        /// </summary>
        public Color FillColor { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether shape will be fill with a FillColor or not.
        /// </summary>
        public bool IsDoubled { get; set; }

        /// <summary>
        /// Returns 3 when IsDoubled is set and 1 otherwise. No other factor is possible, so a
        /// doubled line of width 2 scales to 6.
        /// </summary>
        internal double GetLineMultiplier()
        {
            return this.IsDoubled ? 3 : 1;
        }

        /// <summary>
        /// Gets or sets value of skew angle (in degrees) for X axis.
        /// </summary>
        public double SkewAngleX { get; set; }
        /// <summary>
        /// Gets or sets value of skew angle (in degrees) for Y axis.
        /// </summary>
        public double SkewAngleY { get; set; }

        /// <summary>
        /// Gets or sets value of scaling rate for X axis. Value can be from 0 to MaxInt.
        /// </summary>
        public double ScalingRateX { get; set; }
        /// <summary>
        /// Gets or sets value of scaling rate for Y axis. Value can be from 0 to MaxInt.
        /// </summary>
        public double ScalingRateY { get; set; }
        /// <summary>
        /// Gets or sets value of rotation angle.
        /// </summary>
        public double RotationAngle { get; set; }
        /// <summary>
        /// Initializes a new instance of the GraphInfo class.
        /// </summary>
        public GraphInfo()
        {
            // These defaults must match the checks in IsDefaultStyle and the skip conditions in
            // WriteXml. If one is changed alone, a fresh instance stops counting as default, or
            // WriteXml starts emitting attributes for untouched values.
            Color = Color.Black;
            FillColor = Color.Empty;

            LineWidth = 1;

            ScalingRateX = 1;
            ScalingRateY = 1;
            // Positions start at -1, not 0. They are not part of IsDefaultStyle or the XML, and
            // after construction only SetPositionX and SetPositionY change them.
            PositionX = -1;
            PositionY = -1;
        }

        /// <summary>
        /// True only when every styling property still equals its constructor value. Doubles go
        /// through AnnotationFactory.dazo instead of ==. DashArray must be null here, so even an
        /// empty array counts as non-default. PositionX and PositionY are not considered.
        /// </summary>
        internal bool IsDefaultStyle()
        {
            return Color == Color.Black && DashArray == null && DashPhase == 0
                && FillColor == Color.Empty && AnnotationFactory.dazo(LineWidth, 1) && !IsDoubled
                && AnnotationFactory.dazo(SkewAngleX, 0) && AnnotationFactory.dazo(SkewAngleY, 0) && AnnotationFactory.dazo(RotationAngle, 0)
                && AnnotationFactory.dazo(ScalingRateX, 1) && AnnotationFactory.dazo(ScalingRateY, 1);
        }

        /// <summary>
        /// Gets x distance from the left edge of the <see cref="DraneZo.Drawing.Shape" /> to the location in the document where graph will be placed. 
        /// </summary>
        public double PositionX { get; private set; }

        /// <summary>
        /// Internal setter, so callers outside the assembly see PositionX as read-only.
        /// </summary>
        internal void SetPositionX(double value)
        {
            PositionX = value;
        }

        /// <summary>
        /// Gets y distance from the bottom edge of the <see cref="DraneZo.Drawing.Shape" /> to the location in the document where graph will be placed.  
        /// </summary>
        public double PositionY { get; private set; }

        internal void SetPositionY(double value)
        {
            PositionY = value;
        }

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public object Clone()
        {
            var graphInfo = new GraphInfo
            {
                Color = Color,
                LineWidth = LineWidth
            };

            graphInfo.IsDoubled = IsDoubled;
            // Arrays are reference types, so the copy shares this DashArray instance. Changing an
            // element through either object changes both.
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

        #endregion

        /// <summary>
        /// Writes attributes only, so the writer must be inside an open start element. A value
        /// equal to its constructor default is left out, and ReadXml then relies on the target
        /// instance already holding that default.
        /// </summary>
        internal void WriteXml(XmlTextWriter writer)
        {
            // These checks use exact comparison, unlike the dazo-based comparison in
            // IsDefaultStyle.
            if (LineWidth != 1)
                writer.WriteAttributeString("LineWidth", LineWidth.ToString());
            if (Color != Color.Black)
                writer.WriteAttributeString("Color", Color.ToString());
            if (DashArray != null)
                writer.WriteAttributeString("DashArray", string.Join(" ", DashArray));
            if (DashPhase != 0)
                writer.WriteAttributeString("DashPhase", DashPhase.ToString());
            if (FillColor != Color.Empty)
                writer.WriteAttributeString("FillColor", FillColor.ToString());
            if (IsDoubled)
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
        /// Walks the attributes of the current element by index and leaves the reader on the last
        /// attribute. Unknown names are ignored. Any property without an attribute keeps its
        /// current value, which is the default only on a freshly constructed instance.
        /// </summary>
        internal void ReadXml(XmlReader reader)
        {
            for (var i = 0; i < reader.AttributeCount; ++i)
            {
                reader.MoveToAttribute(i);
                switch (reader.Name)
                {
                    case "LineWidth":
                        LineWidth = ByteMatcher.bmks(reader.Value);
                        break;
                    case "Color":
                        Color = Color.Parse(reader.Value);
                        break;
                    case "DashArray":
                        DashArray = ParseDashArray(reader.Value);
                        break;
                    case "DashPhase":
                        // Convert.ToInt32 throws FormatException or OverflowException on malformed
                        // or out-of-range text. The exception aborts the loop, leaving later
                        // attributes unread.
                        DashPhase = Convert.ToInt32(reader.Value);
                        break;
                    case "FillColor":
                        FillColor = Color.Parse(reader.Value);
                        break;
                    case "IsDoubled":
                        // bool.ToString produces "True" or "False" in WriteXml, and
                        // Convert.ToBoolean accepts these without regard to case.
                        IsDoubled = Convert.ToBoolean(reader.Value);
                        break;
                    case "RotationAngle":
                        RotationAngle = ByteMatcher.bmkr(reader.Value);
                        break;
                    case "SkewAngleX":
                        SkewAngleX = ByteMatcher.bmkr(reader.Value);
                        break;
                    case "SkewAngleY":
                        SkewAngleY = ByteMatcher.bmkr(reader.Value);
                        break;
                    case "ScalingRateX":
                        ScalingRateX = ByteMatcher.bmkr(reader.Value);
                        break;
                    case "ScalingRateY":
                        ScalingRateY = ByteMatcher.bmkr(reader.Value);
                        break;
                }
            }
        }

        private static int[] ParseDashArray(string value)
        {
            var parts = value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var result = new int[parts.Length];
            for (var i = 0; i < parts.Length; ++i)
                if (!int.TryParse(parts[i], out result[i]))
                    return null;
            return result;
        }
    }
}
