/*
 * Base for drawable shapes; it turns a subclass's path into PDF content-stream operators for a
 * page. Subclasses supply the path through AppendOperators and, for text, a rectangle through
 * ToPdfRectangle. AppendPaintOperators then adds opacity states, a solid fill or an axial
 * gradient, stroke settings, the path with a stroke, and any text centred in that rectangle.
 * GraphInfo holds colours, line width and dashes, and it is what goes into and comes out of the
 * Graph XML element.
 */
using DraneZo.Text;

namespace DraneZo.Drawing
{
    public abstract class Shape : DraneZo.Generator.IBoundsCheckableItem
    {
        internal abstract void AppendOperators(System.Collections.Generic.List<Operator> ops);

        internal abstract DraneZo.Rectangle ToPdfRectangle();
        /// <summary>
        /// Starts as a new GraphInfo, which painting and saving read without a null check.
        /// </summary>
        private GraphInfo graphInfo = new GraphInfo();
        private TextFragment textFragment;

        protected Shape() { }

        /// <summary>Gets or sets graphInfo</summary>
        public GraphInfo GraphInfo
        {
            get { return graphInfo; }
            set
            {
                this.graphInfo = value;
            }
        }

        public TextFragment Text {
            get { return textFragment; }
            set { textFragment = value; }
        }

        internal System.Collections.Generic.List<Operator> BuildTextOperators(Page page)
        {
            OperatorCollection2 pageContentCollection = new OperatorCollection2();
            DraneZo.Text.TextBuilder textBuilder = new DraneZo.Text.TextBuilder(page, (BaseOperatorCollection)pageContentCollection);

            // Shapes without a rectangle do not support text.
            if (ToPdfRectangle() == null)
                return pageContentCollection.ToList();

            // Text is centred both horizontally and vertically in the shape's rectangle. With no
            // rectangle, the collection is returned as it was created.
            var paragraph = ShapeFactory.BuildParagraph(Text, ToPdfRectangle(), page, true, HorizontalAlignment.Center, VerticalAlignment.Center, true);

            textBuilder.AppendParagraph(paragraph);

            return pageContentCollection.ToList();
        }

        private static void SetExtGState(string gsName, Page page, Color color, System.Collections.Generic.List<Operator> operators)
        {
            // The alpha goes under gsName: ca is fill opacity and CA is stroke opacity in PDF. AIS
            // false makes the value count as opacity rather than shape.
            IPdfDictionary2 newGS = new DictionaryObject((IDataSource)page.EngineDocument.Registry.GetDataSource());
            newGS.Add(gsName, (IDocumentNode)new PdfNumber(color.A));
            newGS.Add("AIS", (IDocumentNode)new PdfBoolean(false));
            IPdfDictionary2 extGStates = null;
            if (page.Resources.GetDictionary().ContainsKey("ExtGState"))
            {
                extGStates = page.Resources.GetDictionary()["ExtGState"].GetContent();
            }
            // Covers both a missing ExtGState entry and one whose content is null; in either case
            // a new dictionary is registered in the page resources.
            if (extGStates == null)
            {
                extGStates = new DictionaryObject((IDataSource)page.EngineDocument.Registry.GetDataSource());
                page.Resources.GetDictionary().Add("ExtGState", (IDocumentNode)extGStates);
            }
            // The suffix is the number of entries already present, so with two entries the new one
            // ends in 2. The gs operator then selects that state.
            string sName = "Aspose.ExtGState" + extGStates.GetValues().Count.ToString();
            extGStates.Add(sName, (IDocumentNode)newGS);
            operators.Add(new DraneZo.Operators.GS(sName));
        }

        internal static void AddTransparency(Page page, Color fillColor, Color color, System.Collections.Generic.List<Operator> operators)
        {
            // An alpha of exactly 1 is opaque and needs no state. Every other value adds a new
            // ExtGState entry on each call.
            if (fillColor.A != 1)
                SetExtGState("ca", page, fillColor, operators);
            if (color.A != 1)
                SetExtGState("CA", page, color, operators);
        }

        protected internal virtual void ClipShading(Point start, Point end) { }

        internal void AppendPaintOperators(System.Collections.Generic.List<Operator> ops, Page page, double offsetX, double offsetY)
        {
            // A zero line width skips the whole shape, including its fill and text.
            if (this.GraphInfo.LineWidth == 0)
                return;

            System.Collections.Generic.List<Operator> shapeOps = new System.Collections.Generic.List<Operator>();

            // The path is built once and added twice, because a PDF painting operator ends the
            // current path and the stroke needs it again.
            this.AppendOperators(shapeOps);

            // Apply blending
            AddTransparency(page, GraphInfo.FillColor, GraphInfo.Color, ops);

            if (GraphInfo.FillColor.PatternColorSpace == null && GraphInfo.FillColor != Color.Empty)
            {
                this.GraphInfo.FillColor.WriteFillOperator(ops);
                ops.AddRange(shapeOps);
                ops.Add(new DraneZo.Operators.Fill());
            }
            else if (GraphInfo.FillColor.PatternColorSpace is GradientAxialShading) // Shading
            {
                // The gradient is painted through the engine page's pen, not added to ops. Its
                // function blends the first three components of StartColor and EndColor over the
                // domain 0 to 1.
                GradientAxialShading shad = GraphInfo.FillColor.PatternColorSpace as GradientAxialShading;
                var pdfPage = page.EnginePage;

                var resources = pdfPage.GetLayout().GetProperties();
                var pattern = ObjectFactory.CreateColorSpace(ColorSpaceKind.Pattern, resources);

                var function = ObjectFactory.CreateFunction((IDataSource)pdfPage, new double[] { 0, 1 }, 1, new double[] { shad.StartColor.Data[0], shad.StartColor.Data[1], shad.StartColor.Data[2] }, new double[] { shad.EndColor.Data[0], shad.EndColor.Data[1], shad.EndColor.Data[2] }, null);

                var cc = ObjectFactory.CreateColorSpace(ColorSpaceKind.DeviceRGB);

                // The points are shifted by the offsets and may be narrowed by ClipShading. The
                // painted rectangle runs from start to end, so (10,20) and (110,70) give a 100 by
                // 50 area.
                var start = new Point(offsetX + shad.Start.X, offsetY + shad.Start.Y);
                var end = new Point(offsetX + shad.End.X, offsetY + shad.End.Y);

                this.ClipShading(start, end);

                var axialShading = new PdfShadingPattern(pdfPage, cc, (IPageContent)new PdfRgbColor(255, 0, 0), function, new double[] { start.X, start.Y, end.X, end.Y });
                IPageContent shadingType = new PdfShadingPattern(pdfPage, axialShading.GetShading());

                pdfPage.GetPen().SaveState().SetFillColorSpace(pattern).SetFillPattern(shadingType).SetStrokeColorSpace(pattern).SetStrokePattern(shadingType)
                    .GetPen().BeginPath().AppendRectangle(start.X, start.Y, end.X - start.X, end.Y - start.Y).EndPath()
                    .GetPen().RestoreState().Finish(true);
            }

            this.GraphInfo.Color.WriteStrokeOperator(ops);

            // A width of 1 is the PDF default, so the operator is written only for other widths.
            // Dashes are written only when there is an array or a non-zero phase.
            if (this.GraphInfo.LineWidth != 1)
                ops.Add(new DraneZo.Operators.SetLineWidth(this.GraphInfo.LineWidth));
            if (this.GraphInfo.DashArray != null || this.GraphInfo.DashPhase != 0)
                ops.Add(new DraneZo.Operators.SetDash(this.GraphInfo.DashArray, this.GraphInfo.DashPhase));

            ops.AddRange(shapeOps);
            ops.Add(new DraneZo.Operators.Stroke());

            if (this.Text != null)
            {
                // Text operators come after the stroke, so text is drawn over the outline.
                ops.AddRange(BuildTextOperators(page));
            }
        }

        /// <summary>Save shape information in XML representation</summary>
        internal virtual void WriteXml(System.Xml.XmlTextWriter writer)
        {
            if (this.graphInfo.IsDefault())
                return;

            writer.WriteStartElement("Graph");
            this.graphInfo.Save(writer);
            writer.WriteEndElement();
        }

        /// <summary>Load shape information from XML representation</summary>
        internal virtual void Load(System.Xml.XmlReader reader)
        {
            // Reads forward and passes each Graph element to GraphInfo.Load. Any other element, or
            // an end element, ends the loop with the reader left on that node.
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        if (reader.Name == "Graph")
                            graphInfo.Load(reader);
                        else
                            return;
                        break;
                    case System.Xml.XmlNodeType.EndElement:
                        return;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Uses a ", " separator and the invariant culture. Values must format without commas for
        /// SplitFloats to split them back.
        /// </summary>
        internal string JoinFloats(float[] array)
        {
            var vs = new string[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                vs[i] = array[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return string.Join(", ", vs);
        }

        internal float[] SplitFloats(string s)
        {
            var vs = s.Split(',');
            var res = new float[vs.Length];
            for (int i = 0; i < res.Length; i++)
            {
                // Split keeps the space after each comma, which NumberStyles.Float accepts, so
                // "1.5, 2" gives 1.5 and 2. If neither parse accepts a part, Convert.ToSingle
                // throws, as it does for the one empty part an empty string gives.
                res[i] = float.TryParse(vs[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float number) ? number : System.Convert.ToSingle(vs[i]);
            }
            return res;
        }

        /// <summary>Test function to check shape bounds on page</summary>
        public virtual bool CheckBounds(double containerWidth, double containerHeight)
        {
            // Shapes that support bounds checks, such as Rectangle, override this method.
            throw new System.NotSupportedException("Method CheckBounds has not been implemented yet.");
        }
    }
}
