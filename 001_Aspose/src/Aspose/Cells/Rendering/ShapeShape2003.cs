/*
 * Draws one shape onto an AbstractGraphics and works out the box it covers. It picks the drawing
 * routine from ShapeType and, for CellsDrawing shapes, from AutoShapeType, calling one static
 * ShapeHelperShape2003 routine per kind with this instance. Render() is the entry point: it checks
 * the shape is drawable, draws it through Render(g, isToImage), then calls DrawEvaluation. Before
 * drawing, Render(g, isToImage) calls SetShapeActualRect once, guarded by the shared isCalculated
 * flag, which turns OriginalRect into actualRect by adding line weight, border or rotated bounds
 * for each kind. SetShapeActualRectPDF fills actualRectpdf in a similar way and sets the same
 * flag, and group shapes recurse into their children, drawing charts as PNG images.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;
using Aspose.Cells.Rendering.Graphic;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Sets Is03 on construction and overrides the base drawer's Render, SetShapeActualRect,
    /// SetShapeActualRectPDF and Check. Every helper call passes this instance itself, so the
    /// helpers read its rectangles, line, rotation and text straight from it.
    /// </summary>
    class ShapeShape2003: BaseShapeDrawing
    {
        /// <summary>
        /// Passes shapeType to the base constructor, then sets Is03, so every instance of this
        /// class carries that flag from construction on.
        /// </summary>
        public ShapeShape2003(ShapeType shapeType)
            : base(shapeType)
        {
            this.Is03 = true;
        }

        /// <summary>
        /// Full draw onto this.Graphics. A failed Check() returns before anything is drawn and
        /// before the evaluation step runs. Otherwise the shape is drawn with isToImage set to
        /// true, and DrawEvaluation runs only after that drawing, including any group children, has
        /// returned.
        /// </summary>
        public override void Render()
        {
            // Check() passes for Line and StraightConnector auto shapes whatever their size, and
            // otherwise only when ActualRect has positive width and height, so a zero-size box
            // leaves the surface untouched.
            if (!Check())
            {
                return;
            }

            // isToImage is true only on this top-level call; group children are drawn with false,
            // so the image position adjustment is made once, for the outermost shape only.
            Render(this.Graphics,true);

            // Called last, after all drawing of this shape and of any children it contains.
            this.DrawEvaluation();
        }

        /// <summary>
        /// Draws this shape onto g, which can be a surface other than this.Graphics; group drawing
        /// passes its own g down so children land on the same surface under the group's transform.
        /// Shape kinds missing from both switches reach no helper and draw nothing.
        /// </summary>
        public override void Render(AbstractGraphics g,bool isToImage)
        {
            // actualRect is computed lazily: the first call fills it and sets isCalculated, and
            // later calls reuse it. An earlier SetShapeActualRectPDF call also sets isCalculated,
            // and then this computation is skipped.
            if (!isCalculated)
            {
                SetShapeActualRect();
            }

            // Only the top-level Render() passes true here; children of a group are drawn with
            // false and so skip this adjustment.
            if (isToImage)
            {
                AdjustShapePositionForToImage();
            }
            switch (this.Type)
            {
                case ShapeType.Group:
                    // The angle and flips are read from SourceShape; any angle above zero or
                    // either flip applies the group transform, while an unrotated, unflipped group
                    // leaves g as it is.
                    double sourceAngle = SourceShape.PositiveRotationAngle;
                    if ((sourceAngle > 0 || SourceShape.IsFlippedHorizontally) || SourceShape.IsFlippedVertically)
                    {
                        // The matrix from CalcTransform is multiplied into g before the loop, so
                        // it is part of the state each child saves and every child draws inside
                        // the group's rotated or flipped frame.
                        Matrix saveMatrix = ShapeHelperShape2003.CalcTransform(this);
                        g.MultiplyTransform(saveMatrix);                        
                    }
                    // Children are drawn in list order, so later entries paint over earlier ones
                    // where they overlap; an empty list draws nothing for the group.
                    for (int i = 0; i < this.GroupShapeList.Count; i++)
                    {
                        // Each child's drawing is bracketed by Save and Restore so transforms or
                        // clips a child sets on g do not carry over to its siblings; Restore
                        // brings g back to the state that still holds the group transform.
                        System.Drawing.Drawing2D.GraphicsState gsShape = g.Save(); 
                        // The cast requires every entry in GroupShapeList to be a ShapeShape2003;
                        // an entry of any other type throws InvalidCastException here.
                        ShapeShape2003 gs = (ShapeShape2003)this.GroupShapeList[i];
                        // Set before the child is drawn, so anything that reads IsRenderAlone
                        // during the child's drawing sees false.
                        gs.IsRenderAlone = false;

                        if (gs.IsChart)
                        {
                            // The chart takes over the group's PDF and export flags before it
                            // renders, so its image is produced under the same output mode as the
                            // group around it.
                            Chart ch = gs.Chart;
                            ch.IsCallByPdf = this.IsCallByPdf;
                            ch.IsExportShapeByRender = this.IsExportShapeByRender;

                            // The chart is rendered to an in-memory PNG and then drawn as a
                            // bitmap; the using blocks dispose the stream and the image once the
                            // draw is done.
                            using (MemoryStream ms = new MemoryStream())
                            {
                                ch.ToImage(ms, ImageType.Png);
                                // Rewinds the stream after ToImage has written to it, so
                                // Image.FromStream reads from the first byte.
                                ms.Position = 0;
                                // An empty stream means ToImage wrote nothing, and the chart is
                                // skipped instead of handing Image.FromStream no data, which it
                                // cannot decode.
                                if (ms.Length > 0)
                                {
                                    using (System.Drawing.Image im = System.Drawing.Image.FromStream(ms))
                                    {
                                        // A bitmap with zero width or height is skipped, since it
                                        // would give an empty source rectangle.
                                        if (im.Width > 0 && im.Height > 0)
                                        {
                                            // The source rectangle covers the whole bitmap in
                                            // pixels and the destination is the child's
                                            // OriginalRect, so the picture is stretched or shrunk
                                            // to that box; a 400 by 300 pixel image into a 200 by
                                            // 150 rect is drawn at half size both ways.
                                            RectangleF rf = new System.Drawing.RectangleF(0, 0, im.Width, im.Height);
                                            RectangleF destRect = gs.OriginalRect;

                                            g.DrawImage(im, destRect, rf, System.Drawing.GraphicsUnit.Pixel);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Non-chart children recurse through this same method with isToImage
                            // false; a child that is itself a group multiplies its own transform
                            // on top of this group's.
                            gs.Render(g, false);
                        }
                        g.Restore(gsShape);
                    }
                    break;
                case ShapeType.TextBox:
                    // TextBox shapes share DrawTextBox with the TextBox auto shape handled in the
                    // CellsDrawing switch.
                    ShapeHelperShape2003.DrawTextBox(g, this);
                    break;
                case ShapeType.Line:
                    // Line shapes share DrawShapeArrow with the Line and StraightConnector auto
                    // shapes further down.
                    ShapeHelperShape2003.DrawShapeArrow(g, this);
                    break;
                case ShapeType.Rectangle:
                    // A Rectangle-type shape is drawn with rounded corners when its AutoShapeType
                    // is RoundedRectangle and with DrawRectangle1 otherwise; the CellsDrawing
                    // Rectangle case below uses DrawRectangle, a different helper.
                    if (this.AutoShapeType == Aspose.Cells.Drawing.AutoShapeType.RoundedRectangle)
                    {
                        ShapeHelperShape2003.DrawRoundRectangle(g, this);
                    }
                    else
                    {
                        ShapeHelperShape2003.DrawRectangle1(g, this);
                    }
                    break;
                case ShapeType.Oval:
                    // The Oval shape type uses DrawOval, while the Oval auto shape uses
                    // DrawShapeOval.
                    ShapeHelperShape2003.DrawOval(g, this);
                    break;
                // Form controls from GroupBox to Spinner each map to one dedicated helper;
                // GroupBox, Button, CheckBox, RadioButton, ListBox and ComboBox get their own box
                // rules in SetShapeActualRect.
                case ShapeType.GroupBox:
                    ShapeHelperShape2003.DrawGroupBox(g, this);
                    break;
                case ShapeType.Button:
                    ShapeHelperShape2003.DrawButton(g, this);
                    break;
                case ShapeType.CheckBox:
                    ShapeHelperShape2003.DrawCheckBox(g, this);
                    break;
                case ShapeType.RadioButton:
                    ShapeHelperShape2003.DrawRadioButton(g, this);
                    break;
                case ShapeType.ListBox:
                    ShapeHelperShape2003.DrawListBox(g, this);
                    break;
                case ShapeType.ComboBox:
                    ShapeHelperShape2003.DrawComboBox(g, this);
                    break;
                // Label, ScrollBar, Spinner, Polygon and DialogBox have no case in
                // SetShapeActualRect, so their actualRect stays equal to OriginalRect.
                case ShapeType.Label:
                    ShapeHelperShape2003.DrawLabel(g, this);
                    break;
                case ShapeType.Comment:
                    // Comment shapes take their box from ShapeUtil.GetCommentShapeSize when the
                    // actual rect is worked out.
                    ShapeHelperShape2003.DrawComment(g, this);
                    break;
                case ShapeType.ScrollBar:
                    ShapeHelperShape2003.DrawScrollBar(g, this);
                    break;
                case ShapeType.Spinner:
                    ShapeHelperShape2003.DrawSpinner(g, this);
                    break;
                case ShapeType.Picture:
                    // Pictures take rotated bounds for their box only outside PDF calls; see the
                    // Picture case in SetShapeActualRect.
                    ShapeHelperShape2003.DrawPicture(g, this);
                    break;
                case ShapeType.OleObject:
                    ShapeHelperShape2003.DrawOleObject(g, this);
                    break;
                case ShapeType.Polygon:
                    // Polygon shapes go through the freeform helper, as do NotPrimitive auto
                    // shapes and unlisted auto shapes that carry path data.
                    ShapeHelperShape2003.DrawFreeform(g, this);
                    break;
                case ShapeType.DialogBox:
                    ShapeHelperShape2003.DrawDialogBox(g, this);
                    break;
                case ShapeType.CellsDrawing:

                    // CellsDrawing shapes are drawn by AutoShapeType; each listed case maps to one
                    // helper, a few helpers are shared between cases, and unlisted kinds fall to
                    // the freeform check at the end.
                    switch (AutoShapeType)
                    {
                        // Line and StraightConnector both use DrawShapeArrow, the routine also
                        // used by the Line shape type.
                        case AutoShapeType.Line:
                            ShapeHelperShape2003.DrawShapeArrow(g, this);
                            break;
                        case AutoShapeType.StraightConnector:
                            ShapeHelperShape2003.DrawShapeArrow(g, this);
                            break;
                        case AutoShapeType.RectangularCallout:
                            // Both rectangular callouts share one box computation in
                            // SetShapeActualRect with OvalCallout.
                            ShapeHelperShape2003.DrawRectangularCallout(g, this);
                            break;
                        case AutoShapeType.RoundedRectangularCallout:
                            ShapeHelperShape2003.DrawRoundRectangularCallout(g, this);
                            break;
                        case AutoShapeType.RightArrow:
                            // RightArrow is the only arrow here whose box is rotated with its own
                            // geometry-aware helper; the left, down and up arrows only grow by the
                            // line weight.
                            ShapeHelperShape2003.DrawShapeRightArrow(g, this);
                            break;
                        case AutoShapeType.LeftArrow:
                            ShapeHelperShape2003.DrawShapeLeftArrow(g, this);
                            break;
                        case AutoShapeType.LeftRightArrow:
                            ShapeHelperShape2003.DrawShapeLeftRightArrow(g, this);
                            break;
                        case AutoShapeType.DownArrow:
                            ShapeHelperShape2003.DrawShapeDownArrow(g, this);
                            break;
                        case AutoShapeType.UpArrow:
                            ShapeHelperShape2003.DrawShapeUpArrow(g, this);
                            break;
                        case AutoShapeType.UpDownArrow:
                            ShapeHelperShape2003.DrawShapeUpDownArrow(g, this);
                            break;
                        case AutoShapeType.QuadArrow:
                            ShapeHelperShape2003.DrawShapeQuadArrow(g, this);
                            break;
                        case AutoShapeType.FlowChartProcess:
                            // Each flowchart kind has its own helper; none of them has a case in
                            // SetShapeActualRect, so all take the default box rule there.
                            ShapeHelperShape2003.DrawFlowChartProcess(g, this);
                            break;
                        case AutoShapeType.FlowChartCard:
                            ShapeHelperShape2003.DrawFlowchartCard(g, this);
                            break;
                        case AutoShapeType.FlowChartCollate:
                            ShapeHelperShape2003.DrawFlowchartCollate(g, this);
                            break;
                        case AutoShapeType.FlowChartData:
                            ShapeHelperShape2003.DrawFlowchartData(g, this);
                            break;
                        case AutoShapeType.FlowChartDelay:
                            ShapeHelperShape2003.DrawFlowchartDelay(g, this);
                            break;
                        case AutoShapeType.FlowChartDirectAccessStorage:
                            ShapeHelperShape2003.DrawFlowchartDirectAccessStorage(g, this);
                            break;
                        case AutoShapeType.FlowChartDisplay:
                            ShapeHelperShape2003.DrawFlowchartDisplay(g, this);
                            break;
                        case AutoShapeType.FlowChartDocument:
                            ShapeHelperShape2003.DrawFlowchartDocument(g, this);
                            break;
                        case AutoShapeType.FlowChartInternalStorage:
                            ShapeHelperShape2003.DrawFlowchartInternalStorage(g, this);
                            break;
                        case AutoShapeType.FlowChartMagneticDisk:
                            ShapeHelperShape2003.DrawFlowchartMagneticDisk(g, this);
                            break;
                        case AutoShapeType.FlowChartManualInput:
                            ShapeHelperShape2003.DrawFlowchartManualInput(g, this);
                            break;
                        case AutoShapeType.FlowChartManualOperation:
                            ShapeHelperShape2003.DrawFlowchartManualOperation(g, this);
                            break;
                        case AutoShapeType.FlowChartMerge:
                            ShapeHelperShape2003.DrawFlowchartMerge(g, this);
                            break;
                        case AutoShapeType.FlowChartMultidocument:
                            ShapeHelperShape2003.DrawFlowchartMultidocument(g, this);
                            break;
                        case AutoShapeType.FlowChartOffpageConnector:
                            ShapeHelperShape2003.DrawFlowchartOffpageConnector(g, this);
                            break;
                        case AutoShapeType.FlowChartPredefinedProcess:
                            ShapeHelperShape2003.DrawFlowchartPredefinedProcess(g, this);
                            break;
                        case AutoShapeType.FlowChartPunchedTape:
                            ShapeHelperShape2003.DrawFlowchartPunchedTape(g, this);
                            break;
                        case AutoShapeType.FlowChartSequentialAccessStorage:
                            ShapeHelperShape2003.DrawFlowchartSequentialAccessStorage(g, this);
                            break;
                        case AutoShapeType.FlowChartSort:
                            ShapeHelperShape2003.DrawFlowchartSort(g, this);
                            break;
                        case AutoShapeType.FlowChartStoredData:
                            ShapeHelperShape2003.DrawFlowchartStoredData(g, this);
                            break;
                        case AutoShapeType.FlowChartTerminator:
                            ShapeHelperShape2003.DrawFlowchartTerminator(g, this);
                            break;
                        case AutoShapeType.FlowChartSummingJunction:
                            ShapeHelperShape2003.DrawFlowChartSummingJunction(g, this);
                            break;
                        case AutoShapeType.FlowChartOr:
                            ShapeHelperShape2003.DrawFlowChartOr(g, this);
                            break;
                        case AutoShapeType.FlowChartDecision:
                            ShapeHelperShape2003.DrawFlowchartDecision(g, this);
                            break;
                        case AutoShapeType.FlowChartAlternateProcess:
                            ShapeHelperShape2003.DrawFlowchartAlternateProcess(g, this);
                            break;
                        case AutoShapeType.FlowChartExtract:
                            ShapeHelperShape2003.DrawFlowchartExtract(g, this);
                            break;
                        case AutoShapeType.FlowChartPreparation:
                            ShapeHelperShape2003.DrawFlowchartPreparation(g, this);
                            break;
                        case AutoShapeType.FlowChartConnector:
                            ShapeHelperShape2003.DrawFlowchartConnector(g, this);
                            break;
                        case AutoShapeType.Parallelogram:
                            ShapeHelperShape2003.DrawParallelogram(g, this);
                            break;
                        case AutoShapeType.Trapezoid:
                            ShapeHelperShape2003.DrawTrapezoid(g, this);
                            break;
                        case AutoShapeType.Diamond:
                            ShapeHelperShape2003.DrawDiamond(g, this);
                            break;
                        case AutoShapeType.RoundedRectangle:
                            // RoundedRectangle here reaches the same DrawRoundRectangle helper as
                            // a Rectangle-type shape with that AutoShapeType.
                            ShapeHelperShape2003.DrawRoundRectangle(g, this);
                            break;
                        case AutoShapeType.Octagon:
                            ShapeHelperShape2003.DrawOctagon(g, this);
                            break;
                        case AutoShapeType.IsoscelesTriangle:
                            ShapeHelperShape2003.DrawTriangle(g, this);
                            break;
                        case AutoShapeType.RightTriangle:
                            ShapeHelperShape2003.DrawRightTriangle(g, this);
                            break;
                        case AutoShapeType.Oval:
                            // Oval auto shapes use DrawShapeOval, not the DrawOval helper used for
                            // the Oval shape type.
                            ShapeHelperShape2003.DrawShapeOval(g, this);
                            break;
                        case AutoShapeType.Hexagon:
                            ShapeHelperShape2003.DrawShapeHexagon(g, this);
                            break;
                        case AutoShapeType.Cross:
                            ShapeHelperShape2003.DrawCross(g, this);
                            break;
                        case AutoShapeType.RegularPentagon:
                            ShapeHelperShape2003.DrawRegularPentagon(g, this);
                            break;
                        case AutoShapeType.Can:
                            ShapeHelperShape2003.DrawCan(g, this);
                            break;
                        case AutoShapeType.Cube:
                            ShapeHelperShape2003.DrawCube(g, this);
                            break;
                        case AutoShapeType.Bevel:
                            ShapeHelperShape2003.DrawBevel(g, this);
                            break;
                        case AutoShapeType.FoldedCorner:
                            ShapeHelperShape2003.DrawFoldedCorner(g, this);
                            break;
                        case AutoShapeType.SmileyFace:
                            ShapeHelperShape2003.DrawSmileFace(g, this);
                            break;
                        case AutoShapeType.Donut:
                            ShapeHelperShape2003.DrawDonut(g, this);
                            break;
                        case AutoShapeType.LightningBolt:
                            ShapeHelperShape2003.DrawLightningBolt(g, this);
                            break;
                        case AutoShapeType.Sun:
                            ShapeHelperShape2003.DrawSun(g, this);
                            break;
                        case AutoShapeType.Plaque:
                            ShapeHelperShape2003.DrawPlaque(g, this);
                            break;
                        case AutoShapeType.BentArrow:
                            ShapeHelperShape2003.DrawBentArrow(g, this);
                            break;
                        case AutoShapeType.Explosion1:
                            ShapeHelperShape2003.DrawExplosion1(g, this);
                            break;
                        case AutoShapeType.Explosion2:
                            ShapeHelperShape2003.DrawExplosion2(g, this);
                            break;
                        case AutoShapeType.Star4:
                            ShapeHelperShape2003.DrawPointStar4(g, this);
                            break;
                        case AutoShapeType.Star5:
                            ShapeHelperShape2003.DrawPointStar5(g, this);
                            break;
                        case AutoShapeType.Star8:
                            ShapeHelperShape2003.DrawPointStar8(g, this);
                            break;
                        case AutoShapeType.Star16:
                            ShapeHelperShape2003.DrawPointStar16(g, this);
                            break;
                        case AutoShapeType.Star24:
                            ShapeHelperShape2003.DrawPointStar24(g, this);
                            break;
                        case AutoShapeType.Star32:
                            ShapeHelperShape2003.DrawPointStar32(g, this);
                            break;
                        case AutoShapeType.LeftBrace:
                            // Left braces get their own box rule: rotated bounds when rotated,
                            // otherwise growth by the full line weight on every side.
                            ShapeHelperShape2003.DrawLeftBrace(g, this);
                            break;
                        case AutoShapeType.RightBrace:
                            ShapeHelperShape2003.DrawRightBrace(g, this);
                            break;
                        case AutoShapeType.DoubleBrace:
                            ShapeHelperShape2003.DrawDoubleBrace(g, this);
                            break;
                        case AutoShapeType.Arc:
                            ShapeHelperShape2003.DrawArc(g, this);
                            break;
                        case AutoShapeType.DoubleBracket:
                            ShapeHelperShape2003.DrawDoubleBracket(g, this);
                            break;
                        case AutoShapeType.UpRibbon:
                            ShapeHelperShape2003.DrawUpRibbon(g, this);
                            break;
                        case AutoShapeType.DownRibbon:
                            ShapeHelperShape2003.DrawDownRibbon(g, this);
                            break;
                        case AutoShapeType.LeftUpArrow:
                            ShapeHelperShape2003.DrawLeftUpArrow(g, this);
                            break;
                        case AutoShapeType.BentUpArrow:
                            ShapeHelperShape2003.DrawBentUpArrow(g, this);
                            break;
                        case AutoShapeType.NotchedRightArrow:
                            ShapeHelperShape2003.DrawNotchedRightArrow(g, this);
                            break;
                        case AutoShapeType.HomePlate:
                            // HomePlate is drawn by DrawPentagon; the RegularPentagon case above
                            // uses DrawRegularPentagon.
                            ShapeHelperShape2003.DrawPentagon(g, this);
                            break;
                        case AutoShapeType.Chevron:
                            ShapeHelperShape2003.DrawChevron(g, this);
                            break;
                        case AutoShapeType.StripedRightArrow:
                            ShapeHelperShape2003.DrawStripedRightArrow(g, this);
                            break;

                        case AutoShapeType.TextBox:
                            // TextBox auto shapes use the same DrawTextBox helper as the TextBox
                            // shape type.
                            ShapeHelperShape2003.DrawTextBox(g, this);
                            break;
                        case AutoShapeType.Rectangle:
                            // Rectangle auto shapes use DrawRectangle, which differs from the
                            // DrawRectangle1 used for the Rectangle shape type.
                            ShapeHelperShape2003.DrawRectangle(g, this);
                            break;
                        case AutoShapeType.RightArrowCallout:
                            ShapeHelperShape2003.DrawRightArrowCallout(g, this);
                            break;
                        case AutoShapeType.LeftArrowCallout:
                            ShapeHelperShape2003.DrawLeftArrowCallout(g, this);
                            break;
                        case AutoShapeType.UpArrowCallout:
                            ShapeHelperShape2003.DrawUpArrowCallout(g, this);
                            break;
                        case AutoShapeType.DownArrowCallout:
                            ShapeHelperShape2003.DrawDownArrowCallout(g, this);
                            break;
                        case AutoShapeType.LeftRightArrowCallout:
                            ShapeHelperShape2003.DrawLeftRightArrowCallout(g, this);
                            break;
                        case AutoShapeType.UpDownArrowCallout:
                            ShapeHelperShape2003.DrawUpDownArrowCallout(g, this);
                            break;
                        case AutoShapeType.QuadArrowCallout:
                            ShapeHelperShape2003.DrawQuadArrowCallout(g, this);
                            break;
                        case AutoShapeType.LeftRightUpArrow:
                            ShapeHelperShape2003.DrawLeftRightUpArrow(g, this);
                            break;
                        case AutoShapeType.VerticalScroll:
                            ShapeHelperShape2003.DrawVerticalScroll(g, this);
                            break;
                        case AutoShapeType.HorizontalScroll:
                            ShapeHelperShape2003.DrawHorizontalScroll(g, this);
                            break;
                        case AutoShapeType.Wave:
                            ShapeHelperShape2003.DrawWave(g, this);
                            break;
                        case AutoShapeType.DoubleWave:
                            ShapeHelperShape2003.DrawDoubleWave(g, this);
                            break;
                        case AutoShapeType.UTurnArrow:
                            ShapeHelperShape2003.DrawUTurnArrow(g, this);
                            break;
                        case AutoShapeType.BentConnector2:
                            // Bent and curved connectors each have their own helper; their boxes
                            // are worked out separately in SetShapeActualRect from rotation or
                            // from the connector's own geometry.
                            ShapeHelperShape2003.DrawBentConnector2(g, this);
                            break;
                        case AutoShapeType.ElbowConnector:
                            ShapeHelperShape2003.DrawElbowConnector(g, this);
                            break;
                        case AutoShapeType.BentConnector4:
                            ShapeHelperShape2003.DrawBentConnector4(g, this);
                            break;
                        case AutoShapeType.BentConnector5:
                            ShapeHelperShape2003.DrawBentConnector5(g, this);
                            break;
                        case AutoShapeType.CurvedConnector:
                            ShapeHelperShape2003.DrawCurvedConnector(g, this);
                            break;
                        case AutoShapeType.CurvedConnector2:
                            ShapeHelperShape2003.DrawCurvedConnector2(g, this);
                            break;
                        case AutoShapeType.CurvedConnector4:
                            ShapeHelperShape2003.DrawCurvedConnector4(g, this);
                            break;
                        case AutoShapeType.CurvedConnector5:
                            ShapeHelperShape2003.DrawCurvedConnector5(g, this);
                            break;
                        case AutoShapeType.BlockArc:
                            ShapeHelperShape2003.DrawBlockArc(g, this);
                            break;
                        case AutoShapeType.Moon:
                            ShapeHelperShape2003.DrawMoon(g, this);
                            break;
                        case AutoShapeType.Heart:
                            ShapeHelperShape2003.DrawHeart(g, this);
                            break;
                        case AutoShapeType.CurvedRightArrow:
                            ShapeHelperShape2003.DrawCurvedRightArrow(g, this);
                            break;
                        case AutoShapeType.NoSymbol:
                            ShapeHelperShape2003.DrawNoSymbol(g, this);
                            break;
                        case AutoShapeType.LineCalloutWithBorder1:
                            // Only LineCalloutWithBorder1 has a dedicated box computation in
                            // SetShapeActualRect; the other line callouts below take the default
                            // rule.
                            ShapeHelperShape2003.DrawLineCalloutWithBorder1(g, this);
                            break;
                        case AutoShapeType.LineCalloutWithBorder2:
                            ShapeHelperShape2003.DrawLineCalloutWithBorder2(g, this);
                            break;
                        case AutoShapeType.LineCalloutWithBorder3:
                            ShapeHelperShape2003.DrawLineCalloutWithBorder3(g, this);
                            break;
                        case AutoShapeType.LineCalloutWithBorder4:
                            ShapeHelperShape2003.DrawLineCalloutWithBorder4(g, this);
                            break;
                        case AutoShapeType.LineCalloutWithBorderAndAccentBar1:
                            ShapeHelperShape2003.DrawLineCallout1BorderandAccentBar(g, this);
                            break;
                        case AutoShapeType.LineCalloutWithBorderAndAccentBar2:
                            ShapeHelperShape2003.DrawLineCallout2BorderandAccentBar(g, this);
                            break;
                        case AutoShapeType.LineCalloutWithBorderAndAccentBar3:
                            ShapeHelperShape2003.DrawLineCallout3BorderandAccentBar(g, this);
                            break;
                        case AutoShapeType.LineCalloutWithBorderAndAccentBar4:
                            ShapeHelperShape2003.DrawLineCallout4BorderandAccentBar(g, this);
                            break;
                        case AutoShapeType.LineCalloutWithAccentBar1:
                            ShapeHelperShape2003.DrawLineCalloutWithAccentBar1(g, this);
                            break;
                        case AutoShapeType.LineCalloutWithAccentBar2:
                            ShapeHelperShape2003.DrawLineCalloutWithAccentBar2(g, this);
                            break;
                        case AutoShapeType.LineCalloutWithAccentBar3:
                            ShapeHelperShape2003.DrawLineCalloutWithAccentBar3(g, this);
                            break;
                        case AutoShapeType.LineCalloutWithAccentBar4:
                            ShapeHelperShape2003.DrawLineCalloutWithAccentBar4(g, this);
                            break;
                        case AutoShapeType.LineCalloutNoBorder1:
                            ShapeHelperShape2003.DrawLineCalloutNoBorder1(g, this);
                            break;
                        case AutoShapeType.LineCalloutNoBorder2:
                            ShapeHelperShape2003.DrawLineCalloutNoBorder2(g, this);
                            break;
                        case AutoShapeType.LineCalloutNoBorder3:
                            ShapeHelperShape2003.DrawLineCalloutNoBorder3(g, this);
                            break;
                        case AutoShapeType.LineCalloutNoBorder4:
                            ShapeHelperShape2003.DrawLineCalloutNoBorder4(g, this);
                            break;
                        // TextSlantUp falls through to the plain-text routine and is drawn exactly
                        // like TextPlainText, though only TextPlainText has its own box rule.
                        case AutoShapeType.TextPlainText:
                        case AutoShapeType.TextSlantUp:
                            ShapeHelperShape2003.DrawTextPlainText(g, this);
                            break;
                        case AutoShapeType.NotPrimitive:
                            // NotPrimitive auto shapes go to the freeform helper directly, with no
                            // GeoPath check at this point.
                            ShapeHelperShape2003.DrawFreeform(g, this);
                            break;
                        case AutoShapeType.OvalCallout:
                            ShapeHelperShape2003.DrawOvalCallout(g, this);
                            break;
                        case AutoShapeType.CurvedLeftArrow:
                            ShapeHelperShape2003.DrawCurvedLeftArrow(g, this);
                            break;
                        case AutoShapeType.CurvedDownArrow:
                            ShapeHelperShape2003.DrawCurvedDownArrow(g, this);
                            break;
                        case AutoShapeType.CurvedUpArrow:
                            ShapeHelperShape2003.DrawCurvedUpArrow(g, this);
                            break;
                        case AutoShapeType.CircularArrow:
                            ShapeHelperShape2003.DrawCircularArrow(g, this);
                            break;
                        case AutoShapeType.LeftBracket:
                            ShapeHelperShape2003.DrawLeftBracket(g, this);
                            break;
                        case AutoShapeType.RightBracket:
                            ShapeHelperShape2003.DrawRightBracket(g, this);
                            break;
                        case AutoShapeType.CurvedDownRibbon:
                            ShapeHelperShape2003.DrawCurvedDownRibbon(g, this);
                            break;
                        case AutoShapeType.CurvedUpRibbon:
                            ShapeHelperShape2003.DrawCurvedUpRibbon(g, this);
                            break;
                        case AutoShapeType.CloudCallout:
                            ShapeHelperShape2003.DrawCloudCallout(g, this);
                            break;
                        default:
                            // Any other auto shape is drawn as a freeform only when GeoPath exists
                            // and holds at least one path; otherwise nothing is drawn for it.
                            if (this.GeoPath != null && this.GeoPath.GeomPathInfos.Count > 0)
                            {
                                ShapeHelperShape2003.DrawFreeform(g, this);
                            }
                            break;
                    }
                    break;

            }
        }

        /// <summary>
        /// Turns OriginalRect into actualRect, the box the drawing is taken to cover once line
        /// width, border or rotation are counted, then sets isCalculated so Render does not
        /// recompute it. The rule depends on Type and, for CellsDrawing, on AutoShapeType; shape
        /// types not listed keep OriginalRect unchanged.
        /// </summary>
        public override void SetShapeActualRect()
        {
            // Starting from OriginalRect gives every shape type missing from the switch a value,
            // and it is also the input for the border cases below.
            this.actualRect = this.OriginalRect;
            // Extra height for a group box caption; only the GroupBox case changes it.
            float returnLineLength = 0.0f;
            switch (Type)
            {

                case ShapeType.Rectangle:
                    // A fresh copy of OriginalRect; the branches below either replace it with
                    // rotated bounds or pass it through the border adjustment.
                    this.actualRect = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y, this.OriginalRect.Width, this.OriginalRect.Height);
                    // Any rotation other than 0 or 180, negative values included, takes the
                    // rotated bounding box and then the border adjustment on top of it.
                    if (Rotation != 0 && Rotation != 180)
                    {
                        this.actualRect = UtilShape2003.GetRotationRectFromOriginRect(this.OriginalRect, Rotation);
                        this.actualRect = GetDefaultCalculateRectByBorder(this.actualRect);
                    }
                    else if (!IsExportShapeByRender)
                    {
                        // When unrotated and exported by render, the box stays exactly
                        // OriginalRect with no border growth; all other callers get the border
                        // adjustment.
                        this.actualRect = GetDefaultCalculateRectByBorder(this.actualRect);
                    }
                    break;

                case ShapeType.Oval:
                case ShapeType.TextBox:
                case ShapeType.CheckBox:
                case ShapeType.RadioButton:
                    // These kinds only need the base class's border adjustment applied to
                    // OriginalRect.
                    this.actualRect = GetDefaultCalculateRectByBorder(this.actualRect);
                    break;
                case ShapeType.Line:
                    // Lines take their box from ShapeUtil.GetLineActualRange rather than from
                    // OriginalRect plus a border.
                    this.actualRect = ShapeUtil.GetLineActualRange(this);
                    break;
                case ShapeType.GroupBox:
                    returnLineLength = 0;
                    // A caption gets 12 units of extra height; with no text the box only grows by
                    // the line weight and by half a unit on every side.
                    if (!string.IsNullOrEmpty(this.Text))
                        returnLineLength = 12;
                    this.actualRect = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y, this.OriginalRect.Width + this.Line.Weight, this.OriginalRect.Height + this.Line.Weight);
                    this.actualRect.Inflate(0.5f, 0.5f);
                    // Y moves up by half the caption allowance and Height grows by the same
                    // amount, so the bottom edge stays put and only the top extends. OriginalRect
                    // (10, 20, 100, 50) with weight 1 and a caption becomes (10, 20, 101, 51),
                    // then (9.5, 19.5, 102, 52) after Inflate, then (9.5, 13.5, 102, 58); the
                    // bottom stays at 71.5.
                    this.actualRect.Y -= returnLineLength / 2;
                    this.actualRect.Height += returnLineLength / 2;
                    break;
                case ShapeType.Button:
                case ShapeType.ListBox:
                case ShapeType.ComboBox:
                    // Grows the box by the line weight to the right and bottom, then Inflate(0.5,
                    // 0.5) adds half a unit on every side; with weight 2 a 100 by 40 box at (0, 0)
                    // becomes (-0.5, -0.5, 103, 43).
                    this.actualRect = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y,
                                        this.OriginalRect.Width + this.Line.Weight, this.OriginalRect.Height + this.Line.Weight);
                    this.actualRect.Inflate(0.5f, 0.5f);
                    break;
                case ShapeType.Picture:
                    this.actualRect = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y, this.OriginalRect.Width, this.OriginalRect.Height);
                    // Pictures take rotated bounds only outside PDF calls and at rotations other
                    // than 0 or 180; in every case the box then grows by half the line weight on
                    // each side, so a weight 2 picture gains 1 unit all round.
                    if (Rotation != 0 && Rotation != 180 && !this.IsCallByPdf)
                    {
                        this.actualRect = UtilShape2003.GetRotationRectFromOriginRect(this.OriginalRect, this.Rotation);
                    }
                    this.actualRect.Inflate(this.Line.Weight / 2, this.Line.Weight / 2);
                    break;
                case ShapeType.OleObject:

                    // OLE objects only get the base class's border adjustment.
                    this.actualRect = GetDefaultCalculateRectByBorder(this.actualRect);
                    break;
                case ShapeType.Group:
                    // The group box first grows by the line weight to the right and bottom and
                    // then gets the border adjustment on top of that.
                    this.actualRect = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y,
                                                        this.OriginalRect.Width + this.Line.Weight, this.OriginalRect.Height + this.Line.Weight);
                    this.actualRect = GetDefaultCalculateRectByBorder(this.actualRect);
                    break;
                case ShapeType.Comment:
                    // The comment box comes from ShapeUtil; passing false here and true in the PDF
                    // variant is the only difference between the two paths for comments.
                    this.actualRect = ShapeUtil.GetCommentShapeSize(this, false);
                    break;
                case ShapeType.CellsDrawing:
                    // Connectors, callouts, a few arrows, LeftBrace and TextPlainText get their
                    // own box rules; every other auto shape falls to the default.
                    switch (this.AutoShapeType)
                    {
                        case AutoShapeType.StraightConnector:
                            this.actualRect = ShapeUtil.GetLineActualRange(this);
                            break;
                        case AutoShapeType.BentConnector2:
                        case AutoShapeType.ElbowConnector:
                        case AutoShapeType.BentConnector4:
                        case AutoShapeType.BentConnector5:
                            // Bent connectors at a rotation above zero other than 180 use the
                            // shape's rotated rectangle; unrotated, at 180 or at a negative
                            // rotation they use the elbow connector's computed box.
                            if (this.Rotation > 0 && this.Rotation != 180)
                            {
                                this.actualRect = UtilShape2003.GetRotationRectangle(this);
                            }
                            else
                            {
                                this.actualRect = UtilShape2003.GetElbowConnector2003New(this);
                            }
                            break;
                        case AutoShapeType.CurvedConnector2:
                        case AutoShapeType.CurvedConnector:
                        case AutoShapeType.CurvedConnector4:
                        case AutoShapeType.CurvedConnector5:
                            // Curved connectors follow the same rotation test as bent ones, with
                            // their own computed box when not rotated.
                            if (this.Rotation > 0 && this.Rotation != 180)
                            {
                                this.actualRect = UtilShape2003.GetRotationRectangle(this);
                            }
                            else
                            {
                                this.actualRect = UtilShape2003.GetCurvedConnector2003(this);
                            }
                            break;
                        case AutoShapeType.RectangularCallout:
                        case AutoShapeType.RoundedRectangularCallout:
                        case AutoShapeType.OvalCallout:
                            // The three callout kinds share one computation; false selects the
                            // non-PDF mode, and the PDF variant passes true.
                            this.actualRect = UtilShape2003.GetRectangularCallout(this, false);
                            break;
                        case AutoShapeType.LeftArrow:
                        case AutoShapeType.DownArrow:
                        case AutoShapeType.UpArrow:
                            // Left, down and up arrows grow only by the line weight to the right
                            // and bottom, with no Inflate and no rotation handling, unlike
                            // RightArrow below.
                            this.actualRect = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y,
                                                                this.OriginalRect.Width + this.Line.Weight, this.OriginalRect.Height + this.Line.Weight);
                            break;
                        case AutoShapeType.RightArrow:
                            this.actualRect = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y, this.OriginalRect.Width, this.OriginalRect.Height);
                            // Above zero and not 180, RightArrow takes rotated bounds built from
                            // its geometry and line draw type; either way the box then grows by
                            // half the line weight on every side.
                            if (this.Rotation > 0 && this.Rotation != 180)
                            {
                                this.actualRect = UtilShape2003.GetRightArrowRotationRect(this.OriginalRect, this.Geometry, this.LineDrawType, this.Rotation);
                            }
                            this.actualRect.Inflate(this.Line.Weight / 2, this.Line.Weight / 2);
                            break;
                        case AutoShapeType.LeftBrace:
                            this.actualRect = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y, this.OriginalRect.Width, this.OriginalRect.Height);
                            // Rotated left braces take the rotated bounds with no border growth;
                            // unrotated ones grow by the full line weight on each side, so weight
                            // 2 turns a 20 by 100 box into 24 by 104.
                            if (this.Rotation > 0 && this.Rotation != 180)
                            {
                                this.actualRect = UtilShape2003.GetRotationRectFromOriginRect(this.OriginalRect, this.Rotation);
                            }
                            else
                            {
                                this.actualRect.Inflate(this.Line.Weight, this.Line.Weight);
                            }
                            break;
                        case AutoShapeType.LineCalloutWithBorder1:
                            // This callout's box comes from its own helper in UtilShape2003, with
                            // no extra line weight added here.
                            this.actualRect = UtilShape2003.GetLineCalloutWithBorder1(this);
                            break;
                        case AutoShapeType.TextPlainText:
                            this.actualRect = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y, this.OriginalRect.Width, this.OriginalRect.Height);
                            // Plain text shapes get no border growth at all, only rotated bounds
                            // when rotated; TextSlantUp has no case here and so takes the default
                            // rule.
                            if (this.Rotation > 0 && this.Rotation != 180)
                            {
                                this.actualRect = UtilShape2003.GetRotationRectFromOriginRect(this.OriginalRect, this.Rotation);
                            }
                            break;
                        default:
                            this.actualRect = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y,
                                                                this.OriginalRect.Width + this.Line.Weight, this.OriginalRect.Height + this.Line.Weight);

                            // Default: grow by the weight to the right and bottom, then inflate by
                            // half the weight on every side, so each dimension grows by twice the
                            // weight and the origin moves back by half of it; weight 2 turns (0,
                            // 0, 100, 50) into (-1, -1, 104, 54).
                            this.actualRect.Inflate(this.Line.Weight / 2, this.Line.Weight / 2);
                            break;
                    }
                    break;
            }

            // Set after every branch, including shape types the switch does not list, so Render
            // skips this method from then on.
            this.isCalculated = true;
        }

        /// <summary>
        /// Fills actualRectpdf, the box for PDF output, with rules that mostly match
        /// SetShapeActualRect; they differ for Rectangle, Group, Comment, the callouts and the
        /// default auto shape case. It sets the same isCalculated flag as the screen path.
        /// </summary>
        public override void SetShapeActualRectPDF()
        {
            this.actualRectpdf = this.OriginalRect;
            switch (Type)
            {

                case ShapeType.Rectangle:
                    // Unlike the screen path, rectangles always go through the rotation helper
                    // here, even at rotation 0 or 180.
                    int theirRotation = this.Rotation;
                    // When IsRotation45_135 is true, width and height are swapped and 90 is taken
                    // off the angle before rotating; with Rotation 100 and that flag set, an 80 by
                    // 20 rect is rotated as 20 by 80 at 10 degrees.
                    if (this.IsRotation45_135)
                    {
                        this.actualRectpdf = new RectangleF(this.actualRectpdf.Location, new SizeF(this.actualRectpdf.Height, this.actualRectpdf.Width));
                        theirRotation -= 90;
                    }
                    this.actualRectpdf = UtilShape2003.GetRotationRectFromOriginRect(this.actualRectpdf, theirRotation);
                    // After rotation the box grows by half the line weight on each side instead of
                    // going through the border adjustment used by the screen path.
                    this.actualRectpdf.Inflate(this.Line.Weight / 2, this.Line.Weight / 2);
                    break;
                case ShapeType.Oval:
                case ShapeType.TextBox:
                case ShapeType.CheckBox:
                case ShapeType.RadioButton:
                    this.actualRectpdf = GetDefaultCalculateRectByBorder(this.actualRectpdf);
                    break;
                case ShapeType.Line:
                    this.actualRectpdf = ShapeUtil.GetLineActualRange(this);
                    break;
                case ShapeType.GroupBox:
                    // Same caption allowance as in SetShapeActualRect: 12 units when Text is
                    // non-empty, with half of it added above the top edge and the bottom edge
                    // unchanged.
                    float returnLineLength = 0;
                    if (!string.IsNullOrEmpty(this.Text))
                        returnLineLength = 12;
                    this.actualRectpdf = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y, this.OriginalRect.Width + this.Line.Weight, this.OriginalRect.Height + this.Line.Weight);
                    this.actualRectpdf.Inflate(0.5f, 0.5f);
                    this.actualRectpdf.Y -= returnLineLength / 2;
                    this.actualRectpdf.Height += returnLineLength / 2;
                    break;
                case ShapeType.Button:
                case ShapeType.ListBox:
                case ShapeType.ComboBox:
                    // Same rule as the screen path: grow by the weight to the right and bottom,
                    // then by half a unit on every side.
                    this.actualRectpdf = new RectangleF(OriginalRect.X, OriginalRect.Y,
                                        OriginalRect.Width + Line.Weight, OriginalRect.Height + Line.Weight);
                    this.actualRectpdf.Inflate(0.5f, 0.5f);
                    break;
                case ShapeType.Picture:
                    this.actualRectpdf = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y, this.OriginalRect.Width, this.OriginalRect.Height);
                    // Same rule as the screen path: rotated bounds only outside PDF calls, then
                    // half the line weight added on every side.
                    if (Rotation != 0 && Rotation != 180 && !this.IsCallByPdf)
                    {
                        this.actualRectpdf = UtilShape2003.GetRotationRectFromOriginRect(this.OriginalRect, this.Rotation);
                    }
                    this.actualRectpdf.Inflate(this.Line.Weight / 2, this.Line.Weight / 2);
                    break;
                case ShapeType.OleObject:

                    this.actualRectpdf = GetDefaultCalculateRectByBorder(this.actualRectpdf);
                    break;
                case ShapeType.Group:
                    this.actualRectpdf = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y,
                                                        this.OriginalRect.Width + this.Line.Weight, this.OriginalRect.Height + this.Line.Weight);
                    // For PDF the group grows by the weight to the right and bottom and then by
                    // half the weight on every side, where the screen path uses the border
                    // adjustment instead.
                    this.actualRectpdf.Inflate(this.Line.Weight / 2, this.Line.Weight / 2);
                    break;
                case ShapeType.Comment:
                    // true asks ShapeUtil for the PDF form of the comment box.
                    this.actualRectpdf = ShapeUtil.GetCommentShapeSize(this, true);
                    break;
                case ShapeType.CellsDrawing:
                    switch (this.AutoShapeType)
                    {
                        case AutoShapeType.LeftBrace:
                            this.actualRectpdf = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y, this.OriginalRect.Width, this.OriginalRect.Height);
                            // Left braces use the same rule as the screen path: rotated bounds
                            // when rotated, full line weight on every side otherwise.
                            if (this.Rotation > 0 && this.Rotation != 180)
                            {
                                this.actualRectpdf = UtilShape2003.GetRotationRectFromOriginRect(this.OriginalRect, this.Rotation);
                            }
                            else
                            {
                                this.actualRectpdf.Inflate(this.Line.Weight, this.Line.Weight);
                            }
                            break;
                        case AutoShapeType.StraightConnector:
                            this.actualRectpdf = ShapeUtil.GetLineActualRange(this);
                            break;
                        case AutoShapeType.BentConnector2:
                        case AutoShapeType.ElbowConnector:
                        case AutoShapeType.BentConnector4:
                        case AutoShapeType.BentConnector5:
                            // Bent connectors use the same rotation test and helpers as the screen
                            // path.
                            if (this.Rotation > 0 && this.Rotation != 180)
                            {
                                this.actualRectpdf = UtilShape2003.GetRotationRectangle(this);
                            }
                            else
                            {
                                this.actualRectpdf = UtilShape2003.GetElbowConnector2003New(this);
                            }
                            break;
                        case AutoShapeType.CurvedConnector2:
                        case AutoShapeType.CurvedConnector:
                        case AutoShapeType.CurvedConnector4:
                        case AutoShapeType.CurvedConnector5:
                            if (this.Rotation > 0 && this.Rotation != 180)
                            {
                                this.actualRectpdf = UtilShape2003.GetRotationRectangle(this);
                            }
                            else
                            {
                                this.actualRectpdf = UtilShape2003.GetCurvedConnector2003(this);
                            }
                            break;
                        case AutoShapeType.RectangularCallout:
                        case AutoShapeType.RoundedRectangularCallout:
                        case AutoShapeType.OvalCallout:
                            // true asks for the PDF form of the shared callout box.
                            this.actualRectpdf = UtilShape2003.GetRectangularCallout(this, true);
                            break;
                        case AutoShapeType.LeftArrow:
                        case AutoShapeType.DownArrow:
                        case AutoShapeType.UpArrow:
                            this.actualRectpdf = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y, this.OriginalRect.Width + this.Line.Weight, this.OriginalRect.Height + this.Line.Weight);
                            break;
                        case AutoShapeType.RightArrow:
                            this.actualRectpdf = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y, this.OriginalRect.Width, this.OriginalRect.Height);
                            // RightArrow uses the same rotated-bounds helper and half-weight
                            // growth as the screen path.
                            if (this.Rotation > 0 && this.Rotation != 180)
                            {
                                this.actualRectpdf = UtilShape2003.GetRightArrowRotationRect(this.OriginalRect, this.Geometry, this.LineDrawType, this.Rotation);
                            }
                            this.actualRectpdf.Inflate(this.Line.Weight / 2, this.Line.Weight / 2);
                            break;
                        case AutoShapeType.LineCalloutWithBorder1:
                            this.actualRectpdf = UtilShape2003.GetLineCalloutWithBorder1(this);
                            break;
                        case AutoShapeType.TextPlainText:
                            this.actualRectpdf = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y, this.OriginalRect.Width, this.OriginalRect.Height);
                            if (this.Rotation > 0 && this.Rotation != 180)
                            {
                                this.actualRectpdf = UtilShape2003.GetRotationRectFromOriginRect(this.OriginalRect, this.Rotation);
                            }
                            break;
                        default:
                            this.actualRectpdf = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y,
                                                                this.OriginalRect.Width + this.Line.Weight, this.OriginalRect.Height + this.Line.Weight);
                            // The PDF default grows by the weight to the right and bottom and then
                            // applies the border adjustment, where the screen default inflates by
                            // half the weight instead.
                            this.actualRectpdf = GetDefaultCalculateRectByBorder(this.actualRectpdf);
                            break;
                    }
                    break;
            }

            // Sets the same flag as SetShapeActualRect, so after this call Render(g, isToImage) no
            // longer computes actualRect itself.
            this.isCalculated = true;
        }

        /// <summary>
        /// True when the auto shape is a Line or a StraightConnector, whatever its size, or when
        /// ActualRect has both width and height above zero. A horizontal line with zero height
        /// still passes, while any other shape with a zero or negative dimension is rejected.
        /// </summary>
        internal override bool Check()
        {
            return (!(AutoShapeType != AutoShapeType.Line && AutoShapeType != AutoShapeType.StraightConnector) || !(ActualRect.Width <= 0 || ActualRect.Height <= 0));
        }
    }
}
