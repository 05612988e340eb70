/*
 * Evaluates the ShapeSheet-style formulas of a diagram shape and writes the results back into its
 * cells, builds simple rectangular geometry, and answers glue, connection and relationship queries
 * about a shape on its page. Most Update methods build a FormulaEvaluator2 over the
 * ShapeAttributeCollector they are given. They resolve the shape's own formulas first, then use
 * the master shape's formula wherever a cell's formula equals one particular string-table entry.
 * Several methods call collector.CollectAttributes or CollectTextTransform between cells, so that
 * cells resolved later are evaluated after the collector has been refreshed with the new sizes.
 * The page queries start from ownerShape and walk page.Connects, and GetPage climbs the parent
 * contexts, raising a diagram error when the shape sits under a master instead of a page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Aspose.Diagram;
using Aspose.Diagram.Manipulation;
using Color = System.Drawing.Color;

/// <summary>
/// Instance methods come in two groups. The formula updaters receive the shape to update as an
/// argument, while the page and glue queries, connector routing and UpdateShapeTreeFormulas read
/// the ownerShape field. The static helpers need no instance.
/// </summary>
internal sealed class ShapeFormulaUpdater
{
    /// <summary>
    /// Set only by the public constructor. GetPage, connector routing and every glue or connection
    /// query start from this shape, not from the shape argument those methods may also take.
    /// </summary>
    private Shape ownerShape;

    /// <summary>
    /// Because this constructor is private, code outside the class can only create an instance
    /// through the constructor that takes a shape.
    /// </summary>
    private ShapeFormulaUpdater() { }

    public ShapeFormulaUpdater(Shape shape)
    {
        // No null check is made here, so instance methods that read ownerShape need a real shape
        // to have been passed.
        this.ownerShape = shape;
    }

    /// <summary>
    /// Returns a closed rectangle in absolute coordinates, with both sides scaled by
    /// fill.ShapeShdwScaleFactor. For example, width 2, height 1 and scale 1.5 give the path (0,0),
    /// (3,0), (3,1.5), (0,1.5) and back to (0,0). The Geom goes into a new GeomCollection built
    /// with a null argument and is not added to any shape.
    /// </summary>
    public static GeomCollection BuildShadowGeometry(Fill fill, double width, double height)
    {
        Geom geomValue = null;
        double dScale = fill.ShapeShdwScaleFactor.Value;

        MoveTo from = null;
        LineTo lineToValue = null;
        LineTo lineToValue2 = null;
        LineTo lineToValue3 = null;
        LineTo lineToValue4 = null;
        GeomCollection geomcollection = new GeomCollection(null);

        geomValue = new Geom();

        // Each row is created with geomValue.adwc() as its argument. The rows are added to
        // CoordinateCol in creation order, and that order is the drawing order of the path, so
        // reordering the Add calls changes the outline.
        from = new MoveTo(geomValue.adwc());
        from.X.Value = 0.0;
        from.Y.Value = 0.0;

        lineToValue = new LineTo(geomValue.adwc());
        lineToValue.X.Value = (width * dScale);
        lineToValue.Y.Value = 0.0;

        lineToValue2 = new LineTo(geomValue.adwc());
        lineToValue2.X.Value = (width * dScale);
        lineToValue2.Y.Value = (height * dScale);

        lineToValue3 = new LineTo(geomValue.adwc());
        lineToValue3.X.Value = 0.0;
        lineToValue3.Y.Value = (height * dScale);

        // The last LineTo returns to the MoveTo point, which closes the outline. Without it the
        // rectangle would be left open on its left side.
        lineToValue4 = new LineTo(geomValue.adwc());
        lineToValue4.X.Value = 0.0;
        lineToValue4.Y.Value = 0.0;

        geomValue.CoordinateCol.Add(from);
        geomValue.CoordinateCol.Add(lineToValue);
        geomValue.CoordinateCol.Add(lineToValue2);
        geomValue.CoordinateCol.Add(lineToValue3);
        geomValue.CoordinateCol.Add(lineToValue4);

        geomcollection.Add(geomValue);

        return geomcollection;
    }

    /// <summary>
    /// Builds the same closed square path as AddRectangle but from RelMoveTo and RelLineTo rows
    /// holding only 0 and 1. In Visio's relative rows these values are fractions of the shape's
    /// width and height, so the outline covers the whole shape box.
    /// </summary>
    public static void AddUnitRectangle(double dWidth, double dHeight, Shape shape)
    {
        Geom geomValue = null;
        RelMoveTo relMoveTo = null;
        RelLineTo relLineToValue = null;
        RelLineTo relLineToValue2 = null;
        RelLineTo relLineToValue3 = null;
        RelLineTo relLineToValue4 = null;

        geomValue = new Geom();

        relMoveTo = new RelMoveTo(geomValue.adwc());
        relMoveTo.X.Value = 0.0;
        relMoveTo.Y.Value = 0.0;

        relLineToValue = new RelLineTo(geomValue.adwc());
        relLineToValue.X.Value = 1.0;
        relLineToValue.Y.Value = 0.0;

        relLineToValue2 = new RelLineTo(geomValue.adwc());
        relLineToValue2.X.Value = 1.0;
        relLineToValue2.Y.Value = 1.0;

        relLineToValue3 = new RelLineTo(geomValue.adwc());
        relLineToValue3.X.Value = 0.0;
        relLineToValue3.Y.Value = 1.0;

        relLineToValue4 = new RelLineTo(geomValue.adwc());
        relLineToValue4.X.Value = 0.0;
        relLineToValue4.Y.Value = 0.0;

        geomValue.CoordinateCol.Add(relMoveTo);
        geomValue.CoordinateCol.Add(relLineToValue);
        geomValue.CoordinateCol.Add(relLineToValue2);
        geomValue.CoordinateCol.Add(relLineToValue3);
        geomValue.CoordinateCol.Add(relLineToValue4);

        // The Geom is appended to shape.Geoms, so geometry sections the shape already has stay in
        // place and this one comes after them.
        shape.Geoms.Add(geomValue);
    }

    /// <summary>
    /// Adds a closed rectangle whose corners use width and height unscaled. For example, width 4
    /// and height 2 give (0,0), (4,0), (4,2), (0,2) and back to (0,0), appended after any existing
    /// geometry of the shape.
    /// </summary>
    public static void AddRectangle(double width, double height, Shape shape)
    {
        Geom geomValue = null;
        MoveTo from = null;
        LineTo lineToValue = null;
        LineTo lineToValue2 = null;
        LineTo lineToValue3 = null;
        LineTo lineToValue4 = null;

        geomValue = new Geom();

        from = new MoveTo(geomValue.adwc());
        from.X.Value = 0.0;
        from.Y.Value = 0.0;

        lineToValue = new LineTo(geomValue.adwc());
        lineToValue.X.Value = width;
        lineToValue.Y.Value = 0.0;

        lineToValue2 = new LineTo(geomValue.adwc());
        lineToValue2.X.Value = width;
        lineToValue2.Y.Value = height;

        lineToValue3 = new LineTo(geomValue.adwc());
        lineToValue3.X.Value = 0.0;
        lineToValue3.Y.Value = height;

        lineToValue4 = new LineTo(geomValue.adwc());
        lineToValue4.X.Value = 0.0;
        lineToValue4.Y.Value = 0.0;

        geomValue.CoordinateCol.Add(from);
        geomValue.CoordinateCol.Add(lineToValue);
        geomValue.CoordinateCol.Add(lineToValue2);
        geomValue.CoordinateCol.Add(lineToValue3);
        geomValue.CoordinateCol.Add(lineToValue4);

        shape.Geoms.Add(geomValue);
    }

    /// <summary>
    /// Runs two passes over the XForm cells in this order: Width, Height, PinX, PinY, LocPinX,
    /// LocPinY and Angle. The first pass resolves each cell's own formula, skipping cells for which
    /// Ufe.agcl() returns true. The second pass re-evaluates cells whose formula equals a fixed
    /// string-table entry, using the master shape's formula. Width and height come before the pins
    /// so that the collector can be refreshed with the new size first.
    /// </summary>
    public void UpdateXFormFormulas(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
    {
        FormulaEvaluator2 geometryCalculator = new FormulaEvaluator2(collector);
        string formula = string.Empty;
        if ((shape != null) && (shape.XForm != null))
        {
            if (!shape.XForm.Width.Ufe.agcl())
            {
                formula = shape.XForm.Width.Ufe.F;
                // The width formula is searched for a fixed token. When the local formula lacks it
                // and a master exists, the master's width formula is searched instead and becomes
                // the formula in use. From then on, position is an index into that master formula,
                // which is why the formula is passed to ApplyWidthFormulaReference alongside it.
                int position = formula.IndexOf(StringTable.GetString2(-231465139));
                if ((position == -1) && (shape.MasterShape != null))
                {
                    position = shape.MasterShape.XForm.Width.Ufe.F.IndexOf(StringTable.GetString2(-231465139));
                    formula = shape.MasterShape.XForm.Width.Ufe.F;
                }
                // When the token is found, the width comes from measured text through
                // ApplyWidthFormulaReference. Otherwise the formula is resolved numerically, with
                // the current width passed to ResolveNumber as its second argument.
                if (position != -1)
                    this.ApplyWidthFormulaReference(shape, position, collector, formula);
                else
                {
                    shape.XForm.Width.Value = geometryCalculator.ResolveNumber(shape.XForm.Width.Ufe, shape.XForm.Width.Value);
                    // The collector is refreshed right after the width changes, before the height
                    // and the pins are resolved by the evaluator built on this same collector.
                    collector.CollectAttributes();
                }
            }

            if (!shape.XForm.Height.Ufe.agcl())
            {
                // The height uses its own token. Unlike the width, it only looks at the shape's
                // own height formula and never at the master's.
                int position = shape.XForm.Height.Ufe.F.IndexOf(StringTable.GetString2(-231465092));
                if (position != -1)
                    this.ApplyHeightFormulaReference(shape, position, collector);
                else
                {
                    shape.XForm.Height.Value = geometryCalculator.ResolveNumber(shape.XForm.Height.Ufe, shape.XForm.Height.Value);
                    collector.CollectAttributes();
                }
            }

            // The pin, local-pin and angle cells are resolved only after the size cells and the
            // collector refreshes above.
            if (!shape.XForm.PinX.Ufe.agcl())
                shape.XForm.PinX.Value = geometryCalculator.ResolveNumber(shape.XForm.PinX.Ufe, shape.XForm.PinX.Value);

            if (!shape.XForm.PinY.Ufe.agcl())
                shape.XForm.PinY.Value = geometryCalculator.ResolveNumber(shape.XForm.PinY.Ufe, shape.XForm.PinY.Value);

            if (!shape.XForm.LocPinX.Ufe.agcl())
                shape.XForm.LocPinX.Value = geometryCalculator.ResolveNumber(shape.XForm.LocPinX.Ufe, shape.XForm.LocPinX.Value);

            if (!shape.XForm.LocPinY.Ufe.agcl())
                shape.XForm.LocPinY.Value = geometryCalculator.ResolveNumber(shape.XForm.LocPinY.Ufe, shape.XForm.LocPinY.Value);

            if (!shape.XForm.Angle.Ufe.agcl())
                shape.XForm.Angle.Value = geometryCalculator.ResolveNumber(shape.XForm.Angle.Ufe, shape.XForm.Angle.Value);
        }

        // Second pass. A cell is re-evaluated from the master only when its own formula equals the
        // string-table entry and a master exists. Width and height are skipped when the master's
        // formula holds the text-measurement token, so a size already derived from text in the
        // first pass is not replaced.
        if ((shape != null) && (shape.XForm != null))
        {
            if ((shape.XForm.Width.Ufe.F == StringTable.GetString2(-231420791)) && (shape.MasterShape != null) && (shape.MasterShape.XForm.Width.Ufe.F.IndexOf(StringTable.GetString2(-231465139)) == -1))
                shape.XForm.Width.Value = geometryCalculator.ResolveNumber(shape.MasterShape.XForm.Width.Ufe, shape.XForm.Width.Value);

            if ((shape.XForm.Height.Ufe.F == StringTable.GetString2(-231420791)) && (shape.MasterShape != null) && (shape.MasterShape.XForm.Height.Ufe.F.IndexOf(StringTable.GetString2(-231465092)) == -1))
                shape.XForm.Height.Value = geometryCalculator.ResolveNumber(shape.MasterShape.XForm.Height.Ufe, shape.XForm.Height.Value);

            // Refreshes the collector between the inherited size cells and the inherited pin
            // cells, keeping the same size-before-pins order as the first pass.
            collector.CollectAttributes();

            if ((shape.XForm.PinX.Ufe.F == StringTable.GetString2(-231420791)) && (shape.MasterShape != null))
                shape.XForm.PinX.Value = geometryCalculator.ResolveNumber(shape.MasterShape.XForm.PinX.Ufe, shape.XForm.PinX.Value);

            if ((shape.XForm.PinY.Ufe.F == StringTable.GetString2(-231420791)) && (shape.MasterShape != null))
                shape.XForm.PinY.Value = geometryCalculator.ResolveNumber(shape.MasterShape.XForm.PinY.Ufe, shape.XForm.PinY.Value);

            if ((shape.XForm.LocPinX.Ufe.F == StringTable.GetString2(-231420791)) && (shape.MasterShape != null))
                shape.XForm.LocPinX.Value = geometryCalculator.ResolveNumber(shape.MasterShape.XForm.LocPinX.Ufe, shape.XForm.LocPinX.Value);

            if ((shape.XForm.LocPinY.Ufe.F == StringTable.GetString2(-231420791)) && (shape.MasterShape != null))
                shape.XForm.LocPinY.Value = geometryCalculator.ResolveNumber(shape.MasterShape.XForm.LocPinY.Ufe, shape.XForm.LocPinY.Value);

            if ((shape.XForm.Angle.Ufe.F == StringTable.GetString2(-231420791)) && (shape.MasterShape != null))
                shape.XForm.Angle.Value = geometryCalculator.ResolveNumber(shape.MasterShape.XForm.Angle.Ufe, shape.XForm.Angle.Value);
        }
    }

    /// <summary>
    /// Resolves the 1-D endpoint cells BeginX, EndX, BeginY and EndY in two passes: first from
    /// their own formulas, then from the master's formula for cells whose formula equals the
    /// string-table entry. Unlike UpdateXFormFormulas, the collector is refreshed only once, at the
    /// end.
    /// </summary>
    public void UpdateXForm1DFormulas(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
    {
        FormulaEvaluator2 geometryCalculator = new FormulaEvaluator2(collector);

        if ((shape != null) && (shape.XForm1D != null))
        {
            if (!shape.XForm1D.BeginX.Ufe.agcl())
                shape.XForm1D.BeginX.Value = geometryCalculator.ResolveNumber(shape.XForm1D.BeginX.Ufe, shape.XForm1D.BeginX.Value);

            if (!shape.XForm1D.EndX.Ufe.agcl())
                shape.XForm1D.EndX.Value = geometryCalculator.ResolveNumber(shape.XForm1D.EndX.Ufe, shape.XForm1D.EndX.Value);

            if (!shape.XForm1D.BeginY.Ufe.agcl())
                shape.XForm1D.BeginY.Value = geometryCalculator.ResolveNumber(shape.XForm1D.BeginY.Ufe, shape.XForm1D.BeginY.Value);

            if (!shape.XForm1D.EndY.Ufe.agcl())
                shape.XForm1D.EndY.Value = geometryCalculator.ResolveNumber(shape.XForm1D.EndY.Ufe, shape.XForm1D.EndY.Value);
        }

        if ((shape != null) && (shape.XForm1D != null))
        {
            if ((shape.XForm1D.BeginX.Ufe.F == StringTable.GetString2(-231420791)) && (shape.MasterShape != null))
                shape.XForm1D.BeginX.Value = geometryCalculator.ResolveNumber(shape.MasterShape.XForm1D.BeginX.Ufe, shape.XForm1D.BeginX.Value);

            if ((shape.XForm1D.EndX.Ufe.F == StringTable.GetString2(-231420791)) && (shape.MasterShape != null))
                shape.XForm1D.EndX.Value = geometryCalculator.ResolveNumber(shape.MasterShape.XForm1D.EndX.Ufe, shape.XForm1D.EndX.Value);

            if ((shape.XForm1D.BeginY.Ufe.F == StringTable.GetString2(-231420791)) && (shape.MasterShape != null))
                shape.XForm1D.BeginY.Value = geometryCalculator.ResolveNumber(shape.MasterShape.XForm1D.BeginY.Ufe, shape.XForm1D.BeginY.Value);

            if ((shape.XForm1D.EndY.Ufe.F == StringTable.GetString2(-231420791)) && (shape.MasterShape != null))
            {
                shape.XForm1D.EndY.Value = geometryCalculator.ResolveNumber(shape.MasterShape.XForm1D.EndY.Ufe, shape.XForm1D.EndY.Value);

                // Special case for EndY taken from the master. If the master's EndY formula
                // contains a given token, and both the shape's height and BeginY are negative, the
                // resolved EndY is divided by 1.45. For example, an EndY of -2.9 becomes -2.0.
                // This reads shape.XForm, so it needs the 2-D transform as well as XForm1D.
                if (shape.MasterShape.XForm1D.EndY.Ufe.F.IndexOf(StringTable.GetString2(-231364299)) != -1 && shape.XForm.Height.Value < 0 && shape.XForm1D.BeginY.Value < 0)
                    shape.XForm1D.EndY.Value = shape.XForm1D.EndY.Value / 1.45;
            }
        }

        // Runs on every call, including when shape or XForm1D is null and no cell was touched.
        collector.CollectAttributes();
    }

    /// <summary>
    /// Parses the reference that starts at position in formula. The character at offset 9 of the
    /// reference must equal a string-table entry. FindClosingParen then gives the end of the
    /// argument list, which starts at offset 10 and is split on commas. Three forms are accepted:
    /// two arguments whose first names another shape by id, two arguments whose first equals the
    /// token, or a single argument equal to the token. Any other form leaves the width unchanged. A
    /// reference shorter than ten characters makes Substring throw.
    /// </summary>
    public void ApplyWidthFormulaReference(Aspose.Diagram.Shape shape, int position, ShapeAttributeCollector collector, string formula)
    {
        string[] parameters = null;
        // This view of the shape itself is created before any argument check. Only the two
        // branches that measure the shape's own text use it.
        ShapeView textView = new ShapeView(shape, shape.Page, false);
        string reference = formula.Substring(position, formula.Length - position);

        if (reference.Substring(9, 1) == StringTable.GetString2(-231417474))
        {
            int closeIndex = FormulaEvaluator2.FindClosingParen(reference, 9);
            string arguments = reference.Substring(10, closeIndex - 10);

            parameters = arguments.Split(new char[] { ',' });
            if ((parameters.Length == 2) && (parameters[0].IndexOf(StringTable.GetString2(-231451274)) != -1))
            {
                if (parameters[0].StartsWith(StringTable.GetString2(-231414072)))
                {
                    // The first six characters of the argument are dropped, and the id is the text
                    // before the bangIndex delimiter. For example, if the rest of the argument is
                    // "12" followed by that delimiter, idText is "12" and shapeId is 12.
                    // GetShapeIncludingChild also searches shapes nested in groups.
                    string sheetReference = parameters[0].Substring(6);
                    int bangIndex = sheetReference.IndexOf(StringTable.GetString2(-231362135));
                    if (bangIndex != -1)
                    {
                        string idText = sheetReference.Substring(0, bangIndex);
                        if (DataConversionHelper.IsNumericString(idText))
                        {
                            int shapeId = (int)DataConversionHelper.ParseInvariantDouble(idText);
                            // With no page the method falls through without changing the width or
                            // refreshing the collector.
                            if (shape.Page != null)
                            {
                                // The width is measured from the text of the referenced shape.
                                Shape refShape = shape.Page.Shapes.GetShapeIncludingChild(shapeId);

                                this.SetWidthFromTextMargins(new ShapeView(refShape, shape.Page, false), shape);
                                collector.CollectAttributes();
                                return;
                            }
                        }
                    }
                }
                else if (parameters[0] == StringTable.GetString2(-231451274))
                {
                    this.SetWidthFromTextMargins(textView, shape);
                    collector.CollectAttributes();
                    return;
                }
            }
            else if ((parameters.Length == 1) && (parameters[0] == StringTable.GetString2(-231451274)))
            {
                this.SetWidthFromTextMargins(textView, shape);
                collector.CollectAttributes();
            }
        }
    }

    /// <summary>
    /// Sets the shape's width from its text. The starting value is the left margin plus the right
    /// margin plus 0.025. Each margin is the text block value divided by the page scale, or
    /// 0.055555556 when the cell is default, so two default margins start the width at about
    /// 0.1361. The width of each rendered text run is then added on top.
    /// </summary>
    public void SetWidthFromTextMargins(ShapeView textView, Aspose.Diagram.Shape shape)
    {
        string longestLine, accumulated;
        string longestRun;
        int i, startIndex = 0;
        TextBlock textBlock = textView.GetTextBlock();
        float leftMargin;
        float rightMargin;

        leftMargin = !textBlock.LeftMargin.IsDefault ? (float)textBlock.LeftMargin.Value / textView.GetPageScale() : 0.055555556f;
        rightMargin = !textBlock.RightMargin.IsDefault ? (float)textBlock.RightMargin.Value / textView.GetPageScale() : 0.055555556f;
        shape.XForm.Width.Value = leftMargin + rightMargin + 0.025f;

        // BuildDrawing splits the text into runs, which runBuilder.mrv() then lists. The run
        // widths added below come from this rendering, while the line lengths come from the plain
        // string read next.
        TextShapeRenderer rtfDomReader = new TextShapeRenderer(textView, 96f, 1.0, null, null);
        rtfDomReader.BuildDrawing(textView.GetText());

        string text = textView.GetText().Value.advm();
        longestLine = string.Empty;
        longestRun = string.Empty;
        accumulated = string.Empty;

        // Multi-line text is handled in this branch, which always returns. Single-line text goes
        // to the loop at the end of the method.
        if (text.IndexOf('\n') != -1)
        {
            string[] lines = text.Split('\n');

            foreach (string line in lines)
            {
                if (line.Length > longestLine.Length)
                    longestLine = line;
            }

            // Only a strictly longer run replaces the current longest, so on a tie the first run
            // keeps startIndex.
            for (i = 0; i < rtfDomReader.runBuilder.mrv().Count; i++)
            {
                TextShape run = rtfDomReader.runBuilder.mrv()[i];
                if (run.GetText().Length > longestRun.Length)
                {
                    longestRun = run.GetText();
                    startIndex = i;
                }
            }

            // When the shape has fields, accumulation starts from the first run, and the early
            // stop below is disabled.
            if (shape.Fields.Count > 0)
                startIndex = 0;

            for (i = startIndex; i < rtfDomReader.runBuilder.mrv().Count; i++)
            {
                TextShape run = rtfDomReader.runBuilder.mrv()[i];
                accumulated += run.GetText();

                // Stops once the accumulated run text is longer than the longest line. For
                // example, with lines "ab" and "abcd" and runs "abc" and "de" starting at 0: after
                // "abc" the length is 3, which is not more than 4, so its width is added; after
                // "de" the length is 5, so the method returns and only the first run's width
                // counts.
                if ((longestLine.Length > 0) && (accumulated.Length > longestLine.Length) && (shape.Fields.Count == 0))
                    return;

                shape.XForm.Width.Value += run.GetSize().Width;
            }
            return;
        }

        // On this path longestLine is still empty, so the length test never fires and the width of
        // every run is added.
        foreach (TextShape run in rtfDomReader.runBuilder.mrv())
        {
            accumulated += run.GetText();

            if ((longestLine.Length > 0) && (accumulated.Length > longestLine.Length))
                return;

            shape.XForm.Width.Value += run.GetSize().Width;
        }
    }

    /// <summary>
    /// Mirrors ApplyWidthFormulaReference for the height, with the argument delimiter at offset 10
    /// and the arguments from offset 11. It reads the shape's own height formula and has no
    /// single-argument form. The collector is refreshed only when a height was actually set from
    /// text.
    /// </summary>
    public void ApplyHeightFormulaReference(Aspose.Diagram.Shape shape, int position, ShapeAttributeCollector collector)
    {
        string[] parameters = null;
        string reference = shape.XForm.Height.Ufe.F.Substring(position, shape.XForm.Height.Ufe.F.Length - position);

        if (reference.Substring(10, 1) == StringTable.GetString2(-231417474))
        {
            int closeIndex = FormulaEvaluator2.FindClosingParen(reference, 10);
            string arguments = reference.Substring(11, closeIndex - 11);

            parameters = arguments.Split(new char[] { ',' });
            if ((parameters.Length == 2) && (parameters[0].IndexOf(StringTable.GetString2(-231451274)) != -1))
            {
                if (parameters[0].StartsWith(StringTable.GetString2(-231414072)))
                {
                    string sheetReference = parameters[0].Substring(6);
                    int bangIndex = sheetReference.IndexOf(StringTable.GetString2(-231362135));
                    if (bangIndex != -1)
                    {
                        string idText = sheetReference.Substring(0, bangIndex);
                        if (DataConversionHelper.IsNumericString(idText))
                        {
                            int shapeId = (int)DataConversionHelper.ParseInvariantDouble(idText);
                            if (shape.Page != null)
                            {
                                Shape refShape = shape.Page.Shapes.GetShapeIncludingChild(shapeId);
                                ShapeView textView = new ShapeView(refShape, shape.Page, false);
                                this.SetHeightFromTextMargins(textView, shape);
                                collector.CollectAttributes();
                                return;
                            }
                        }
                    }
                }
                else if (parameters[0] == StringTable.GetString2(-231451274))
                {
                    ShapeView textView = new ShapeView(shape, shape.Page, false);
                    this.SetHeightFromTextMargins(textView, shape);
                    collector.CollectAttributes();
                }
            }
        }
    }

    /// <summary>
    /// Returns the text height and stores it in the collector, under one fixed key and under a key
    /// built from the shape ID between two string-table parts. The result is 0 when the view has no
    /// text, when the plain text is empty, or when it equals a string-table entry; no value is
    /// stored in those cases. Otherwise it is the top margin plus the bottom margin, plus 1.2 times
    /// yeq() for each run. For example, default margins (0.1111 together) and two runs with yeq()
    /// of 0.1667 give about 0.5111.
    /// </summary>
    public double ComputeTextHeight(ShapeView textView, Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
    {
        double dHeightText = 0.0;
        if (textView.GetText() != null)
        {
            string txText = textView.GetShape().GetPureText();
            if (txText.Length > 0 && txText != StringTable.GetString2(-231431176))
            {
                TextBlock text = textView.GetTextBlock();

                float topMargin = !text.TopMargin.IsDefault ? (float)text.TopMargin.Value / textView.GetPageScale() : 0.055555556f;
                float bottomMargin = !text.BottomMargin.IsDefault ? (float)text.BottomMargin.Value / textView.GetPageScale() : 0.055555556f;

                if (topMargin == 0 && bottomMargin == 0)
                    dHeightText = 0.0;
                else dHeightText = topMargin + bottomMargin;

                TextShapeRenderer rtfDomReader = new TextShapeRenderer(textView, 96f, 1.0, null, null);
                rtfDomReader.BuildDrawing(textView.GetText());

                foreach (TextShape run in rtfDomReader.runBuilder.mrv())
                {
                    dHeightText += run.GetTextStyle().yeq() * 1.2;
                }

                collector.SetValue(StringTable.GetString2(-231364125), dHeightText);
                collector.SetValue(StringTable.GetString2(-231364157) + shape.ID + StringTable.GetString2(-231364181), dHeightText);
            }
        }

        return dHeightText;
    }

    /// <summary>
    /// Writes the text height straight into the shape's Height cell. The margins are taken as in
    /// ComputeTextHeight, but each run adds yeq() plus 1.55e-05 rather than 1.2 times yeq(). There
    /// is no empty-text check and nothing is stored in the collector. For example, margins of
    /// 0.1111 and two runs of 0.1667 give about 0.4445.
    /// </summary>
    public void SetHeightFromTextMargins(ShapeView textView, Aspose.Diagram.Shape shape)
    {
        TextBlock textBlock = textView.GetTextBlock();
        float topMargin   = !textBlock.TopMargin.IsDefault ? (float)textBlock.TopMargin.Value / textView.GetPageScale() : 0.055555556f;
        float bottomMargin = !textBlock.BottomMargin.IsDefault ? (float)textBlock.BottomMargin.Value / textView.GetPageScale() : 0.055555556f;

        if (topMargin == 0 && bottomMargin == 0)
            shape.XForm.Height.Value = 0.0;
        else shape.XForm.Height.Value = topMargin + bottomMargin;

        TextShapeRenderer rtfDomReader = new TextShapeRenderer(textView, 96f, 1.0, null, null);
        rtfDomReader.BuildDrawing(textView.GetText());

        foreach (TextShape run in rtfDomReader.runBuilder.mrv())
        {
            shape.XForm.Height.Value += run.GetTextStyle().yeq() + 1.55e-05f;
        }
    }

    /// <summary>
    /// Does nothing while the Line section is default. The LineColor cell is only rewritten when
    /// its formula contains a given token followed by a delimited list of exactly three
    /// comma-separated values. LinePattern is resolved numerically and cast back to
    /// LinePatternValue.
    /// </summary>
    public void UpdateLineFormats(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
    {
        if (!shape.Line.IsDefault)
        {
            string[] parameters;
            string colorFormula;
            int openIndex, closeIndex;

            FormulaEvaluator2 geometryCalculator = new FormulaEvaluator2(collector);

            if (!shape.Line.LineColor.IsDefault)
            {
                openIndex = shape.Line.LineColor.Ufe.F.IndexOf(StringTable.GetString2(-231423650));
                if (openIndex != -1)
                {
                    // The delimiters are searched from the token onward. closeIndex is the first
                    // closing delimiter after that point, so the first three values inside it are
                    // what gets parsed.
                    colorFormula = shape.Line.LineColor.Ufe.F.Substring(openIndex);
                    openIndex = colorFormula.IndexOf(StringTable.GetString2(-231417474));
                    closeIndex = colorFormula.IndexOf(StringTable.GetString2(-231417482));

                    string arguments = colorFormula.Substring(openIndex + 1, closeIndex - openIndex - 1);

                    parameters = arguments.Split(new char[] { ',' });
                    // The three values are read as red, green and blue; for example "255,0,128"
                    // gives Color.FromArgb(255, 0, 128), formatted as an HTML colour.
                    // Color.FromArgb throws for a component outside 0 to 255.
                    if (parameters.Length == 3)
                        shape.Line.LineColor.Value = DiagramValueConverter.FormatHtmlColor(Color.FromArgb(ValueFormatter.ParseIntStrict(parameters[0]), ValueFormatter.ParseIntStrict(parameters[1]), ValueFormatter.ParseIntStrict(parameters[2])));
                }
            }

            // The evaluated double is converted to the enum by an explicit cast, which drops any
            // fraction; 2.7 becomes pattern 2.
            if (!shape.Line.LinePattern.IsDefault)
                shape.Line.LinePattern.Value = (LinePatternValue)geometryCalculator.ResolveNumber(shape.Line.LinePattern.Ufe, (double)(int)shape.Line.LinePattern.Value);
        }
    }

    /// <summary>
    /// Acts only when the master has a Foreign section whose ImgOffsetX agcl() is false. The
    /// shape's image size and offset are then evaluated from the master's formulas and written into
    /// the shape's own Foreign cells, which must exist. The collector is refreshed between size and
    /// offset so the offsets are resolved after the new image size.
    /// </summary>
    public void UpdateForeignImageFormulas(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
    {
        FormulaEvaluator2 evaluator = new FormulaEvaluator2(collector);
        if (shape.MasterShape != null && shape.MasterShape.Foreign != null && !shape.MasterShape.Foreign.ImgOffsetX.Ufe.agcl())
        {
            shape.Foreign.ImgWidth.Value = evaluator.ResolveNumber(shape.MasterShape.Foreign.ImgWidth.Ufe, shape.Foreign.ImgWidth.Value);
            shape.Foreign.ImgHeight.Value = evaluator.ResolveNumber(shape.MasterShape.Foreign.ImgHeight.Ufe, shape.Foreign.ImgHeight.Value);
            collector.CollectAttributes();
            shape.Foreign.ImgOffsetX.Value = evaluator.ResolveNumber(shape.MasterShape.Foreign.ImgOffsetX.Ufe, shape.Foreign.ImgOffsetX.Value);
            shape.Foreign.ImgOffsetY.Value = evaluator.ResolveNumber(shape.MasterShape.Foreign.ImgOffsetY.Ufe, shape.Foreign.ImgOffsetY.Value);
        }
    }

    /// <summary>
    /// Evaluates connection points. A shape without connection rows first gets one new Connection
    /// per master row, with each value evaluated from the master's formula. SetInheritedFormulas
    /// runs on a cell only when its evaluated value differs from the master's. Every row, copied or
    /// existing, is then resolved again: from its own formula, or from the row that adbz returns
    /// for its IX on the master when its formula equals the string-table entry.
    /// </summary>
    public void UpdateConnectionFormulas(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
    {
        Connection conn = null;
        FormulaEvaluator2 geometryCalculator = new FormulaEvaluator2(collector);

        if (shape.Connections == null || shape.Connections.Count == 0)
        {
            if (shape.MasterShape != null && shape.MasterShape.Connections != null && shape.MasterShape.Connections.Count > 0)
            {
                foreach (Connection connection in shape.MasterShape.Connections)
                {
                    conn = new Connection(shape.afny());
                    if (!connection.X.Ufe.agcl())
                    {
                        conn.X.Value = geometryCalculator.ResolveNumber(connection.X.Ufe, connection.X.Value);
                        if (conn.X.Value != connection.X.Value)
                            FormulasHelper.SetInheritedFormulas(conn.X);
                    }

                    if (!connection.Y.Ufe.agcl())
                    {
                        conn.Y.Value = geometryCalculator.ResolveNumber(connection.Y.Ufe, connection.Y.Value);
                        if (conn.Y.Value != connection.Y.Value)
                            FormulasHelper.SetInheritedFormulas(conn.Y);
                    }

                    shape.Connections.Add(conn);
                }
            }
        }

        {
            Connection connMaster = null;
            if (shape.Connections != null)
            {
                foreach (Connection connection in shape.Connections)
                {
                    if (shape.MasterShape != null && shape.MasterShape.Connections != null)
                        connMaster = shape.MasterShape.Connections.adbz(connection.IX);

                    if (!connection.X.Ufe.agcl())
                        connection.X.Value = geometryCalculator.ResolveNumber(connection.X.Ufe, connection.X.Value);
                    else if (connection.X.Ufe.F == StringTable.GetString2(-231420791) && shape.MasterShape != null && connMaster != null)
                        connection.X.Value = geometryCalculator.ResolveNumber(connMaster.X.Ufe, connection.X.Value);

                    if (!connection.Y.Ufe.agcl())
                        connection.Y.Value = geometryCalculator.ResolveNumber(connection.Y.Ufe, connection.Y.Value);
                    else if (connection.Y.Ufe.F == StringTable.GetString2(-231420791) && shape.MasterShape != null && connMaster != null)
                        connection.Y.Value = geometryCalculator.ResolveNumber(connMaster.Y.Ufe, connection.Y.Value);
                }
            }
        }
    }

    /// <summary>
    /// Resolves user-defined cells. When the shape has no user rows, numeric, non-colour master
    /// rows whose Ufev agco() is false are re-evaluated and written back into the master's own User
    /// objects, and no rows are added to the shape. The shape's own rows are then resolved in turn.
    /// </summary>
    public void UpdateUserFormulas(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
    {
        FormulaEvaluator2 geometryCalculator = new FormulaEvaluator2(collector);

        if (shape.MasterShape != null)
        {
            if (shape.Users == null || shape.Users.Count == 0)
            {
                if (shape.MasterShape.Users != null)
                {
                    foreach (User user in shape.MasterShape.Users)
                    {
                        if (!user.Value.Ufev.agco() && DataConversionHelper.IsNumericString(user.Value.Val) && user.Value.Ufev.Unit != MeasureConst.COLOR)
                        {
                            user.Value.Val = DataConversionHelper.DoubleToInvariantString(geometryCalculator.ResolveNumber(user.Value.Ufev, DataConversionHelper.ParseInvariantDouble(user.Value.Val)));
                            FormulasHelper.SetInheritedFormulas(user.Value);
                        }
                    }
                }
            }
        }

        if (shape.Users != null)
        {
            foreach (User user in shape.Users)
            {
                UnitFormulaErr ufe = user.Value.Ufev;
                if (!ufe.agco())
                {
                    // Numeric values take the master row that agdf returns for the user name when
                    // the formula equals the string-table entry, and their own formula otherwise.
                    // Non-numeric values go through ResolveText. An empty text result falls back
                    // to the formatted number from ResolveNumber with 0.0.
                    if (DataConversionHelper.IsNumericString(user.Value.Val))
                    {
                        if (ufe.F == StringTable.GetString2(-231420791) && shape.MasterShape != null)
                        {
                            User userMaster = shape.MasterShape.Users.agdf(user.Name);
                            if (userMaster != null)
                                user.Value.Val = DataConversionHelper.DoubleToInvariantString(geometryCalculator.ResolveNumber(userMaster.Value.Ufev, DataConversionHelper.ParseInvariantDouble(user.Value.Val)));
                        }
                        else
                            user.Value.Val = DataConversionHelper.DoubleToInvariantString(geometryCalculator.ResolveNumber(ufe, DataConversionHelper.ParseInvariantDouble(user.Value.Val)));
                    }
                    else if (ufe.F != StringTable.GetString2(-231420791))
                    {
                        string str = geometryCalculator.ResolveText(shape, ufe);
                        if (str.Length > 0)
                            user.Value.Val = str;
                        else user.Value.Val = DiagramValueConverter.FormatInvariantNumber(geometryCalculator.ResolveNumber(ufe, 0.0));
                    }
                }
                else if (ufe.F == StringTable.GetString2(-231420791) && shape.MasterShape != null)
                {
                    User userMaster = shape.MasterShape.Users.agdf(user.Name);
                    if (userMaster != null)
                        user.Value.Val = DataConversionHelper.DoubleToInvariantString(geometryCalculator.ResolveNumber(userMaster.Value.Ufev, DataConversionHelper.ParseInvariantDouble(user.Value.Val)));
                }
            }
        }

        collector.CollectAttributes();
    }

    /// <summary>
    /// Resolves text fields. If the shape has fields, each one with a real formula is resolved as
    /// text, while one whose formula equals the string-table entry takes the formula of the master
    /// field that adsc returns for its IX. That branch reads shape.MasterShape without a null
    /// check. Otherwise, string fields are built from the master's fields.
    /// </summary>
    public void UpdateFieldFormulas(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
    {
        FormulaEvaluator2 geometryCalculator = new FormulaEvaluator2(collector);

        string value = string.Empty;
        Field field;

        int index = 0;
        if (shape.Fields != null && shape.Fields.Count > 0)
        {
            foreach (Field field2 in shape.Fields)
            {
                if (!field2.Value.Ufev.agco() && field2.Value.Ufev.F != StringTable.GetString2(-231420791) && field2.Value.Ufev.F.Length > 0)
                {
                    value = geometryCalculator.ResolveText(shape, field2.Value.Ufev);
                    field2.Value.Val = value;
                }
                else if (!field2.Value.Ufev.agco() && field2.Value.Ufev.F == StringTable.GetString2(-231420791))
                {
                    Field field3 = shape.MasterShape.Fields.adsc(field2.IX);
                    if (field3 != null)
                    {
                        value = geometryCalculator.ResolveText(shape, field3.Value.Ufev);
                        field2.Value.Val = value;
                    }
                }
            }
        }
        else if ((shape.MasterShape != null) && (shape.MasterShape.Fields != null))
        {
            foreach (Field field2 in shape.MasterShape.Fields)
            {
                if (!field2.Value.Ufev.agco())
                {
                    value = geometryCalculator.ResolveText(shape, field2.Value.Ufev);
                    // Any field that adsc returns for the master field's IX is removed before the
                    // new one is added. The new field's IX comes from a counter starting at 0, so
                    // master fields with IX 3 and 5 become fields with IX 0 and 1.
                    Field field3 = shape.Fields.adsc(field2.IX);
                    if (field3 != null)
                        shape.Fields.Remove(field3);

                    field = new Field(shape.afny());
                    field.Type.Value = TypeFieldValue.String;
                    field.Value.Val = value;
                    field.Value.Ufev.Unit = MeasureConst.STR;
                    field.Value.Ufev.V = value;
                    field.IX = index++;
                    // Setting the formula to the string-table entry marks the new field the same
                    // way as the master-linked fields handled in the first branch.
                    field.Value.Ufev.F = StringTable.GetString2(-231420791);
                    shape.Fields.Add(field);
                }
            }
        }
    }

    /// <summary>
    /// Rewrites custom property values by unit. Boolean properties compare the upper-cased formula
    /// with a string-table entry and store one of two entries. Currency properties cut the amount
    /// out of the formula text. Other properties whose formula starts with a given entry can have
    /// that formula rebuilt around an option index.
    /// </summary>
    public void UpdatePropFormulas(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
    {
        if (shape.Props != null)
        {
            FormulaEvaluator2 geometryCalculator = new FormulaEvaluator2(collector);

            foreach (Prop prop in shape.Props)
            {
                if (!prop.Value.Ufev.agco())
                {
                    if (prop.Value.Ufev.Unit == MeasureConst.BOOL)
                    {
                        if (prop.Value.Ufev.F != string.Empty)
                            prop.Value.Val = prop.Value.Ufev.F.ToUpper() == StringTable.GetString2(-231453494) ? StringTable.GetString2(-231419467) : StringTable.GetString2(-231417702);
                    }
                    else if (prop.Value.Ufev.Unit == MeasureConst.CY)
                    {
                        string currencyFormula = prop.Value.Ufev.F;
                        if (currencyFormula != string.Empty)
                        {
                            // With a comma, the value is the text from index 3 up to the comma; a
                            // comma at index 8 gives characters 3 to 7. Without a comma, one
                            // trailing character is dropped, and either 3 or 4 leading characters
                            // are dropped depending on a string-table prefix. A 10-character
                            // formula without the prefix yields characters 3 to 8.
                            int commaIndex = currencyFormula.IndexOf(',');
                            if (commaIndex != -1)
                                prop.Value.Val = currencyFormula.Substring(3, commaIndex - 3);
                            else prop.Value.Val = currencyFormula.StartsWith(StringTable.GetString2(-231430862)) ? currencyFormula.Substring(4, currencyFormula.Length - 5) : currencyFormula.Substring(3, currencyFormula.Length - 4);
                        }
                    }
                    else
                    {
                        string propFormula = prop.Value.Ufev.F;
                        if (propFormula != string.Empty && propFormula.StartsWith(StringTable.GetString2(-231447372)))
                        {
                            int commaPos = propFormula.IndexOf(',');
                            int parenPos = propFormula.IndexOf('(');
                            if (commaPos != -1 && parenPos != -1)
                            {
                                // The reference is the text after the first comma minus its last
                                // character, split on '.'. parts[1] and parts[2] are read
                                // directly, so the reference must have at least three parts.
                                string reference = propFormula.Substring(commaPos + 1, propFormula.Length - commaPos - 2);
                                string[] parts = reference.Split(new char[] { '.' });
                                if (parts[0] == StringTable.GetString2(-231413195))
                                {
                                    Prop propRef = shape.InheritProps.aexg(parts[1]);
                                    if (propRef != null && parts[2] == StringTable.GetString2(-231412643))
                                    {
                                        // The referenced property's Format is split on ';'. The
                                        // loop does not break, so if the current value appears
                                        // more than once, the last matching index is written. With
                                        // Format "Low;Mid;High" and value "Mid", index 1 is placed
                                        // between the two string-table parts.
                                        string[] formatOptions = propRef.Format.Value.Split(new char[] { ';' });
                                        for (int i2 = 0; i2 < formatOptions.Length; i2++)
                                        {
                                            string option = formatOptions[i2];
                                            if (option == prop.Value.Val)
                                                prop.Value.Ufev.F = StringTable.GetString2(-231364175) + DataConversionHelper.Int32ToInvariantString(i2) + StringTable.GetString2(-231421945) + propFormula.Substring(commaPos + 1);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each of the four BOOL cells is passed to ResolveNumber as 1.0 or 0.0. Only a result of
    /// exactly 1.0 becomes True, so a result of 2.0 becomes False.
    /// </summary>
    public void UpdateActFormulas(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
    {
        if (shape.Acts == null)
            return;

        FormulaEvaluator2 geometryCalculator = new FormulaEvaluator2(collector);

        foreach (Act act in shape.Acts)
        {
            if (!act.Checked.Ufe.agcl())
                act.Checked.Value = (BOOL)(geometryCalculator.ResolveNumber(act.Checked.Ufe, act.Checked.Value == BOOL.True ? 1.0 : 0.0) == 1.0 ? BOOL.True : BOOL.False);
            if (!act.Disabled.Ufe.agcl())
                act.Disabled.Value = (BOOL)(geometryCalculator.ResolveNumber(act.Disabled.Ufe, act.Disabled.Value == BOOL.True ? 1.0 : 0.0) == 1.0 ? BOOL.True : BOOL.False);
            if (!act.ReadOnly.Ufe.agcl())
                act.ReadOnly.Value = (BOOL)(geometryCalculator.ResolveNumber(act.ReadOnly.Ufe, act.ReadOnly.Value == BOOL.True ? 1.0 : 0.0) == 1.0 ? BOOL.True : BOOL.False);
            if (!act.Invisible.Ufe.agcl())
                act.Invisible.Value = (BOOL)(geometryCalculator.ResolveNumber(act.Invisible.Ufe, act.Invisible.Value == BOOL.True ? 1.0 : 0.0) == 1.0 ? BOOL.True : BOOL.False);
        }
    }

    /// <summary>
    /// Master rows are copied only when at least one evaluated value differs from the master's.
    /// changed is reset for each row, so each row is judged on its own.
    /// </summary>
    public void UpdateScratchFormulas(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
    {
        Scratch scratch = null;
        FormulaEvaluator2 geometryCalculator;
        bool changed = false;
        geometryCalculator = new FormulaEvaluator2(collector);
        if (shape.Scratchs == null || shape.Scratchs.Count == 0)
        {
            if (shape.MasterShape != null && shape.MasterShape.Scratchs != null && shape.MasterShape.Scratchs.Count > 0)
            {
                foreach (Scratch scratchPattern in shape.MasterShape.Scratchs)
                {
                    scratch = new Scratch(shape.afny());
                    changed = false;
                    if (!scratchPattern.X.Ufe.agcl())
                    {
                        scratch.X.Value = geometryCalculator.ResolveNumber(scratchPattern.X.Ufe, scratchPattern.X.Value);
                        // X and Y count as changed only when they differ by more than 0.00001, so
                        // rounding noise does not create a row. Cells A to D compare their
                        // formatted strings instead.
                        if (Math.Abs(scratch.X.Value - scratchPattern.X.Value) > 0.00001)
                            changed = true;
                    }

                    if (!scratchPattern.Y.Ufe.agcl())
                    {
                        scratch.Y.Value = geometryCalculator.ResolveNumber(scratchPattern.Y.Ufe, scratchPattern.Y.Value);
                        if (Math.Abs(scratch.Y.Value - scratchPattern.Y.Value) > 0.00001)
                            changed = true;
                    }

                    if (!scratchPattern.A.Ufev.agco())
                    {
                        UnitFormulaErr ufeA = scratchPattern.A.Ufev;
                        // Cell A is only evaluated when its formula is non-empty and its value is
                        // numeric, and only then compared with the master.
                        if (ufeA.F.Length > 0 && DataConversionHelper.IsNumericString(scratchPattern.A.Val))
                        {
                            scratch.A.Val = DiagramValueConverter.FormatInvariantNumber(geometryCalculator.ResolveNumber(ufeA, DataConversionHelper.ParseInvariantDouble(scratchPattern.A.Val)));
                            if (scratch.A.Val != scratchPattern.A.Val)
                            {
                                FormulasHelper.SetInheritedFormulas(scratch.A);
                                changed = true;
                            }
                        }
                    }

                    if (!scratchPattern.B.Ufev.agco())
                    {
                        UnitFormulaErr ufeB = scratchPattern.B.Ufev;
                        if (ufeB.F.Length > 0 && DataConversionHelper.IsNumericString(scratchPattern.B.Val))
                            scratch.B.Val = DiagramValueConverter.FormatInvariantNumber(geometryCalculator.ResolveNumber(ufeB, DataConversionHelper.ParseInvariantDouble(scratchPattern.B.Val)));

                        // For B, C and D the comparison sits outside the numeric check, so it also
                        // runs when nothing was evaluated, comparing the new row's initial Val
                        // with the master's.
                        if (scratch.B.Val != scratchPattern.B.Val)
                        {
                            FormulasHelper.SetInheritedFormulas(scratch.B);
                            changed = true;
                        }
                    }

                    if (!scratchPattern.C.Ufev.agco())
                    {
                        UnitFormulaErr ufeC = scratchPattern.C.Ufev;
                        if (ufeC.F.Length > 0 && DataConversionHelper.IsNumericString(scratchPattern.C.Val))
                            scratch.C.Val = DiagramValueConverter.FormatInvariantNumber(geometryCalculator.ResolveNumber(ufeC, DataConversionHelper.ParseInvariantDouble(scratchPattern.C.Val)));

                        if (scratch.C.Val != scratchPattern.C.Val)
                        {
                            FormulasHelper.SetInheritedFormulas(scratch.C);
                            changed = true;
                        }
                    }

                    if (!scratchPattern.D.Ufev.agco())
                    {
                        UnitFormulaErr ufeD = scratchPattern.D.Ufev;
                        if (ufeD.F.Length > 0 && DataConversionHelper.IsNumericString(scratchPattern.D.Val))
                            scratch.D.Val = DiagramValueConverter.FormatInvariantNumber(geometryCalculator.ResolveNumber(ufeD, DataConversionHelper.ParseInvariantDouble(scratchPattern.D.Val)));

                        if (scratch.D.Val != scratchPattern.D.Val)
                        {
                            FormulasHelper.SetInheritedFormulas(scratch.D);
                            changed = true;
                        }
                    }

                    if (changed)
                        shape.Scratchs.Add(scratch);
                }
            }
        }


        {
            Scratch scratchMaster = null;
            if (shape.Scratchs != null)
            {
                foreach (Scratch scratchElement in shape.Scratchs)
                {
                    // afkc is called without checking that the master has scratch rows. When the
                    // shape has no master, scratchMaster keeps its previous value, which is null
                    // until a master is seen.
                    if (shape.MasterShape != null)
                        scratchMaster = shape.MasterShape.Scratchs.afkc(scratchElement.IX);

                    if (!scratchElement.X.Ufe.agcl())
                        scratchElement.X.Value = geometryCalculator.ResolveNumber(scratchElement.X.Ufe, scratchElement.X.Value);

                    if (!scratchElement.Y.Ufe.agcl())
                        scratchElement.Y.Value = geometryCalculator.ResolveNumber(scratchElement.Y.Ufe, scratchElement.Y.Value);

                    if (!scratchElement.A.Ufev.agco())
                    {
                        // The formula is cloned, so replacing F with the master's formula affects
                        // only this evaluation and the row keeps its own formula. The result is
                        // formatted as an invariant number, with 0.0 as the second argument.
                        UnitFormulaErr formula = (UnitFormulaErr)scratchElement.A.Ufev.Clone();
                        if (formula.F == StringTable.GetString2(-231420791) && shape.MasterShape != null && scratchMaster != null)
                            formula.F = scratchMaster.A.Ufev.F;

                        scratchElement.A.Val = DiagramValueConverter.FormatInvariantNumber(geometryCalculator.ResolveNumber(formula, 0.0));
                    }

                    if (!scratchElement.B.Ufev.agco())
                    {
                        UnitFormulaErr formula = (UnitFormulaErr)scratchElement.B.Ufev.Clone();
                        if (formula.F == StringTable.GetString2(-231420791) && shape.MasterShape != null && scratchMaster != null)
                            formula.F = scratchMaster.B.Ufev.F;
                        scratchElement.B.Val = DiagramValueConverter.FormatInvariantNumber(geometryCalculator.ResolveNumber(formula, 0.0));
                    }
                    else if (shape.MasterShape != null && scratchMaster != null)
                        scratchElement.B.Val = scratchMaster.B.Val;

                    if (!scratchElement.C.Ufev.agco())
                    {
                        UnitFormulaErr formula = (UnitFormulaErr)scratchElement.C.Ufev.Clone();
                        if (formula.F == StringTable.GetString2(-231420791) && shape.MasterShape != null && scratchMaster != null)
                            formula.F = scratchMaster.C.Ufev.F;
                        scratchElement.C.Val = DiagramValueConverter.FormatInvariantNumber(geometryCalculator.ResolveNumber(formula, 0.0));
                    }
                    else if (shape.MasterShape != null && scratchMaster != null)
                        scratchElement.C.Val = scratchMaster.C.Val;

                    if (!scratchElement.D.Ufev.agco())
                    {
                        UnitFormulaErr formula = (UnitFormulaErr)scratchElement.D.Ufev.Clone();
                        if (formula.F == StringTable.GetString2(-231420791) && shape.MasterShape != null && scratchMaster != null)
                            formula.F = scratchMaster.D.Ufev.F;
                        scratchElement.D.Val = DiagramValueConverter.FormatInvariantNumber(geometryCalculator.ResolveNumber(formula, 0.0));
                    }
                    else if (shape.MasterShape != null && scratchMaster != null)
                        scratchElement.D.Val = scratchMaster.D.Val;
                }
            }
            // The collector is refreshed once, after all scratch rows, whether or not any row was
            // present.
            collector.CollectAttributes();
        }
    }

    /// <summary>
    /// Works like UpdateConnectionFormulas for control handles. When the shape has no control rows,
    /// it copies the master's rows with X, Y, XDyn, YDyn, XCon and YCon evaluated.
    /// SetInheritedFormulas runs on each cell that changed. The second pass re-evaluates only X, Y,
    /// XDyn and YDyn from each row's own formula, without any master fallback.
    /// </summary>
    public void UpdateControlFormulas(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
    {
        FormulaEvaluator2 geometryCalculator = new FormulaEvaluator2(collector);

        if (shape.Controls == null || shape.Controls.Count == 0)
        {
            if (shape.MasterShape != null && shape.MasterShape.Controls != null && shape.MasterShape.Controls.Count > 0)
            {
                Control control;
                foreach (Control controlPattern in shape.MasterShape.Controls)
                {
                    control = new Control(shape.afny());
                    if (!controlPattern.X.Ufe.agcl())
                    {
                        control.X.Value = geometryCalculator.ResolveNumber(controlPattern.X.Ufe, controlPattern.X.Value);
                        if (control.X.Value != controlPattern.X.Value)
                            FormulasHelper.SetInheritedFormulas(control.X);
                    }

                    if (!controlPattern.Y.Ufe.agcl())
                    {
                        control.Y.Value = geometryCalculator.ResolveNumber(controlPattern.Y.Ufe, controlPattern.Y.Value);
                        if (control.Y.Value != controlPattern.Y.Value)
                            FormulasHelper.SetInheritedFormulas(control.Y);
                    }

                    if (!controlPattern.XDyn.Ufe.agcl())
                    {
                        control.XDyn.Value = geometryCalculator.ResolveNumber(controlPattern.XDyn.Ufe, controlPattern.XDyn.Value);
                        if (control.XDyn.Value != controlPattern.XDyn.Value)
                            FormulasHelper.SetInheritedFormulas(control.XDyn);
                    }

                    if (!controlPattern.YDyn.Ufe.agcl())
                    {
                        control.YDyn.Value = geometryCalculator.ResolveNumber(controlPattern.YDyn.Ufe, controlPattern.YDyn.Value);
                        if (control.YDyn.Value != controlPattern.YDyn.Value)
                            FormulasHelper.SetInheritedFormulas(control.YDyn);
                    }

                    if (!controlPattern.XCon.Ufe.agcl())
                    {
                        // XCon and YCon go through ResolveNumber as doubles and are cast back to
                        // ConValue through int, so 1.9 becomes 1.
                        control.XCon.Value = (ConValue)(int)geometryCalculator.ResolveNumber(controlPattern.XCon.Ufe, (double)(int)controlPattern.XCon.Value);
                        if (control.XCon.Value != controlPattern.XCon.Value)
                            FormulasHelper.SetInheritedFormulas(control.XCon);
                    }

                    if (!controlPattern.YCon.Ufe.agcl())
                    {
                        control.YCon.Value = (ConValue)(int)geometryCalculator.ResolveNumber(controlPattern.YCon.Ufe, (double)(int)controlPattern.YCon.Value);
                        if (control.YCon.Value != controlPattern.YCon.Value)
                            FormulasHelper.SetInheritedFormulas(control.YCon);
                    }

                    shape.Controls.Add(control);
                }
            }
        }

        if (shape.Controls != null)
        {
            foreach (Control controlElement in shape.Controls)
            {
                if (!controlElement.X.Ufe.agcl())
                    controlElement.X.Value = geometryCalculator.ResolveNumber(controlElement.X.Ufe, controlElement.X.Value);

                if (!controlElement.Y.Ufe.agcl())
                    controlElement.Y.Value = geometryCalculator.ResolveNumber(controlElement.Y.Ufe, controlElement.Y.Value);

                if (!controlElement.XDyn.Ufe.agcl())
                    controlElement.XDyn.Value = geometryCalculator.ResolveNumber(controlElement.XDyn.Ufe, controlElement.XDyn.Value);

                if (!controlElement.YDyn.Ufe.agcl())
                    controlElement.YDyn.Value = geometryCalculator.ResolveNumber(controlElement.YDyn.Ufe, controlElement.YDyn.Value);
            }
        }

        collector.CollectAttributes();
    }

    /// <summary>
    /// Evaluates sFormula against one geometry section. The section's path, built by
    /// SegmentPathBuilder from its coordinate rows at the given width and height, is stored under a
    /// name made from a string-table prefix, the 1-based section number and a suffix. IX 0 gives
    /// number 1. ExpressionParser.ovh parses the formula, and FormulaEvaluator evaluates it over
    /// that single entry, returning SingleValue.
    /// </summary>
    public double EvaluateGeomFormula(Geom geometry, double dWidth, double dHeight, string sFormula)
    {
        string sVariable = StringTable.GetString2(-231412993) + (geometry.IX + 1);

        Dictionary<string, GeomValue> hashtable = new Dictionary<string, GeomValue>();
        GeomValue geometryValue = new GeomValue();

        geometryValue = new SegmentPathBuilder(geometry.CoordinateCol, dWidth, dHeight).BuildPath();

        hashtable[sVariable + StringTable.GetString2(-231364218)] = geometryValue;

        FormulaEvaluator expressionEvaluator = new FormulaEvaluator(hashtable);
        ConstantBase expression = ExpressionParser.ovh(sFormula);

        NumericInterval eval = expressionEvaluator.Evaluate(expression);

        return eval.SingleValue;
    }

    /// <summary>
    /// Resolves the text transform. If the master has a TextXForm whose TxtPinY agcl() is false,
    /// width and height are taken from the master first, then the collector text transform is
    /// refreshed, then the pins. The shape's own formulas are then applied. TxtPinY and TxtPinX may
    /// be evaluated against the geometry, and TxtWidth and TxtHeight each refresh the collector.
    /// shape.TextXForm is assumed to exist.
    /// </summary>
    public void UpdateTextXFormFormulas(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
    {
        FormulaEvaluator2 geometryCalculator = new FormulaEvaluator2(collector);

        if (shape.MasterShape != null && shape.MasterShape.TextXForm != null && !shape.MasterShape.TextXForm.TxtPinY.Ufe.agcl())
        {
            shape.TextXForm.TxtHeight.Value = geometryCalculator.ResolveNumber(shape.MasterShape.TextXForm.TxtHeight.Ufe, shape.TextXForm.TxtHeight.Value);
            shape.TextXForm.TxtWidth.Value = geometryCalculator.ResolveNumber(shape.MasterShape.TextXForm.TxtWidth.Ufe, shape.TextXForm.TxtWidth.Value);

            collector.CollectTextTransform();

            shape.TextXForm.TxtPinX.Value = geometryCalculator.ResolveNumber(shape.MasterShape.TextXForm.TxtPinX.Ufe, shape.TextXForm.TxtPinX.Value);
            shape.TextXForm.TxtPinY.Value = geometryCalculator.ResolveNumber(shape.MasterShape.TextXForm.TxtPinY.Ufe, shape.TextXForm.TxtPinY.Value);
            shape.TextXForm.TxtLocPinX.Value = geometryCalculator.ResolveNumber(shape.MasterShape.TextXForm.TxtLocPinX.Ufe, shape.TextXForm.TxtLocPinX.Value);
            shape.TextXForm.TxtLocPinY.Value = geometryCalculator.ResolveNumber(shape.MasterShape.TextXForm.TxtLocPinY.Ufe, shape.TextXForm.TxtLocPinY.Value);
        }

        if (!shape.TextXForm.TxtPinY.Ufe.agcl())
        {
            // The token check here is made on the upper-cased formula. The TxtPinX check below
            // does not upper-case, so it only matches the token as written.
            if (shape.TextXForm.TxtPinY.Ufe.F.ToUpper().IndexOf(StringTable.GetString2(-231465939)) != -1)
            {
                double d0, d2, result;
                d0 = shape.XForm.Width.Value;
                d2 = shape.XForm.Height.Value;
                result = shape.TextXForm.TxtPinY.Value;
                // Each geometry section is tried in order, and the first non-NaN result is kept.
                // If section 0 gives NaN and section 1 gives 0.75, the pin becomes 0.75. With no
                // sections the current value is kept, and if every section gives NaN the pin is
                // set to NaN.
                foreach (Geom g in shape.Geoms)
                {
                    result = EvaluateGeomFormula(g, d0, d2, shape.TextXForm.TxtPinY.Ufe.F);
                    if (!double.IsNaN(result))
                        break;
                }
                shape.TextXForm.TxtPinY.Value = result;
            }
            else shape.TextXForm.TxtPinY.Value = geometryCalculator.ResolveNumber(shape.TextXForm.TxtPinY.Ufe, shape.TextXForm.TxtPinY.Value);
        }

        if (!shape.TextXForm.TxtPinX.Ufe.agcl())
        {
            if (shape.TextXForm.TxtPinX.Ufe.F.IndexOf(StringTable.GetString2(-231465939)) != -1)
            {
                double d0, d2, result;
                d0 = shape.XForm.Width.Value;
                d2 = shape.XForm.Height.Value;
                result = shape.TextXForm.TxtPinX.Value;
                foreach (Geom g in shape.Geoms)
                {
                    result = EvaluateGeomFormula(g, d0, d2, shape.TextXForm.TxtPinX.Ufe.F);
                    if (!double.IsNaN(result))
                        break;
                }
                shape.TextXForm.TxtPinX.Value = result;
            }
            else shape.TextXForm.TxtPinX.Value = geometryCalculator.ResolveNumber(shape.TextXForm.TxtPinX.Ufe, shape.TextXForm.TxtPinX.Value);
        }

        if (!shape.TextXForm.TxtWidth.Ufe.agcl())
        {
            shape.TextXForm.TxtWidth.Value = geometryCalculator.ResolveNumber(shape.TextXForm.TxtWidth.Ufe, shape.TextXForm.TxtWidth.Value);
            collector.CollectTextTransform();
        }

        if (!shape.TextXForm.TxtHeight.Ufe.agcl())
        {
            shape.TextXForm.TxtHeight.Value = geometryCalculator.ResolveNumber(shape.TextXForm.TxtHeight.Ufe, shape.TextXForm.TxtHeight.Value);
            collector.CollectTextTransform();
        }

        if (!shape.TextXForm.TxtLocPinX.Ufe.agcl())
            shape.TextXForm.TxtLocPinX.Value = geometryCalculator.ResolveNumber(shape.TextXForm.TxtLocPinX.Ufe, shape.TextXForm.TxtLocPinX.Value);

        if (!shape.TextXForm.TxtLocPinY.Ufe.agcl())
            shape.TextXForm.TxtLocPinY.Value = geometryCalculator.ResolveNumber(shape.TextXForm.TxtLocPinY.Ufe, shape.TextXForm.TxtLocPinY.Value);

        if (!shape.TextXForm.TxtAngle.Ufe.agcl())
            shape.TextXForm.TxtAngle.Value = geometryCalculator.ResolveNumber(shape.TextXForm.TxtAngle.Ufe, shape.TextXForm.TxtAngle.Value);
    }

    /// <summary>
    /// Refreshes geometry for shape and its children. The branch depends on whether ownerShape, not
    /// the shape argument, has a master. With a master, flagged geometry is cleared and inherited
    /// again, except in groups whose master holds more than one shape, and 1-D shapes for which
    /// afom() is true get their coordinate types checked. Without a master, each geometry is
    /// refreshed with the collector pointed at the shape.
    /// </summary>
    public void UpdateShapeTreeFormulas(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
    {
        if (ownerShape.MasterShape != null)
        {
            if (ShapeGeometryHelper.HasFlaggedGeometry(shape) && (!(shape.Type == ShapeValue.Group && shape.Master != null && shape.Master.Shapes.Count > 1)))
            {
                if (shape.Geoms != null)
                    shape.Geoms.Clear();
                ShapeGeometryHelper.InheritGeometries(shape, collector, true);
            }
            else if (shape.OneD)
            {
                if (shape.afom())
                {
                    foreach (Geom geomValue in shape.Geoms)
                        ShapeGeometryHelper.CheckCoordinateTypes(shape, geomValue);
                }
            }
        }
        else if (shape.Geoms != null)
        {
            foreach (Geom g in shape.Geoms)
            {
                collector.SetShape(shape);
                ShapeGeometryHelper.RefreshGeometryCoordinates(shape, g, collector);
            }
        }

        // The collector is pointed back at ownerShape before the children are processed. Each
        // child is then set as the current shape before the recursive call, which applies the same
        // rules at every nesting depth.
        collector.SetShape(ownerShape);
        if (shape.Shapes != null)
        {
            foreach (Shape s in shape.Shapes)
            {
                collector.SetShape(s);
                collector.SetShape(s);

                UpdateShapeTreeFormulas(s, collector);
            }
        }
    }

    /// <summary>
    /// The explicit cast throws InvalidCastException if the parent context of ownerShape is not a
    /// ShapeCollection.dnd.
    /// </summary>
    public ShapeCollection GetChildShapes()
    {
        ShapeCollection.dnd parent = (ShapeCollection.dnd)ownerShape.afny().wol();
        return parent.afqo();
    }

    /// <summary>
    /// Throws a diagram error for a 1-D owner, the opposite requirement from GetConnectorRule.
    /// Returns null when no page is found, and GetPage itself throws when the owner lives under a
    /// master.
    /// </summary>
    public long[] GetConnectedShapeIds(ConnectedShapesFlags flags, string category)
    {
        if (ownerShape.OneD)
            DiagramErrors.ThrowDiagramError(LocalizedStrings.Lookup(StringTable.GetString2(-231364198)));

        Page page = this.GetPage();
        if (page != null)
            return this.GetConnectedShapeIdsOnPage(page, flags, category);

        return null;
    }

    /// <summary>
    /// Returns null when the owner is on no page. The optional shape argument narrows the result to
    /// glue shared with that shape.
    /// </summary>
    public long[] GetGluedShapeIds(GluedShapesFlags flags, string category, Aspose.Diagram.Shape shape)
    {
        Page page = this.GetPage();
        if (page != null)
            return this.GetGluedShapeIdsOnPage(page, flags, category, shape);

        return null;
    }

    /// <summary>
    /// Lists the page's shapes whose layout relationships formula refers to shape, by id or by
    /// name. Returns null when the owner is on no page.
    /// </summary>
    public long[] GetDependentShapeIds(Aspose.Diagram.Shape shape)
    {
        Page page = this.GetPage();
        if (page != null)
            return this.GetDependentShapeIdsOnPage(page, shape);

        return null;
    }

    /// <summary>
    /// Parses the Layout relationships formula into shape and flag pairs. Returns null when the
    /// shape has no page or the formula lacks the separator entry. Numeric tokens set the flag for
    /// the references that follow and are not reset between parts. A flag seen in one part
    /// therefore also applies to references in later parts.
    /// </summary>
    public RelationShapeCollection ParseRelationships(Shape shape)
    {
        string token;

        RelationFlag enumValue = RelationFlag.Undefined;
        RelationShapeCollection collection = new RelationShapeCollection();

        string relationStr = shape.Layout.Relationships.Ufe.F;

        Aspose.Diagram.Page pgRef = shape.Page;
        if (pgRef == null)
            return null;

        RelationShape relation = new RelationShape();

        int nPos = relationStr.IndexOf(StringTable.GetString2(-231433998));
        if (nPos != -1)
        {
            string[] parts = relationStr.Split(new string[] { StringTable.GetString2(-231433998) }, StringSplitOptions.None);
            foreach (string part in parts)
            {
                if (part.IndexOf('.') != -1)
                {
                    string[] tokens = part.Split(new char[] { ',' });
                    foreach (string rawToken in tokens)
                    {
                        // Trim removes '(' from both ends of the token, so "(2" becomes "2" and
                        // sets flag 2.
                        token = rawToken.Trim(new char[] { '(' });
                        if (DataConversionHelper.IsNumericString(token))
                            enumValue = (RelationFlag)ValueFormatter.ParseIntStrict(token);
                        else
                        {
                            int sheetPos = token.IndexOf(StringTable.GetString2(-231414072));
                            int bangPos = token.IndexOf(StringTable.GetString2(-231362135));

                            if (sheetPos != -1 && bangPos != -1)
                            {
                                // The id is cut from sheetPos plus 6 to bangPos. The length used,
                                // bangPos - sheetPos - 6, covers exactly that span.
                                string idText = token.Substring(sheetPos + 6, bangPos - sheetPos - 6);
                                if (DataConversionHelper.IsNumericString(idText))
                                {
                                    int shapeId = ValueFormatter.ParseIntStrict(idText);
                                    relation.Shape = pgRef.Shapes.GetShape((long)shapeId);
                                    relation.Flag = enumValue;
                                    collection.acxs(relation);
                                    // A new RelationShape is started after each Add, so the object
                                    // already handed to acxs is not changed by later references.
                                    relation = new RelationShape();
                                }
                            }
                            else if (bangPos != -1)
                            {
                                // References by name take the text before the delimiter and remove
                                // single quotes from both ends. They are added only when
                                // GetShapeIncludingChild finds a shape.
                                string quotedName = token.Substring(0, bangPos);
                                string shapeName = quotedName.Trim(new char[] { '\'' });
                                Aspose.Diagram.Shape refShape = pgRef.Shapes.GetShapeIncludingChild(shapeName);
                                if (refShape != null)
                                {
                                    relation.Shape = refShape;
                                    relation.Flag = enumValue;
                                    collection.acxs(relation);
                                    relation = new RelationShape();
                                }
                            }
                        }
                    }
                }
                else if (part.IndexOf('!') != -1)
                {
                    string[] tokens = part.Split(new char[] { ',' });
                    foreach (string rawToken in tokens)
                    {
                        token = rawToken.Trim(new char[] { '(' });
                        if (DataConversionHelper.IsNumericString(token))
                            enumValue = (RelationFlag)ValueFormatter.ParseIntStrict(token);
                        else
                        {
                            int bangPos = token.IndexOf(StringTable.GetString2(-231362135));

                            if (bangPos != -1)
                            {
                                string shapeName = token.Substring(0, bangPos);
                                // In parts without a '.', the relation is added whatever GetShape
                                // returns for the name, and nested shapes are not searched.
                                relation.Shape = pgRef.Shapes.GetShape(shapeName);
                                relation.Flag = enumValue;
                                collection.acxs(relation);
                                relation = new RelationShape();
                            }
                        }
                    }
                }
            }
            return collection;
        }
        return null;
    }

    /// <summary>
    /// Scans the relationships formula the same way as ParseRelationships, but only through id
    /// references in parts containing a '.'. Returns the flag in effect when an id equals
    /// refShape.ID, and Undefined when refShape is null, the separator is missing or no id matches.
    /// References by name are not considered.
    /// </summary>
    public RelationFlag FindRelationFlag(Shape shape, Shape refShape)
    {
        string token;

        RelationFlag enumValue = RelationFlag.Undefined;
        string relationStr = shape.Layout.Relationships.Ufe.F;

        if (refShape == null)
            return enumValue;

        int nPos = relationStr.IndexOf(StringTable.GetString2(-231433998));
        if (nPos != -1)
        {
            string[] parts = relationStr.Split(new string[] { StringTable.GetString2(-231433998) }, StringSplitOptions.None);
            foreach (string part in parts)
            {
                if (part.IndexOf('.') != -1)
                {
                    string[] tokens = part.Split(new char[] { ',' });
                    foreach (string rawToken in tokens)
                    {
                        token = rawToken.Trim(new char[] { '(' });
                        if (DataConversionHelper.IsNumericString(token))
                            enumValue = (RelationFlag)ValueFormatter.ParseIntStrict(token);
                        else
                        {
                            int sheetPos = token.IndexOf(StringTable.GetString2(-231414072));
                            int bangPos = token.IndexOf(StringTable.GetString2(-231362135));

                            if (sheetPos != -1 && bangPos != -1)
                            {
                                string idText = token.Substring(sheetPos + 6, bangPos - sheetPos - 6);
                                if (DataConversionHelper.IsNumericString(idText))
                                {
                                    int shapeId = ValueFormatter.ParseIntStrict(idText);
                                    if (refShape.ID == shapeId)
                                        return enumValue;
                                }
                            }
                        }
                    }
                }
            }
            return RelationFlag.Undefined;
        }
        return RelationFlag.Undefined;
    }

    /// <summary>
    /// Copies the font name for the main, Asian and complex-script font indices from the diagram's
    /// font table. A font cell whose index GetFont does not resolve keeps its current name.
    /// </summary>
    public void UpdateCharFontNames(Diagram diagram, Aspose.Diagram.Char cChRef)
    {
        if (diagram.Fonts.GetFont(cChRef.Font.Value) != null)
        {
            cChRef.FontName.Value = diagram.Fonts.GetFont(cChRef.Font.Value).Name;
        }

        if (diagram.Fonts.GetFont(cChRef.AsianFont.Value) != null)
        {
            cChRef.AsianFontName.Value = diagram.Fonts.GetFont(cChRef.AsianFont.Value).Name;
        }

        if (diagram.Fonts.GetFont(cChRef.ComplexScriptFont.Value) != null)
        {
            cChRef.ComplexScriptFontName.Value = diagram.Fonts.GetFont(cChRef.ComplexScriptFont.Value).Name;
        }
    }

    /// <summary>
    /// Fills in missing shape names. Without a master, each empty name becomes a string-table
    /// prefix plus the shape ID. With a master, nothing changes if either name is already set.
    /// Otherwise the names come from the master name cut at its first separator entry, or from the
    /// parent when the parent has a master.
    /// </summary>
    public static void SetDefaultNames(Aspose.Diagram.Shape shape)
    {
        string idValue = DataConversionHelper.Int64ToInvariantString(shape.ID);
        if (shape.Master == null)
        {
            if (shape.Name.Length == 0)
                shape.Name = StringTable.GetString2(-231414072) + idValue;

            if (shape.NameU.Length == 0)
                shape.NameU = StringTable.GetString2(-231414072) + idValue;
            return;
        }

        if (shape.Name.Length > 0 || shape.NameU.Length > 0)
            return;

        string masterName = shape.Master.Name;
        string masterNameU = shape.Master.NameU;
        string parentName = shape.ParentShape != null && shape.ParentShape.Master != null ? shape.ParentShape.Name : string.Empty;
        string parentNameU = shape.ParentShape != null && shape.ParentShape.Master != null ? shape.ParentShape.NameU : string.Empty;

        int masterNamePos = masterName.IndexOf(StringTable.GetString2(-231416409));
        int masterNameUPos = masterNameU.IndexOf(StringTable.GetString2(-231416409));
        if (masterNamePos != -1) masterName = masterName.Substring(0, masterNamePos);
        if (masterNameUPos != -1) masterNameU = masterNameU.Substring(0, masterNameUPos);

        if (parentName.Length > 0)
        {
            // A parent whose name is still the default prefix plus its own ID gives the child the
            // master shape's name. Any other parent name gives the child the default prefix plus
            // its ID.
            if (shape.ParentShape != null && parentName == StringTable.GetString2(-231414072) + shape.ParentShape.ID && shape.MasterShape != null)
                shape.Name = shape.MasterShape.Name;
            else shape.Name = StringTable.GetString2(-231414072) + idValue;
        }
        else if (masterName.Length > 0)
            shape.Name = masterName + StringTable.GetString2(-231416409) + idValue;
        else shape.Name = StringTable.GetString2(-231414072) + idValue;

        if (parentNameU.Length > 0)
        {
            if (shape.ParentShape != null && parentNameU == StringTable.GetString2(-231414072) + shape.ParentShape.ID && shape.MasterShape != null)
                shape.NameU = shape.MasterShape.NameU;
            else shape.NameU = StringTable.GetString2(-231414072) + idValue;
        }
        else if (masterNameU.Length > 0)
        {
            // A master NameU without the separator is copied unchanged, with no ID suffix. One
            // with the separator at index 5 gives its first five characters, the separator and the
            // ID, for example ending in 7 for shape 7.
            if (masterNameUPos == -1)
                shape.NameU = shape.Master.NameU;
            else shape.NameU = masterNameU + StringTable.GetString2(-231416409) + idValue;
        }
        else shape.NameU = StringTable.GetString2(-231414072) + idValue;
    }

    /// <summary>
    /// Each master user for which shape.Users.agdg returns false on its NameU is cloned and passed
    /// to acyi with its master index. Afterwards every user on the shape is numbered 1, 2, 3 and so
    /// on in list order.
    /// </summary>
    public static void CopyMasterUsers(Aspose.Diagram.Shape shape)
    {
        if (shape.MasterShape == null)
            return;

        if (shape.MasterShape.Users.Count == 0)
            return;

        for (int i = 0; i < shape.MasterShape.Users.Count; i++)
        {
            User user = shape.MasterShape.Users[i];
            if (!shape.Users.agdg(user.NameU))
                shape.Users.acyi(i, (User)user.Clone());
        }

        for (int j = 0; j < shape.Users.Count; j++)
            shape.Users[j].ID = j + 1;
    }

    /// <summary>
    /// Routes connectors glued to ownerShape, incoming ones before outgoing ones, using the page
    /// from GetPage.
    /// </summary>
    public void UpdateConnectors()
    {
        Aspose.Diagram.Page pgRef = this.GetPage();
        this.RouteIncomingConnectors(pgRef);
        this.RouteOutgoingConnectors(pgRef);
    }

    /// <summary>
    /// For each outgoing neighbour, every outgoing 1-D connector shared with it is routed from
    /// ownerShape to that neighbour. Any remaining outgoing connectors are then routed with null as
    /// the far end. routedIds is what keeps a connector from being routed twice.
    /// </summary>
    private void RouteOutgoingConnectors(Page page)
    {
        ArrayList routedIds = new ArrayList();
        long[] connectedIds = ownerShape.ConnectedShapes(ConnectedShapesFlags.ConnectedShapesOutgoingNodes, null);

        if (connectedIds == null)
            return;

        for (int i = 0; i < connectedIds.Length; i++)
        {
            Aspose.Diagram.Shape shape1 = page.Shapes.afqe(connectedIds[i]);

            long[] gluedIds = ownerShape.GluedShapes(GluedShapesFlags.GluedShapesOutgoing1D, null, shape1);
            for (int j = 0; j < gluedIds.Length; j++)
            {
                Aspose.Diagram.Shape shape2 = page.Shapes.afqe(gluedIds[j]);

                ConnectorRouter.RouteConnectorCore(ownerShape, shape1, shape2, page);
                routedIds.Add(gluedIds[j]);
            }
        }

        long[] allGluedIds = ownerShape.GluedShapes(GluedShapesFlags.GluedShapesOutgoing1D, null, null);
        for (int j = 0; j < allGluedIds.Length; j++)
        {
            // ArrayList.Contains compares the boxed long values with Equals, so ids match by
            // value.
            if (!routedIds.Contains(allGluedIds[j]))
            {
                Aspose.Diagram.Shape shape2 = page.Shapes.afqe(allGluedIds[j]);
                ConnectorRouter.RouteConnectorCore(ownerShape, null, shape2, page);
                routedIds.Add(allGluedIds[j]);
            }
        }
    }

    /// <summary>
    /// Mirrors RouteOutgoingConnectors, with ownerShape passed as the second shape, incoming glue
    /// flags, and null as the first shape for connectors that have no known neighbour.
    /// </summary>
    private void RouteIncomingConnectors(Page page)
    {
        ArrayList routedIds = new ArrayList();
        long[] connectedIds = ownerShape.ConnectedShapes(ConnectedShapesFlags.ConnectedShapesIncomingNodes, null);

        if (connectedIds == null)
            return;

        for (int i = 0; i < connectedIds.Length; i++)
        {
            Aspose.Diagram.Shape shape1 = page.Shapes.afqe(connectedIds[i]);

            long[] gluedIds = ownerShape.GluedShapes(GluedShapesFlags.GluedShapesIncoming1D, null, shape1);
            for (int j = 0; j < gluedIds.Length; j++)
            {
                Aspose.Diagram.Shape shape2 = page.Shapes.afqe(gluedIds[j]);

                ConnectorRouter.RouteConnectorCore(shape1, ownerShape, shape2, page);
                routedIds.Add(gluedIds[j]);
            }
        }

        long[] allGluedIds = ownerShape.GluedShapes(GluedShapesFlags.GluedShapesIncoming1D, null, null);
        for (int j = 0; j < allGluedIds.Length; j++)
        {
            if (!routedIds.Contains(allGluedIds[j]))
            {
                Aspose.Diagram.Shape shape2 = page.Shapes.afqe(allGluedIds[j]);
                ConnectorRouter.RouteConnectorCore(null, ownerShape, shape2, page);
                routedIds.Add(allGluedIds[j]);
            }
        }
    }

    /// <summary>
    /// Requires a 1-D owner and throws otherwise. Returns null when the owner is on no page.
    /// </summary>
    public ConnectorRule GetConnectorRule(Aspose.Diagram.Shape shape)
    {
        if (!ownerShape.OneD)
            DiagramErrors.ThrowDiagramError(StringTable.GetString2(-231364501));

        Page page = this.GetPage();
        if (page != null)
            return this.BuildConnectorRule(page, shape);

        return null;
    }

    /// <summary>
    /// Returns the first connection whose X and Y formulas equal xVal and yVal exactly, and null
    /// when none does.
    /// </summary>
    private Connection FindConnectionByFormulas(ConnectionCollection connections, string xVal, string yVal)
    {
        foreach (Connection connection in connections)
        {
            if ((connection.X.Ufe.F != null) && (connection.X.Ufe.F == xVal)
                && (connection.Y.Ufe.F != null) && (connection.Y.Ufe.F == yVal))
            {
                return connection;
            }
        }

        return null;
    }

    /// <summary>
    /// Works on the object returned by Clone. Each default X or Y cell takes the value of the
    /// master row that adbz returns for the same IX, if such a row exists.
    /// </summary>
    private Connection ResolveConnection(Aspose.Diagram.Shape shape, Connection connPattern)
    {
        Connection conn = (Connection)connPattern.Clone();

        if (connPattern.X.IsDefault && shape.MasterShape != null && shape.MasterShape.Connections != null)
        {
            Connection mConn = shape.MasterShape.Connections.adbz(connPattern.IX);
            if (mConn != null)
                conn.X.Value = mConn.X.Value;
        }

        if (connPattern.Y.IsDefault && shape.MasterShape != null && shape.MasterShape.Connections != null)
        {
            Connection mConn = shape.MasterShape.Connections.adbz(connPattern.IX);
            if (mConn != null)
                conn.Y.Value = mConn.Y.Value;
        }
        return conn;
    }

    /// <summary>
    /// Builds the connector's start and end targets from the page's Connect records whose FromSheet
    /// is the owner. One FromCell entry fills the start side and the other fills the end side. A
    /// later record for the same side overwrites an earlier one. The shape argument supplies the
    /// pins and 1-D endpoints used to pick a connection point.
    /// </summary>
    private ConnectorRule BuildConnectorRule(Page page, Aspose.Diagram.Shape shape)
    {
        Aspose.Diagram.Shape beginShape, endShape;
        ConnectorRule rule = new ConnectorRule();

        for (int i = 0; i < page.Connects.Count; i++)
        {
            Connect con = page.Connects[i];
            if (ownerShape.ID == con.FromSheet)
            {
                if (con.FromCell == StringTable.GetString2(-231413438))
                {
                    rule.SetStartShapeId(con.ToSheet);
                    beginShape = page.Shapes.GetShapeIncludingChild((int)con.ToSheet);

                    string toCell = con.ToCell;
                    // A numbered ToCell selects the 1-based row index-1 of the target's inherited
                    // connections, resolved through ResolveConnection. When the target has no
                    // inherited rows, the master's row is used directly. An index past the end
                    // sets nothing.
                    int index = ParseConnectionIndex(toCell);
                    if (index != -1)
                    {
                        ConnectionCollection connections = beginShape.InheritConnections;
                        if (connections.Count > 0)
                        {
                            if (index - 1 < connections.Count)
                            {
                                Connection connection = ResolveConnection(beginShape, connections[index - 1]);
                                rule.SetStartShapeConnection(connection);
                            }
                        }
                        else if (beginShape.MasterShape != null && beginShape.MasterShape.Connections != null && beginShape.MasterShape.Connections.Count > 0 && index - 1 < beginShape.MasterShape.Connections.Count)
                        {
                            rule.SetStartShapeConnection(beginShape.MasterShape.Connections[index - 1]);
                        }
                    }
                    else if (toCell == StringTable.GetString2(-231455103))
                    {
                        ConnectionCollection collection = beginShape.InheritConnections;
                        if (collection.Count > 0)
                        {
                            string val1 = string.Empty;
                            string val2 = string.Empty;

                            // Pins within 0.05 on X count as vertically aligned: begin PinX 2.00
                            // and connector PinX 2.03 differ by 0.03, so this branch is taken and
                            // the direction comes from EndY against BeginY. Otherwise Y within
                            // 0.05 counts as horizontal alignment. The end side below picks the
                            // opposite formula pair for the same direction.
                            if (Math.Abs(beginShape.XForm.PinX.Value - shape.XForm.PinX.Value) < 0.05)
                            {
                                if (shape.XForm1D.EndY.Value < shape.XForm1D.BeginY.Value)
                                {
                                    val1 = StringTable.GetString2(-231362124);
                                    val2 = StringTable.GetString2(-231362172);
                                }
                                else
                                {
                                    val1 = StringTable.GetString2(-231362124);
                                    val2 = StringTable.GetString2(-231362438);
                                }
                            }
                            else if (Math.Abs(beginShape.XForm.PinY.Value - shape.XForm.PinY.Value) < 0.05)
                            {
                                if (shape.XForm1D.EndX.Value < shape.XForm1D.BeginX.Value)
                                {
                                    val1 = StringTable.GetString2(-231362471);
                                    val2 = StringTable.GetString2(-231362455);
                                }
                                else
                                {
                                    val1 = StringTable.GetString2(-231362149);
                                    val2 = StringTable.GetString2(-231362455);
                                }
                            }

                            Connection connection = FindConnectionByFormulas(collection, val1, val2);
                            rule.SetStartShapeConnection(connection);
                        }
                    }
                }
                else if (con.FromCell == StringTable.GetString2(-231413468))
                {
                    rule.SetEndShapeId(con.ToSheet);
                    endShape = page.Shapes.GetShapeIncludingChild((int)con.ToSheet);

                    string toCell = con.ToCell;
                    int index = ParseConnectionIndex(toCell);
                    if (index != -1)
                    {
                        ConnectionCollection connections = endShape.InheritConnections;
                        if (connections.Count > 0)
                        {
                            if (index - 1 < connections.Count)
                            {
                                Connection connection = ResolveConnection(endShape, connections[index - 1]);
                                rule.SetEndShapeConnection(connection);
                            }
                        }
                        else if (endShape.MasterShape != null && endShape.MasterShape.Connections != null && endShape.MasterShape.Connections.Count > 0 && index - 1 < endShape.MasterShape.Connections.Count)
                        {
                            rule.SetEndShapeConnection(endShape.MasterShape.Connections[index - 1]);
                        }
                    }
                    else if (toCell == StringTable.GetString2(-231455103))
                    {
                        ConnectionCollection collection = endShape.InheritConnections;
                        if (collection.Count > 0)
                        {
                            string val1 = string.Empty;
                            string val2 = string.Empty;

                            if (Math.Abs(endShape.XForm.PinX.Value - shape.XForm.PinX.Value) < 0.05)
                            {
                                if (shape.XForm1D.EndY.Value < shape.XForm1D.BeginY.Value)
                                {
                                    val1 = StringTable.GetString2(-231362124);
                                    val2 = StringTable.GetString2(-231362438);
                                }
                                else
                                {
                                    val1 = StringTable.GetString2(-231362124);
                                    val2 = StringTable.GetString2(-231362172);
                                }
                            }
                            else if (Math.Abs(endShape.XForm.PinY.Value - shape.XForm.PinY.Value) < 0.05)
                            {
                                if (shape.XForm1D.EndX.Value < shape.XForm1D.BeginX.Value)
                                {
                                    val1 = StringTable.GetString2(-231362149);
                                    val2 = StringTable.GetString2(-231362455);
                                }
                                else
                                {
                                    val1 = StringTable.GetString2(-231362471);
                                    val2 = StringTable.GetString2(-231362455);
                                }
                            }

                            Connection connection = FindConnectionByFormulas(collection, val1, val2);
                            rule.SetEndShapeConnection(connection);
                        }
                    }
                }
            }
        }

        return rule;
    }

    /// <summary>
    /// Returns the number that follows the string-table entry, read from 13 characters after the
    /// start of the match. Returns -1 when the entry is missing or the rest is not numeric.
    /// </summary>
    private int ParseConnectionIndex(string val)
    {
        int index = val.IndexOf(StringTable.GetString2(-231362249));
        if (index != -1)
        {
            string strIdx = val.Substring(index + 13);
            if (DataConversionHelper.IsNumericString(strIdx))
            {
                return ValueFormatter.ParseIntStrict(strIdx);
            }
        }

        return -1;
    }

    /// <summary>
    /// Any flag other than incoming or outgoing nodes returns the neighbours in both directions
    /// through GetAllNodeIds.
    /// </summary>
    private long[] GetConnectedShapeIdsOnPage(Page page, ConnectedShapesFlags flags, string category)
    {
        switch (flags)
        {
            case ConnectedShapesFlags.ConnectedShapesIncomingNodes:
                return this.GetIncomingNodeIds(page, flags, category);
            case ConnectedShapesFlags.ConnectedShapesOutgoingNodes:
                return this.GetOutgoingNodeIds(page, flags, category);
            default:
                return this.GetAllNodeIds(page, category);
        }
    }

    /// <summary>
    /// For each Connect record, the connector's arrows decide which FromCell entry is excluded.
    /// With an end arrow, or no begin arrow, one end is skipped; with only a begin arrow, the other
    /// end is skipped. Every other record is then offered to AddConnectedShape, so the cost grows
    /// with the square of the record count, and ids are not deduplicated.
    /// </summary>
    private long[] GetIncomingNodeIds(Page page, ConnectedShapesFlags flags, string category)
    {
        ArrayList ids = new ArrayList();
        for (int i = 0; i < page.Connects.Count; i++)
        {
            Aspose.Diagram.Shape refShape = page.Shapes.GetShape(page.Connects[i].FromSheet);
            if (flags == ConnectedShapesFlags.ConnectedShapesIncomingNodes)
            {
                if (page.Connects[i].FromCell != StringTable.GetString2(-231413438) && refShape != null && refShape.Line != null
                    && (refShape.Line.BeginArrow.Value <= 0 || refShape.Line.EndArrow.Value > 0))
                {
                    for (int j = 0; j < page.Connects.Count; j++)
                    {
                        if (i != j)
                        {
                            this.AddConnectedShape(page, category, ids, i, j);
                        }
                    }
                }
                else if (page.Connects[i].FromCell != StringTable.GetString2(-231413468) && refShape != null && refShape.Line != null
                    && refShape.Line.BeginArrow.Value > 0 && refShape.Line.EndArrow.Value <= 0)
                {
                    for (int j = 0; j < page.Connects.Count; j++)
                    {
                        if (i != j)
                        {
                            this.AddConnectedShape(page, category, ids, i, j);
                        }
                    }
                }
            }
        }
        return ArrayHelper2.ToLongArray(ids);
    }

    /// <summary>
    /// Mirrors GetIncomingNodeIds with the two FromCell entries swapped, so the same connector
    /// gives the shape on its other end.
    /// </summary>
    private long[] GetOutgoingNodeIds(Page page, ConnectedShapesFlags flags, string category)
    {
        ArrayList ids = new ArrayList();
        for (int i = 0; i < page.Connects.Count; i++)
        {
            Aspose.Diagram.Shape refShape = page.Shapes.GetShape(page.Connects[i].FromSheet);
            if (flags == ConnectedShapesFlags.ConnectedShapesOutgoingNodes)
            {
                if (page.Connects[i].FromCell != StringTable.GetString2(-231413468) && refShape != null && refShape.Line != null
                    && (refShape.Line.BeginArrow.Value <= 0 || refShape.Line.EndArrow.Value > 0))
                {
                    for (int j = 0; j < page.Connects.Count; j++)
                    {
                        if (i != j)
                        {
                            this.AddConnectedShape(page, category, ids, i, j);
                        }
                    }
                }
                else if (page.Connects[i].FromCell != StringTable.GetString2(-231413438) && refShape != null && refShape.Line != null
                    && refShape.Line.BeginArrow.Value > 0 && refShape.Line.EndArrow.Value <= 0)
                {
                    for (int j = 0; j < page.Connects.Count; j++)
                    {
                        if (i != j)
                        {
                            this.AddConnectedShape(page, category, ids, i, j);
                        }
                    }
                }
            }
        }
        return ArrayHelper2.ToLongArray(ids);
    }

    /// <summary>
    /// Adds record b's target when record a is glued to ownerShape and both records come from the
    /// same connector. acxw(b) is tested before Connects[b] is read, and the short-circuit
    /// &amp;&amp; keeps that index from being read when it is false. An empty category adds the id
    /// directly, while a category goes through the lookup by afqe.
    /// </summary>
    private void AddConnectedShape(Page page, string category, ArrayList ids, int a, int b)
    {
        if (page.Connects[a].ToSheet == ownerShape.ID
            && page.Connects.acxw(b)
            && page.Connects[a].FromSheet == page.Connects[b].FromSheet)
        {
            if (category == null || category.Length == 0)
            {
                ids.Add(page.Connects[b].ToSheet);
            }
            else
            {
                Aspose.Diagram.Shape refShape = page.Shapes.afqe(page.Connects[b].ToSheet);
                this.AddIfCategoryMatches(refShape, category, ids);
            }
        }
    }

    /// <summary>
    /// Only the records stored directly before and after each record are paired, so connector ends
    /// that are not adjacent in page.Connects are not found.
    /// </summary>
    private long[] GetAllNodeIds(Page page, string category)
    {
        ArrayList ids = new ArrayList();
        for (int i = 0; i < page.Connects.Count; i++)
        {
            this.AddConnectedShape(page, category, ids, i, i - 1);
            this.AddConnectedShape(page, category, ids, i, i + 1);
        }
        return ArrayHelper2.ToLongArray(ids);
    }

    private void AddIfCategoryMatches(Aspose.Diagram.Shape shape, string category, ArrayList ids)
    {
        if (shape != null && this.HasCategory(category, shape))
        {
            ids.Add(shape.ID);
        }
    }

    /// <summary>
    /// Reads the user row that agdf returns for a string-table name and splits its value on ';'.
    /// The match is exact and case-sensitive: "Flow;Process" matches "Process" but not "process".
    /// </summary>
    private bool HasCategory(string category, Aspose.Diagram.Shape shape)
    {
        User user = shape.Users.agdf(StringTable.GetString2(-231364518));
        if (user == null)
            return false;

        string categories = user.Value.Val;
        string[] parts = categories.Split(new char[] { ';' });
        foreach (string part in parts)
        {
            if (category == part)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Selects the connectors glued to a 2-D owner, or the shapes a 1-D owner is glued to. When
    /// another shape is given and there are results, they are intersected with that shape's glue of
    /// the opposite dimension. For example, own ids {5, 8} and the other shape's {8, 9} give {8}.
    /// </summary>
    private long[] GetGluedShapeIdsOnPage(Page page, GluedShapesFlags flags, string category, Aspose.Diagram.Shape shape)
    {
        ArrayList ids = null;
        switch (flags)
        {
            case GluedShapesFlags.GluedShapesIncoming1D:
            case GluedShapesFlags.GluedShapesOutgoing1D:
            case GluedShapesFlags.GluedShapesAll1D:
                ids = this.GetGlued1DShapes(page, flags, category);
                break;
            case GluedShapesFlags.GluedShapesIncoming2D:
            case GluedShapesFlags.GluedShapesOutgoing2D:
            case GluedShapesFlags.GluedShapesAll2D:
                ids = this.GetGlued2DShapes(page, flags, category);
                break;
        }

        if ((shape == null) || (ids.Count == 0))
            return ArrayHelper2.ToLongArray(ids);

        {   // cross result
            long[] ownIds;
            long[] otherIds;
            ownIds = ArrayHelper2.ToLongArray(ids);
            otherIds = shape.OneD ? shape.GluedShapes(GluedShapesFlags.GluedShapesAll2D, null, null) : shape.GluedShapes(GluedShapesFlags.GluedShapesAll1D, null, null);
            return this.Intersect(ownIds, otherIds);
        }
    }

    /// <summary>
    /// Adds a value once for each equal pair, so {8, 8} and {8} give {8, 8}. The result follows the
    /// order of the first array.
    /// </summary>
    private long[] Intersect(long[] first, long[] second)
    {
        ArrayList ids = new ArrayList();
        foreach (long a in first)
        {
            foreach (long b in second)
            {
                if (a == b)
                    ids.Add(a);
            }
        }
        return ArrayHelper2.ToLongArray(ids);
    }

    /// <summary>
    /// Empty for a 1-D owner. Collects the FromSheet of records that target the owner. Incoming
    /// keeps the FromCell that BuildConnectorRule treats as the end side, outgoing keeps the start
    /// side, and All1D keeps both.
    /// </summary>
    private ArrayList GetGlued1DShapes(Page page, GluedShapesFlags flags, string category)
    {
        ArrayList ids = new ArrayList();
        if (ownerShape.OneD)
            return ids;

        for (int i = 0; i < page.Connects.Count; i++)
        {
            if (page.Connects[i].ToSheet == ownerShape.ID)
            {
                if ((flags != GluedShapesFlags.GluedShapesIncoming1D || page.Connects[i].FromCell == StringTable.GetString2(-231413468))
                    && (flags != GluedShapesFlags.GluedShapesOutgoing1D || page.Connects[i].FromCell == StringTable.GetString2(-231413438)))
                {
                    if (category == null || category.Length == 0)
                    {
                        ids.Add(page.Connects[i].FromSheet);
                    }
                    else
                    {
                        Aspose.Diagram.Shape refShape = page.Shapes.afqe(page.Connects[i].FromSheet);
                        this.AddIfCategoryMatches(refShape, category, ids);
                    }
                }
            }
        }

        return ids;
    }

    /// <summary>
    /// Empty unless the owner is 1-D. Collects the ToSheet of records coming from the owner.
    /// Incoming2D keeps the start-side FromCell, Outgoing2D keeps the end side, and All2D keeps
    /// both.
    /// </summary>
    private ArrayList GetGlued2DShapes(Page page, GluedShapesFlags flags, string category)
    {
        ArrayList ids = new ArrayList();
        if (!ownerShape.OneD)
            return ids;

        for (int i = 0; i < page.Connects.Count; i++)
        {
            if ((flags != GluedShapesFlags.GluedShapesIncoming2D || page.Connects[i].FromCell == StringTable.GetString2(-231413438))
                && (flags != GluedShapesFlags.GluedShapesOutgoing2D || page.Connects[i].FromCell == StringTable.GetString2(-231413468)))
            {
                if (page.Connects[i].FromSheet == ownerShape.ID)
                {
                    if (category == null || category.Length == 0)
                    {
                        ids.Add(page.Connects[i].ToSheet);
                    }
                    else
                    {
                        Aspose.Diagram.Shape refShape = page.Shapes.afqe(page.Connects[i].ToSheet);
                        this.AddIfCategoryMatches(refShape, category, ids);
                    }
                }
            }
        }

        return ids;
    }

    /// <summary>
    /// Follows the last child through nested groups. Group G with children A and H, where H holds B
    /// and C, gives C. A group with no children is returned itself, including when it is the last
    /// child of its parent.
    /// </summary>
    internal static Aspose.Diagram.Shape GetInnermostShape(Aspose.Diagram.Shape shape)
    {
        if ((shape.Type == ShapeValue.Group) && (shape.Shapes.Count > 0))
        {
            Aspose.Diagram.Shape subShape = shape.Shapes[shape.Shapes.Count - 1];
            if (subShape.Type == ShapeValue.Group)
                return GetInnermostShape(subShape);
            else return subShape;
        }

        return shape;
    }

    /// <summary>
    /// Checks only the page's top-level shapes. Each shape whose relationships formula holds the
    /// separator is matched with a string-table regex. Group 1 is compared as a number with
    /// shape.ID, and group 2 is compared with NameU or Name. A shape that refers to the target
    /// several times is added once per match.
    /// </summary>
    private long[] GetDependentShapeIdsOnPage(Page page, Aspose.Diagram.Shape shape)
    {
        ArrayList ids = new ArrayList();
        foreach (Aspose.Diagram.Shape refShape in page.Shapes)
        {
            if (refShape.Layout != null)
            {
                int index = refShape.Layout.Relationships.Ufe.F.IndexOf(StringTable.GetString2(-231433998));
                if (index != -1)
                {
                    Regex txtReg = new Regex(StringTable.GetString2(-231364573), RegexOptions.Compiled);
                    foreach (Match match in txtReg.Matches(refShape.Layout.Relationships.Ufe.F))
                    {
                        if (match.Groups[1].Success)
                        {
                            double id = ValueFormatter.ParseDoubleOrZero(match.Groups[1].Value);
                            if (shape.ID == id)
                            {
                                ids.Add(refShape.ID);
                            }
                        }
                        else if (match.Groups[2].Success)
                        {
                            string name = match.Groups[2].Value;
                            if (shape.NameU == name || shape.Name == name)
                            {
                                ids.Add(refShape.ID);
                            }
                        }
                    }
                }
            }
        }
        return ArrayHelper2.ToLongArray(ids);
    }

    /// <summary>
    /// Rewrites every match of a string-table pattern into the referenced shape's name followed by
    /// the delimiter. Returns the formula unchanged when the shape has no page.
    /// </summary>
    public static string ReplaceShapeReferences(Aspose.Diagram.Shape shape, string formula)
    {
        if (shape.Page == null)
            return formula;

        MatchCollection matches = Regex.Matches(formula, StringTable.GetString2(-231364360), RegexOptions.Compiled);
        foreach (Match match in matches)
        {
            if (match.Success)
            {
                string strIndex = match.Groups[1].Value;
                // The parse sits outside the try block, so only failures in the lookup and
                // replacement are swallowed, leaving that reference as it was.
                int index = ValueFormatter.ParseIntStrict(strIndex);
                try
                {
                    Aspose.Diagram.Shape refShape = shape.Page.Shapes.GetShapeIncludingChild(index);
                    if (refShape != null)
                    {
                        string strSn = refShape.Name;
                        // Replace acts on every occurrence. Because the delimiter follows the
                        // digits, rewriting the reference to id 1 does not touch a reference to id
                        // 11.
                        formula = formula.Replace(StringTable.GetString2(-231414072) + strIndex + StringTable.GetString2(-231362135), strSn + StringTable.GetString2(-231362135));
                    }
                }
                catch
                {
                }
            }
        }

        return formula;
    }

    /// <summary>
    /// Raises a diagram error when the nearest page or master context is a master, returns the page
    /// of a page context, and returns null when the chain holds neither.
    /// </summary>
    private Aspose.Diagram.Page GetPage()
    {
        Aspose.Diagram.Page page = null;
        ParentContext context = this.FindPageOrMasterContext();

        if (context is Aspose.Diagram.Master.dlw)
        {
            DiagramErrors.ThrowDiagramError(LocalizedStrings.Lookup(StringTable.GetString2(-231364405)));
        }
        else if (context is Aspose.Diagram.Page.dmc)
        {
            page = ((Aspose.Diagram.Page.dmc)context).aeow();
        }

        return page;
    }

    /// <summary>
    /// Climbs the parent contexts of ownerShape via wol() until it meets a Master.dlw or Page.dmc.
    /// Returns null when the chain ends first.
    /// </summary>
    private ParentContext FindPageOrMasterContext()
    {
        ParentContext context = ownerShape.afny().wol();

        while (context != null)
        {
            if (context is Aspose.Diagram.Master.dlw || context is Aspose.Diagram.Page.dmc)
            {
                return context;
            }
            context = context.wol();
        }

        return context;
    }
}
