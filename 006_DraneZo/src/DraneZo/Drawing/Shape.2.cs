/*
 * Turns a shape into PDF content operators and persists its drawing settings as XML. Render gets
 * the path from the subclass's AppendOperators, then emits transparency graphics states, an
 * optional fill (solid color or axial gradient pattern), stroke color, width and dash, the stroked
 * path, and finally any text centered in the shape's bounding rectangle. Subclasses supply
 * AppendOperators and GetBoundingRectangle, and may override ClipShading and CheckBounds. WriteXml
 * writes the GraphInfo as a nested element only when it differs from the default, and ReadXml
 * reads that element back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml;
using DraneZo.Operators;
using DraneZo.Text;
using static global::StringTable5;

namespace DraneZo.Drawing
{
    /// <summary>
    /// Base shape class.
    /// </summary>
    public abstract class Shape : IBoundsCheckableItem
    {
        /// <summary>
        /// Graph information.
        /// </summary>
        private DraneZo.GraphInfo graphInfo = new DraneZo.GraphInfo();
        /// <summary> Square-related text fragment </summary>
        private TextFragment textFragment;
        /// <summary>
        /// Initializes a new instance of the <see cref="Shape"/> class.
        /// </summary>
        protected Shape()
        {
        }

        /// <summary>
        /// Gets or sets the graph info.
        /// </summary>
        /// <value>The graph info.</value>
        public DraneZo.GraphInfo GraphInfo
        {
            get { return this.graphInfo; }
            set { this.graphInfo = value; }
        }

        public TextFragment Text
        {
            get { return this.textFragment; }
            set { this.textFragment = value; }
        }

        /// <summary>
        /// Builds the text in a separate operator list so the caller can append it after the
        /// shape's own painting operators.
        /// </summary>
        internal List<Operator> GetTextOperators(Page page)
        {
            PdfOperatorList operatorList = new PdfOperatorList();
            TextBuilder text_builder = new TextBuilder(page, operatorList);

            // Without a bounding rectangle there is nowhere to place the text, so an empty
            // operator list is returned.
            if (GetBoundingRectangle() == null)
                return operatorList.GetOperatorList();

            // The paragraph is centered both horizontally and vertically inside the shape's
            // bounding rectangle.
            var paragraph = BaseParagraphFactory.bkhp(this.Text, GetBoundingRectangle(), page, true, HorizontalAlignment.Center, VerticalAlignment.Center, true);

            text_builder.AppendParagraph(paragraph);

            return operatorList.GetOperatorList();
        }

        /// <summary>
        /// Adds a graphics state holding the color's alpha under the given key, registers it in the
        /// page resources and emits the operator that selects it.
        /// </summary>
        private static void AppendGs(string name, Page page, Color color, List<Operator> operators)
        {
            INamedNodeCollection gsFill = new PdfDictionary((INodeContainer)page.hide.hdqd.__ncbd6926d3dff3920e619abe1());
            gsFill.Add(name, new PdfNumber(color.A));
            gsFill.Add(Lookup(-844165358), new PdfBoolean(false));

            INamedNodeCollection egs = null;
            // Reuses the page's existing resource dictionary for graphics states when there is
            // one; otherwise a new one is created and registered.
            if (page.Resources.hitf().Contains(Lookup(-845082634)))             
                egs = page.Resources.hitf()[Lookup(-845082634)].__n60ce7a6f460d0f6727ed136b();

            if (egs == null)           
            {
                egs = new PdfDictionary((INodeContainer)page.hide.hdqd.__ncbd6926d3dff3920e619abe1());
                page.Resources.hitf().Add(Lookup(-845082634), (PdfObject)egs);
            }
            // The name is a fixed prefix plus the number of entries already present, so with 2
            // existing states the new one gets suffix 2.
            string gsName = Lookup(-844165351) + egs.Values().Count;
            egs.Add(gsName, (PdfObject)gsFill);

            operators.Add(new DraneZo.Operators.GS(gsName));
            }

        /// <summary>
        /// Fill alpha and stroke alpha go under two different keys, and each state is added only
        /// when that color's alpha is not 1.
        /// </summary>
        internal static void AppendTransparency(Page page,
            Color fillColor,
            Color strokeColor,
            List<Operator> operators)
        {
           {
                if (fillColor.A != 1)
                    AppendGs(Lookup(-844688473), page, fillColor, operators);
           }
            {
                if (strokeColor.A != 1)
                    AppendGs(Lookup(-845047517), page, strokeColor, operators);
            }
        }

        /// <summary>
        /// Default does nothing; Render calls it with the offset gradient endpoints just before the
        /// shading is built, so a subclass can limit the gradient span.
        /// </summary>
        protected internal virtual void ClipShading(Point start, Point end)
        {
        }

        /// <summary>
        /// Serialize shape into list of PDF operators.
        /// </summary>
        /// <param name="operators">operators.</param>
        /// <param name="page">Page.</param>
        /// <param name="x">Horizontal offset of the shading.</param>
        /// <param name="y">Vertical offset of the shading.</param>
        internal void Render(List<Operator> operators, Page page, double x, double y)
        {
            // Don't draw figure with width = 0
            if (this.GraphInfo.LineWidth == 0)
            {
                // A zero line width skips everything, including the fill and the text, not just
                // the stroke.
                return;
            }

            // Append graph elements
            List<Operator> graphElements = new List<Operator>();
            // The path is built once into its own list because it is added twice: once for the
            // fill and once for the stroke.
            this.AppendOperators(graphElements);

            // Transparency states are emitted before the color and path operators so they apply to
            // the painting that follows.
            AppendTransparency(page, this.GraphInfo.FillColor, this.GraphInfo.Color, operators);

            if (this.GraphInfo.FillColor.PatternColorSpace == null)
            {
                // An empty fill color means no fill; otherwise the fill color is set, the path is
                // added and filled.
                if (this.GraphInfo.FillColor != Color.Empty)
                {
                    this.GraphInfo.FillColor.hdfs(operators);
                    operators.AddRange(graphElements);
                    operators.Add(new DraneZo.Operators.Fill());
                }
            }
            else if (this.GraphInfo.FillColor.PatternColorSpace is GradientAxialShading)
            {
                // Use cast to reference pattern color space for performance
                GradientAxialShading axialPatternColorSpace = this.GraphInfo.FillColor.PatternColorSpace as GradientAxialShading;
                {
                    var patternDictionary = page.hidf;
                    var resources = patternDictionary.__n21826b8fab7fbfe4f3fe3ae9().__n10233bd7c0f5e06ca6539c37();
                    var pattern = PdfObjectFactory.fqap(ColorSpaceKind4.Pattern, resources, new object[0]);
                    var linear = PdfObjectFactory.fqbv(patternDictionary, new double[] { 0, 1 }, 1,
                        new double[] { axialPatternColorSpace.StartColor.Data[0], axialPatternColorSpace.StartColor.Data[1], axialPatternColorSpace.StartColor.Data[2] },
                        new double[] { axialPatternColorSpace.EndColor.Data[0], axialPatternColorSpace.EndColor.Data[1], axialPatternColorSpace.EndColor.Data[2] },
                        (double[])null);
                    var deviceRGB = PdfObjectFactory.fqap(ColorSpaceKind4.DeviceRGB);
                    // Gradient endpoints are shifted by the x and y offsets passed to Render.
                    var start = new Point(x + axialPatternColorSpace.Start.X, y + axialPatternColorSpace.Start.Y);
                    var end = new Point(x + axialPatternColorSpace.End.X, y + axialPatternColorSpace.End.Y);
                    // Lets the subclass cap the gradient; the rectangle subclass limits the span
                    // to its width and height.
                    ClipShading(start, end);

                    var function = new ShadingPattern2(patternDictionary, deviceRGB,
                        new RgbColor2(255d, 0d, 0d),
                        linear,
                        new[] { start.X, start.Y, end.X, end.Y }
                    );
                    // The chained calls register the pattern and shading with the page and pass
                    // start plus the span end minus start, e.g. start (10, 20) and end (110, 70)
                    // give 100 and 50.
                    IAnnotationCollection2 axialShading = new ShadingPattern2(patternDictionary, function.bswl());

                    patternDictionary.__nae413b9db696db805d2ff067().__n50eda80031dd2865c3b391c9()
                        .__n87c39ba44f768c2744646e02(pattern).__ne0e32ddf6c6b5005b1cdcddc(axialShading)
                        .__n18defaa28ea7fba1983de1b7(pattern).__ndc9d506ee90f97fac344a961(axialShading)
                        .__nae413b9db696db805d2ff067().__n0a7a477d63b636832ec8d7dd()
                        .__ne2351a1644fde85f5f77e9b3(start.X, start.Y, end.X - start.X, end.Y - start.Y)
                        .__n4ac8629238fbed4639c3c825().__nae413b9db696db805d2ff067()
                        .__n3fa42495cfe84c89006a5741().__ne92ffef97667ab3b3be42929(true);
                }
            }

            // The stroke color is set for every rendered shape, whether or not a fill was drawn.
            this.graphInfo.Color.hdfr(operators);
            
            // A width of 1 needs no operator, so only other widths emit one.
            if (this.graphInfo.LineWidth != 1)
            {
                operators.Add(new DraneZo.Operators.SetLineWidth(this.graphInfo.LineWidth));
            }

            // A dash operator is emitted only when a dash array or a nonzero phase is set.
            if (this.graphInfo.DashArray != null || this.graphInfo.DashPhase != 0)
            {
                operators.Add(new DraneZo.Operators.SetDash(this.graphInfo.DashArray, this.graphInfo.DashPhase));
            }

            // Add graph elements to main stream
            operators.AddRange(graphElements);
            // The path is added again because a PDF painting operator ends the current path, so
            // the fill above consumed its copy.
            operators.Add(new DraneZo.Operators.Stroke());

            // Text comes after the stroke so it is painted on top of the shape.
            if (this.Text != null)
            {
                operators.AddRange(GetTextOperators(page));
            }
        }

        /// <summary>
        /// Append xml serialization code.
        /// </summary>
        /// <param name="writer">Xml text writer.</param>
        internal virtual void WriteXml(XmlTextWriter writer)
        {
            // Default graph info writes nothing, leaving a reader with the default GraphInfo
            // created with the shape.
            if (this.graphInfo.IsDefault())
            {
                return;
            }

            writer.WriteStartElement(Lookup(-844165284));
            this.graphInfo.WriteXml(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Parse xml code.
        /// </summary>
        /// <param name="reader">Xml reader.</param>
        internal virtual void ReadXml(XmlReader reader)
        {
            // Reads child nodes until an end element or any element other than the graph info
            // element, which GraphInfo.ReadXml parses.
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name == Lookup(-844165284))
                        {
                            this.graphInfo.ReadXml(reader);
                        }
                        else
                        {
                            return;
                        }

                        break;

                    case XmlNodeType.EndElement:
                        return;
                }
            }
        }

        /// <summary>
        /// Each value is formatted with the invariant culture so the output does not depend on the
        /// machine's decimal separator.
        /// </summary>
        internal string JoinFloats(float[] array)
        {
            string[] strVals = new string[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                strVals[i] = array[i].ToString(CultureInfo.InvariantCulture);
            }

            return string.Join(Lookup(-844753871), strVals);
        }

        internal float[] SplitFloats(string str)
        {
            // Splits on commas only; each part is parsed with the invariant culture first and
            // falls back to the current culture, which throws when neither accepts it.
            string[] strVals = str.Split(new char[] { ',' });
            float[] result = new float[strVals.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = float.TryParse(strVals[i], NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : System.Convert.ToSingle(strVals[i]);
            }

            return result;
        }

        /// <summary>
        /// Checks if shape coordinates are in specified bounds
        /// </summary>
        /// <param name="containerWidth">Container bounds width</param>
        /// <param name="containerHeight">Container bounds height</param>
        /// <returns>True if shape coordinates are in specified bounds</returns>
        public virtual bool CheckBounds(double containerWidth, double containerHeight)
        {
            // Shapes that do not override this cannot be bounds-checked and throw instead.
            throw new NotSupportedException(Lookup(-844165344));
        }

        /// <summary>
        /// Append shape operators.
        /// </summary>
        /// <param name="operators">List with operators.</param>
        internal abstract void AppendOperators(System.Collections.Generic.List<Operator> operators);

        /// <summary>
        /// Returning null here makes GetTextOperators emit no text for the shape.
        /// </summary>
        internal abstract DraneZo.Rectangle GetBoundingRectangle();
    }
}
