/*
 * Renders one worksheet shape onto an abstract graphics surface and works out the rectangle its
 * output covers. Render picks a ShapeHelperShape2007 routine from the ActiveX control type, then
 * from ShapeType and, for text boxes and drawings, from AutoShapeType. Groups recurse into their
 * children, saving and restoring the graphics state around each one. SetShapeActualRect and
 * SetShapeActualRectPDF fill actualRect and actualRectpdf from OriginalRect, widening them for
 * line weight, rotation, caption text, arrowheads and the outer shadow. Both methods set the
 * shared isCalculated flag, which Render checks before computing actualRect, and several branches
 * also write Width, Height, X, Y or SourceShape back onto the shape.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.Charts;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Chooses a drawing routine for each kind of shape and measures the area the result covers.
    /// The drawing itself is in ShapeHelperShape2007, which is always handed this object. The class
    /// declares no fields of its own, so actualRect, actualRectpdf, mindRectangle and isCalculated
    /// come from BaseShapeDrawing.
    /// </summary>
    internal class ShapeShape2007 : BaseShapeDrawing
    {
        /// <summary>
        /// Only forwards the shape kind to the base constructor. Every other member keeps the base
        /// class's defaults until something else sets it.
        /// </summary>
        public ShapeShape2007(ShapeType shapeType)
            : base(shapeType)
        {

        }
        /// <summary>
        /// Parameterless entry point. It renders onto the inherited Graphics with isToImage true,
        /// so the image position adjustment is applied. DrawEvaluation runs only after the whole
        /// shape has been drawn, so its output lands on top of the shape.
        /// </summary>
        public override void Render()
        {
            Render(Graphics, true);
            DrawEvaluation();
        }
        /// <summary>
        /// Core drawing routine. g is the target surface, and isToImage requests
        /// AdjustShapePositionForToImage before any drawing. Group children come back through this
        /// same method with isToImage false, so this call applies that adjustment only at the top
        /// level. Each branch passes this object itself to its helper, so any state the helper
        /// changes stays on the shape.
        /// </summary>
        public override void Render(Aspose.Cells.Internal.Porting.AbstractGraphics g, bool isToImage)
        {
            // The bounding rectangle is built lazily, before any helper runs. If neither
            // SetShapeActualRect nor SetShapeActualRectPDF has run, the flag is false and
            // actualRect is computed now. SetShapeActualRectPDF sets the same flag, so if it has
            // already run, actualRect is not computed here.
            if (!this.isCalculated)
            {
                SetShapeActualRect();
            }
            // Only callers that pass true get this adjustment; nested group children always pass
            // false, so this call does not adjust them a second time.
            if (isToImage)
            {
                AdjustShapePositionForToImage();
            }
            // ActiveX controls are dispatched on their control type only when
            // IsUpdateActiveXControl is set. Each handled type returns at once and skips the
            // ShapeType switch below. Any other control type, or a control whose update flag is
            // false, falls through to the ShapeType switch.
            if (this.IsActiveXControl && IsUpdateActiveXControl)
            {
                switch (sourceShape.ActiveXControl.Type)
                {
                    case Aspose.Cells.Drawing.ActiveXControls.ControlType.ComboBox:
                        ShapeHelperShape2007.DrawComboBox(g, this);
                        return;
                    // CheckBox has no statements of its own and falls into the RadioButton case,
                    // so both controls share one routine.
                    case Aspose.Cells.Drawing.ActiveXControls.ControlType.CheckBox:

                    case Aspose.Cells.Drawing.ActiveXControls.ControlType.RadioButton:
                        ShapeHelperShape2007.DrawCheckBoxAndRadioButton(g, this);
                        return;
                    case Aspose.Cells.Drawing.ActiveXControls.ControlType.ListBox:
                        ShapeHelperShape2007.DrawListBox(g, this);
                        return;
                    case Aspose.Cells.Drawing.ActiveXControls.ControlType.TextBox:
                        ShapeHelperShape2007.DrawTextBox1(g, this);
                        return;
                    case Aspose.Cells.Drawing.ActiveXControls.ControlType.ScrollBar:
                        ShapeHelperShape2007.DrawControlTypeScrollBar(g, this);
                        return;
                }
            }
            // Main dispatch on the shape kind. A ShapeType with no case here draws nothing,
            // because the switch has no default.
            switch (Type)
            {
                case ShapeType.Group:
                    // A positive rotation or either flip multiplies a transform from CalcTransform
                    // into g before any child is drawn, so every child is placed inside the
                    // group's rotated or mirrored frame. With zero rotation and no flips, g is
                    // left as the caller set it.
                    double angle = sourceShape.PositiveRotationAngle;

                    if (angle > 0 || sourceShape.IsFlippedHorizontally || sourceShape.IsFlippedVertically)
                    {
                        System.Drawing.Drawing2D.Matrix m = ShapeHelperShape2007.CalcTransform(this, true);
                        g.MultiplyTransform(m);
                    }

                    // Children are drawn in list order, so later entries paint over earlier ones.
                    // The state is saved before each child and restored after it, so a transform
                    // or clip a child sets does not reach its siblings. The group transform
                    // applied before the loop is part of the saved state, so it stays in force for
                    // every child.
                    for (int i = 0; i < GroupShapeList.Count; i++)
                    {
                        System.Drawing.Drawing2D.GraphicsState gState = g.Save();
                        // The cast assumes every entry of GroupShapeList is a ShapeShape2007; any
                        // other type throws InvalidCastException at this point.
                        ShapeShape2007 s = (ShapeShape2007)GroupShapeList[i];
                        // Cleared before the child is drawn, and it stays false afterwards,
                        // because nothing in this loop sets it back.
                        s.IsRenderAlone = false;
                        // Hidden children are skipped, but the Save before this test and the
                        // Restore after it still run for them.
                        if (!s.SourceShape.IsHidden)
                        {
                            // A chart inside a group is rendered through its Chart object rather
                            // than through Render. The group's PDF and export flags are copied
                            // onto the chart first, so the chart follows the same output mode as
                            // its parent.
                            if (s.IsChart)
                            {
                                Chart chart = s.Chart;
                                chart.IsCallByPdf = this.IsCallByPdf;
                                chart.IsExportShapeByRender = IsExportShapeByRender;
                                // RectangleF is a struct, so rect is a copy, and the clamping
                                // below does not change the child's stored OriginalRect.
                                System.Drawing.RectangleF rect = s.OriginalRect;

                                // Both coordinates are clamped to a minimum of 2. A chart at X 0
                                // is drawn at X 2, one at X 2 stays at 2, and one at X 5 is
                                // unchanged. Width and height are not reduced, so a clamped chart
                                // keeps its size and is shifted right or down.
                                if (rect.X <= 2)
                                {
                                    rect.X = 2;
                                }
                                if (rect.Y <= 2)
                                {
                                    rect.Y = 2;
                                }
                                // The chart is rendered into the clamped copy while g still
                                // carries the group transform and the state saved for this child.
                                chart.Render(g, rect);
                            }
                            else
                            {
                                // Other children inherit the PDF flag and are drawn recursively
                                // with isToImage false. A nested group therefore goes through this
                                // same switch and loop, applying its own transform on top of this
                                // group's transform.
                                s.IsCallByPdf = this.IsCallByPdf;
                                s.Render(g, false);
                            }
                        }

                        // Runs for hidden and visible children alike, returning g to the state
                        // saved at the start of this iteration.
                        g.Restore(gState);
                    }
                    break;
                case ShapeType.TextBox:
                    // Text boxes can carry a flowchart geometry. These flowchart types call the
                    // same routines as the matching CellsDrawing cases further down, so a change
                    // to one of those routines affects both kinds of shape.
                    switch (AutoShapeType)
                    {
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartTerminator:
                            ShapeHelperShape2007.DrawFlowchartTerminator(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartPreparation:
                            ShapeHelperShape2007.DrawShapeHexagon(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartDecision:
                            ShapeHelperShape2007.DrawShapeDiamond(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartOffpageConnector:
                            ShapeHelperShape2007.DrawFlowchartOffPageConnector(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartData:
                            ShapeHelperShape2007.DrawFlowchartData(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartDocument:
                            ShapeHelperShape2007.DrawFlowchartDocument(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartMultidocument:
                            ShapeHelperShape2007.DrawFlowchartMultidocument(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartConnector:
                            ShapeHelperShape2007.DrawFlowChartConnector(g, this);
                            break;

                        default:
                            // Remaining text boxes. Custom geometry is tested first, so a Donut
                            // with IsCustomGeom set goes to the freeform routine. Without custom
                            // geometry a Donut gets its own routine, and anything else is handed
                            // to DrawTextBox1.
                            if (sourceShape.IsCustomGeom)
                            {
                                ShapeHelperShape2007.DrawFreeform(g, this);

                            }
                            else if (AutoShapeType == Aspose.Cells.Drawing.AutoShapeType.Donut)
                            {
                                ShapeHelperShape2007.DrawShapeDonut(g, this);
                            }
                            else
                            {
                                ShapeHelperShape2007.DrawTextBox1(g, this);
                            }
                            break;
                    }
                    break;
                case ShapeType.Line:
                    // Plain line shapes share DrawShapeArrow with the Line and StraightConnector
                    // auto shapes below, so a change to that routine affects all three together.
                    ShapeHelperShape2007.DrawShapeArrow(g, this);
                    break;
                case ShapeType.Rectangle:
                    ShapeHelperShape2007.DrawRectangle1(g, this);
                    break;
                case ShapeType.Oval:
                    ShapeHelperShape2007.DrawOval(g, this);
                    break;
                case ShapeType.GroupBox:
                    // Form controls each map to a single routine. CheckBox and RadioButton share
                    // DrawCheckBoxAndRadioButton, which is also the routine used for the ActiveX
                    // check boxes and radio buttons at the top of the method.
                    ShapeHelperShape2007.DrawGroupBox(g, this);
                    break;
                case ShapeType.Button:
                    ShapeHelperShape2007.DrawButton(g, this);
                    break;
                case ShapeType.CheckBox:
                case ShapeType.RadioButton:
                    ShapeHelperShape2007.DrawCheckBoxAndRadioButton(g, this);
                    break;
                case ShapeType.ListBox:
                    ShapeHelperShape2007.DrawListBox(g, this);
                    break;
                case ShapeType.ComboBox:
                    ShapeHelperShape2007.DrawComboBox(g, this);
                    break;
                case ShapeType.Label:
                    ShapeHelperShape2007.DrawLabel(g, this);
                    break;
                case ShapeType.Comment:
                    ShapeHelperShape2007.DrawComment(g, this);
                    break;
                case ShapeType.ScrollBar:
                    ShapeHelperShape2007.DrawScrollBar(g, this);
                    break;
                case ShapeType.Spinner:
                    ShapeHelperShape2007.DrawSpinner(g, this);
                    break;
                case ShapeType.Picture:
                    // A picture can stand for an ActiveX check box; only the CheckBox control type
                    // is routed to DrawCheckBoxActiveX, and every other picture goes to
                    // DrawPicture. The control's Type is read only when IsActiveXControl is true,
                    // because && does not evaluate its right side when the left side is false.
                    if (IsActiveXControl && this.sourceShape.ActiveXControl.Type == Aspose.Cells.Drawing.ActiveXControls.ControlType.CheckBox)
                    {
                        ShapeHelperShape2007.DrawCheckBoxActiveX(g, this);
                    }
                    else
                    {
                        ShapeHelperShape2007.DrawPicture(g, this);
                    }
                    break;
                case ShapeType.Model3d:
                    // A 3D model is drawn through its fallback picture. The assignment replaces
                    // SourceShape on this object and nothing here undoes it, so after this call
                    // any later rendering or measuring of the object works on FallBackPic. A
                    // source that is not a Model3D is kept and passed straight to DrawPicture.
                    if (this.SourceShape is Aspose.Cells.Drawing.Model3D)
                    {
                        this.SourceShape = ((Aspose.Cells.Drawing.Model3D)this.SourceShape).FallBackPic;
                    }
                    // Both the replaced Model3D and an ordinary source reach the same picture
                    // routine with the current SourceShape.
                    ShapeHelperShape2007.DrawPicture(g, this);
                    break;
                case ShapeType.OleObject:
                    ShapeHelperShape2007.DrawOleObject(g, this);
                    break;
                case ShapeType.CellsDrawing:
                    // Preset auto shapes. Several types share a routine: Rectangle and
                    // FlowChartProcess use DrawShapeFlowchartProcess, Diamond and
                    // FlowChartDecision use DrawShapeDiamond, and Hexagon and FlowChartPreparation
                    // use DrawShapeHexagon. RoundedRectangle and FlowChartAlternateProcess use
                    // DrawRoundedRectangle, IsoscelesTriangle and FlowChartExtract use
                    // DrawShapeTriangle, and Line and StraightConnector use DrawShapeArrow.
                    // Changing any of these routines changes every type listed with it.
                    switch (AutoShapeType)
                    {
                        case Aspose.Cells.Drawing.AutoShapeType.TextPlainText:
                            ShapeHelperShape2007.DrawTextPlainText(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.SmileyFace:
                            ShapeHelperShape2007.DrawSimleFace(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.RoundedRectangle:
                            ShapeHelperShape2007.DrawRoundedRectangle(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.Rectangle:
                            ShapeHelperShape2007.DrawShapeFlowchartProcess(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.SnipSingleCornerRectangle:
                            ShapeHelperShape2007.DrawShapeMinusOneCornerRectangle(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.IsoscelesTriangle:
                            ShapeHelperShape2007.DrawShapeTriangle(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.RightTriangle:
                            ShapeHelperShape2007.DrawShapeRightTriangle(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.Parallelogram:
                            ShapeHelperShape2007.DrawShapeParallelogram(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.Trapezoid:
                            ShapeHelperShape2007.DrawShapeTrapezoid(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.Diamond:
                            ShapeHelperShape2007.DrawShapeDiamond(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.RegularPentagon:
                            ShapeHelperShape2007.DrawShapeRegularPentagon(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.Hexagon:
                            ShapeHelperShape2007.DrawShapeHexagon(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.Octagon:
                            ShapeHelperShape2007.DrawShapeOctagon(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.SnipSameSideCornerRectangle:
                            ShapeHelperShape2007.DrawShapeSnipSameCornerRectangle(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.SnipDiagonalCornerRectangle:
                            ShapeHelperShape2007.DrawShapeSnipDiagonalCornerRectangle(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.SnipRoundSingleCornerRectangle:
                            ShapeHelperShape2007.DrawShapeSnipRoundSingleCornerRectangle(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.RoundSingleCornerRectangle:
                            ShapeHelperShape2007.DrawShapeRoundSingleCornerRectangle(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.RoundSameSideCornerRectangle:
                            ShapeHelperShape2007.DrawShapeRoundSameSideCornerRectangle(g, this);
                            break;

                        case Aspose.Cells.Drawing.AutoShapeType.RoundDiagonalCornerRectangle:
                            ShapeHelperShape2007.DrawShapeRoundDiagonalCornerRectangle(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.StraightConnector:
                            // Shares DrawShapeArrow with ShapeType.Line and the Line auto shape,
                            // so this connector and both kinds of line go through one routine.
                            ShapeHelperShape2007.DrawShapeArrow(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.RectangularCallout:
                            ShapeHelperShape2007.DrawShapeRectangularCallout(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.OvalCallout:
                            ShapeHelperShape2007.DrawShapeEllipseCallout(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.RightArrow:
                            ShapeHelperShape2007.DrawShapeRightArrow(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LeftArrow:
                            ShapeHelperShape2007.DrawShapeLeftArrow(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.UpArrow:
                            ShapeHelperShape2007.DrawShapeUpArrow(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.DownArrow:
                            ShapeHelperShape2007.DrawShapeDownArrow(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LeftRightArrow:
                            ShapeHelperShape2007.DrawShapeLeftRightArrow(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.UpDownArrow:
                            ShapeHelperShape2007.DrawShapeUpDownArrow(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.Cube:
                            ShapeHelperShape2007.DrawShapeCube(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.Can:
                            ShapeHelperShape2007.DrawShapeCan(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartOr:
                            ShapeHelperShape2007.DrawShapeFlowChartOr(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.Cross:
                            ShapeHelperShape2007.DrawShapeCross(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.DiagonalStripe:
                            ShapeHelperShape2007.DrawShapeDiagonalStripe(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.Frame:
                            ShapeHelperShape2007.DrawShapeFrame(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.Plaque:
                            ShapeHelperShape2007.DrawShapePlaque(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.Line:
                            ShapeHelperShape2007.DrawShapeArrow(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.Arc:
                            ShapeHelperShape2007.DrawShapeArc(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.L_Shape:
                            ShapeHelperShape2007.DrawShapeLShape(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.HalfFrame:
                            ShapeHelperShape2007.DrawShapeHalfFrame(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.BentConnector2:
                            // Bent connectors 2, 4 and 5 and the elbow connector each have their
                            // own routine. Their covered rectangles are worked out case by case in
                            // SetShapeActualRect and SetShapeActualRectPDF, from arrowheads,
                            // adjust values, rotation and, for PDF, the flips.
                            ShapeHelperShape2007.DrawShapeBentConnector2(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.BentConnector4:
                            ShapeHelperShape2007.DrawShapeBentConnector4(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.BentConnector5:
                            ShapeHelperShape2007.DrawShapeBentConnector5(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.ElbowConnector:
                            ShapeHelperShape2007.DrawShapeElbowConnector(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.DoubleBracket:
                            ShapeHelperShape2007.DrawShapeDoubleBracket(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.DoubleBrace:
                            ShapeHelperShape2007.DrawShapeDoubleBrace(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.MathPlus:
                            ShapeHelperShape2007.DrawShapeMathPlus(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.MathMinus:
                            ShapeHelperShape2007.DrawShapeMathMinus(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.MathMultiply:
                            ShapeHelperShape2007.DrawShapeMathMultiply(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.MathEqual:
                            ShapeHelperShape2007.DrawShapeMathEqual(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.MathDivide:
                            ShapeHelperShape2007.DrawShapeMathDivide(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LeftBrace:
                            ShapeHelperShape2007.DrawShapeLeftBrace(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.RightBrace:
                            ShapeHelperShape2007.DrawShapeRightBrace(g, this);
                            break;

                        //heptagon
                        case Aspose.Cells.Drawing.AutoShapeType.Heptagon:
                            ShapeHelperShape2007.DrawShapeHeptagon(g, this);
                            break;
                        //decagon
                        case Aspose.Cells.Drawing.AutoShapeType.Decagon:
                            ShapeHelperShape2007.DrawShapeDecagon(g, this);
                            break;
                        //dodecagon
                        case Aspose.Cells.Drawing.AutoShapeType.Dodecagon:
                            ShapeHelperShape2007.DrawShapeDodecagon(g, this);
                            break;

                        //pie
                        case Aspose.Cells.Drawing.AutoShapeType.Pie:
                            ShapeHelperShape2007.DrawShapePie(g, this);
                            break;

                        //chord
                        case Aspose.Cells.Drawing.AutoShapeType.Chord:
                            ShapeHelperShape2007.DrawShapeChord(g, this);
                            break;

                        //teardrop
                        case Aspose.Cells.Drawing.AutoShapeType.Teardrop:
                            ShapeHelperShape2007.DrawShapeTeardrop(g, this);
                            break;

                        //heart
                        case Aspose.Cells.Drawing.AutoShapeType.Heart:
                            ShapeHelperShape2007.DrawShapeHeart(g, this);
                            break;

                        //lightningBolt
                        case Aspose.Cells.Drawing.AutoShapeType.LightningBolt:
                            ShapeHelperShape2007.DrawShapeLightningBolt(g, this);
                            break;

                        //bevel
                        case Aspose.Cells.Drawing.AutoShapeType.Bevel:
                            ShapeHelperShape2007.DrawShapeBevel(g, this);
                            break;

                        //donut
                        case Aspose.Cells.Drawing.AutoShapeType.Donut:
                            ShapeHelperShape2007.DrawShapeDonut(g, this);
                            break;

                        //blockArc
                        case Aspose.Cells.Drawing.AutoShapeType.BlockArc:
                            ShapeHelperShape2007.DrawShapeBlockArc(g, this);
                            break;

                        //foldedCorner
                        case Aspose.Cells.Drawing.AutoShapeType.FoldedCorner:
                            ShapeHelperShape2007.DrawShapeFoldedCorner(g, this);
                            break;

                        //flowchartprocess
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartProcess:
                            ShapeHelperShape2007.DrawShapeFlowchartProcess(g, this);
                            break;
                        //flowchartalternateprocess
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartAlternateProcess:
                            ShapeHelperShape2007.DrawRoundedRectangle(g, this);
                            break;

                        //flowchartDecision
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartDecision:
                            // The flowchart cases from here on call the same routines as the
                            // text-box flowchart cases near the top of the method, so both kinds
                            // of shape share one drawing routine.
                            ShapeHelperShape2007.DrawShapeDiamond(g, this);
                            break;
                        //flowchartData
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartData:
                            ShapeHelperShape2007.DrawFlowchartData(g, this);
                            break;
                        //flowchartPreparation
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartPreparation:
                            ShapeHelperShape2007.DrawShapeHexagon(g, this);
                            break;
                        //flowchartConnector
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartConnector:
                            ShapeHelperShape2007.DrawFlowChartConnector(g, this);
                            break;

                        //flowchartCard
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartCard:
                            ShapeHelperShape2007.DrawFlowchartCard(g, this);
                            break;

                        //flowchartExtract
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartExtract:
                            ShapeHelperShape2007.DrawShapeTriangle(g, this);
                            break;

                        //flowchartPredefinedProcess
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartPredefinedProcess:
                            ShapeHelperShape2007.DrawFlowchartPredefinedProcess(g, this);
                            break;

                        //flowchartInternalStorage
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartInternalStorage:
                            ShapeHelperShape2007.DrawFlowchartInternalStorage(g, this);
                            break;

                        //flowchartTerminator
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartTerminator:
                            ShapeHelperShape2007.DrawFlowchartTerminator(g, this);
                            break;

                        //flowchartManualInput
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartManualInput:
                            ShapeHelperShape2007.DrawFlowchartManualInput(g, this);
                            break;

                        //flowchartManualOperation
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartManualOperation:
                            ShapeHelperShape2007.DrawFlowchartManualOperation(g, this);
                            break;

                        //flowchartOffpageConnector
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartOffpageConnector:
                            ShapeHelperShape2007.DrawFlowchartOffPageConnector(g, this);
                            break;

                        //flowchartPunchedTape
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartPunchedTape:
                            ShapeHelperShape2007.DrawFlowchartPunchedTape(g, this);
                            break;

                        //flowchartSummingJunction
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartSummingJunction:
                            ShapeHelperShape2007.DrawFlowChartSummingJunction(g, this);
                            break;

                        //flowchartCollate
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartCollate:
                            ShapeHelperShape2007.DrawFlowchartCollate(g, this);
                            break;

                        //flowchartDocument
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartDocument:
                            ShapeHelperShape2007.DrawFlowchartDocument(g, this);
                            break;

                        //flowchartMultidocument
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartMultidocument:
                            ShapeHelperShape2007.DrawFlowchartMultidocument(g, this);
                            break;

                        //flowchartSort
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartSort:
                            ShapeHelperShape2007.DrawFlowchartSort(g, this);
                            break;

                        //flowchartMerge
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartMerge:
                            ShapeHelperShape2007.DrawFlowchartMerge(g, this);
                            break;

                        //flowchartStoredData
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartStoredData:
                            ShapeHelperShape2007.DrawFlowchartStoredData(g, this);
                            break;

                        //flowchartDelay
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartDelay:
                            ShapeHelperShape2007.DrawFlowchartDelay(g, this);
                            break;

                        //flowchartSequentialAccessStorage
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartSequentialAccessStorage:
                            ShapeHelperShape2007.DrawSequentialAccessStorage(g, this);
                            break;

                        //flowchartMagneticDisk
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartMagneticDisk:
                            ShapeHelperShape2007.DrawFlowchartMagneticDisk(g, this);
                            break;

                        //flowchartDirectAccessStorage
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartDirectAccessStorage:
                            ShapeHelperShape2007.DrawFlowchartDirectAccessStorage(g, this);
                            break;

                        //flowchartDisplay
                        case Aspose.Cells.Drawing.AutoShapeType.FlowChartDisplay:
                            ShapeHelperShape2007.DrawFlowchartDisplay(g, this);
                            break;

                        //explosion1
                        case Aspose.Cells.Drawing.AutoShapeType.Explosion1:
                            ShapeHelperShape2007.DrawShapeExplosion1(g, this);
                            break;

                        //explosion2
                        case Aspose.Cells.Drawing.AutoShapeType.Explosion2:
                            ShapeHelperShape2007.DrawShapeExplosion2(g, this);
                            break;

                        //quadArrow
                        case Aspose.Cells.Drawing.AutoShapeType.QuadArrow:
                            ShapeHelperShape2007.DrawShapeQuadArrow(g, this);
                            break;

                        //cloud
                        case Aspose.Cells.Drawing.AutoShapeType.Cloud:
                            ShapeHelperShape2007.DrawShapeCloud(g, this);
                            break;

                        //sun
                        case Aspose.Cells.Drawing.AutoShapeType.Sun:
                            ShapeHelperShape2007.DrawShapeSun(g, this);
                            break;

                        //leftRightUpArrow
                        case Aspose.Cells.Drawing.AutoShapeType.LeftRightUpArrow:
                            ShapeHelperShape2007.DrawShapeLeftRightUpArrow(g, this);
                            break;

                        //bentArrow
                        case Aspose.Cells.Drawing.AutoShapeType.BentArrow:
                            ShapeHelperShape2007.DrawShapeBentArrow(g, this);
                            break;

                        //uTurnArrow
                        case Aspose.Cells.Drawing.AutoShapeType.UTurnArrow:
                            ShapeHelperShape2007.DrawShapeUTurnArrow(g, this);
                            break;

                        //leftUpArrow
                        case Aspose.Cells.Drawing.AutoShapeType.LeftUpArrow:
                            ShapeHelperShape2007.DrawShapeLeftUpArrow(g, this);
                            break;

                        //bentUpArrow
                        case Aspose.Cells.Drawing.AutoShapeType.BentUpArrow:
                            ShapeHelperShape2007.DrawShapeBentUpArrow(g, this);
                            break;

                        //curvedRightArrow
                        case Aspose.Cells.Drawing.AutoShapeType.CurvedRightArrow:
                            ShapeHelperShape2007.DrawShapeCurvedRightArrow(g, this);
                            break;

                        //notchedRightArrow
                        case Aspose.Cells.Drawing.AutoShapeType.NotchedRightArrow:
                            ShapeHelperShape2007.DrawShapeNotchedRightArrow(g, this);
                            break;


                        //homePlate
                        case Aspose.Cells.Drawing.AutoShapeType.HomePlate:
                            // HomePlate goes to DrawShapePentagon, not to
                            // DrawShapeRegularPentagon, which the RegularPentagon case uses.
                            ShapeHelperShape2007.DrawShapePentagon(g, this);
                            break;
                        //chevron
                        case Aspose.Cells.Drawing.AutoShapeType.Chevron:
                            ShapeHelperShape2007.DrawShapeChevron(g, this);
                            break;

                        //rightArrowCallout
                        case Aspose.Cells.Drawing.AutoShapeType.RightArrowCallout:
                            ShapeHelperShape2007.DrawShapeRightArrowCallout(g, this);
                            break;

                        //downArrowCallout
                        case Aspose.Cells.Drawing.AutoShapeType.DownArrowCallout:
                            ShapeHelperShape2007.DrawShapeDownArrowCallout(g, this);
                            break;

                        //moon
                        case Aspose.Cells.Drawing.AutoShapeType.Moon:
                            ShapeHelperShape2007.DrawShapeMoon(g, this);
                            break;

                        //star4
                        case Aspose.Cells.Drawing.AutoShapeType.Star4:
                            ShapeHelperShape2007.DrawShapePointStar4(g, this);
                            break;

                        //star5
                        case Aspose.Cells.Drawing.AutoShapeType.Star5:
                            ShapeHelperShape2007.DrawShapePointStar5(g, this);
                            break;

                        //star6
                        case Aspose.Cells.Drawing.AutoShapeType.Star6:
                            ShapeHelperShape2007.DrawShapePointStar6(g, this);
                            break;

                        //star7
                        case Aspose.Cells.Drawing.AutoShapeType.Star7:
                            ShapeHelperShape2007.DrawShapePointStar7(g, this);
                            break;

                        //star8
                        case Aspose.Cells.Drawing.AutoShapeType.Star8:
                            ShapeHelperShape2007.DrawShapePointStar8(g, this);
                            break;

                        //star10
                        case Aspose.Cells.Drawing.AutoShapeType.Star10:
                            ShapeHelperShape2007.DrawShapePointStar10(g, this);
                            break;

                        //star12
                        case Aspose.Cells.Drawing.AutoShapeType.Star12:
                            ShapeHelperShape2007.DrawShapePointStar12(g, this);
                            break;

                        //star16
                        case Aspose.Cells.Drawing.AutoShapeType.Star16:
                            ShapeHelperShape2007.DrawShapePointStar16(g, this);
                            break;

                        //star24
                        case Aspose.Cells.Drawing.AutoShapeType.Star24:
                            ShapeHelperShape2007.DrawShapePointStar24(g, this);
                            break;

                        //star32
                        case Aspose.Cells.Drawing.AutoShapeType.Star32:
                            ShapeHelperShape2007.DrawShapePointStar32(g, this);
                            break;

                        //roundedRectangularCallout 
                        case Aspose.Cells.Drawing.AutoShapeType.RoundedRectangularCallout:
                            ShapeHelperShape2007.DrawShapeRoundedRectangularCallout(g, this);
                            break;

                        //noSymbol
                        case Aspose.Cells.Drawing.AutoShapeType.NoSymbol:
                            ShapeHelperShape2007.DrawShapeNoSymbol(g, this);
                            break;

                        case Aspose.Cells.Drawing.AutoShapeType.MathNotEqual:
                            ShapeHelperShape2007.DrawShapeNotEqual(g, this);
                            break;


                        //leftArrowCallout
                        case Aspose.Cells.Drawing.AutoShapeType.LeftArrowCallout:
                            ShapeHelperShape2007.DrawLeftArrowCallout(g, this);
                            break;
                        //upArrowCallout
                        case Aspose.Cells.Drawing.AutoShapeType.UpArrowCallout:
                            ShapeHelperShape2007.DrawUpArrowCallout(g, this);
                            break;
                        //leftRightArrowCallout
                        case Aspose.Cells.Drawing.AutoShapeType.LeftRightArrowCallout:
                            ShapeHelperShape2007.DrawLeftRightArrowCallout(g, this);
                            break;
                        //quadArrowCallout
                        case Aspose.Cells.Drawing.AutoShapeType.QuadArrowCallout:
                            ShapeHelperShape2007.DrawQuadArrowCallout(g, this);
                            break;
                        //stripedRightArrow
                        case Aspose.Cells.Drawing.AutoShapeType.StripedRightArrow:
                            ShapeHelperShape2007.DrawStripedRightArrow(g, this);
                            break;

                        //lineCalloutWithBorder1                            
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder1:
                            // Line callouts come in four families of three: with border, without
                            // border, with border and accent bar, and with accent bar only. Each
                            // number maps to its own routine, and the covered rectangles come from
                            // matching UtilShape2007 helpers in the rectangle methods below.
                            ShapeHelperShape2007.DrawLineBorder1Callout(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder2:
                            ShapeHelperShape2007.DrawLineBorder2Callout(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder3:
                            ShapeHelperShape2007.DrawLineBorder3Callout(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder1:
                            ShapeHelperShape2007.DrawLine1Callout(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder2:
                            ShapeHelperShape2007.DrawLine2Callout(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder3:
                            ShapeHelperShape2007.DrawLine3Callout(g, this);
                            break;


                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar1:
                            ShapeHelperShape2007.DrawAccentBorderCallout1(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar2:
                            ShapeHelperShape2007.DrawAccentBorderCallout2(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar3:
                            ShapeHelperShape2007.DrawAccentBorderCallout3(g, this);
                            break;


                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar1:
                            ShapeHelperShape2007.DrawAccentCallout1(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar2:
                            ShapeHelperShape2007.DrawAccentCallout2(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar3:
                            ShapeHelperShape2007.DrawAccentCallout3(g, this);
                            break;

                        //cloudCallout
                        case Aspose.Cells.Drawing.AutoShapeType.CloudCallout:
                            ShapeHelperShape2007.DrawCloudCallout(g, this);
                            break;

                        //verticalScroll
                        case Aspose.Cells.Drawing.AutoShapeType.VerticalScroll:
                            ShapeHelperShape2007.DrawVerticalScroll(g, this);
                            break;

                        //horizontalScroll
                        case Aspose.Cells.Drawing.AutoShapeType.HorizontalScroll:
                            ShapeHelperShape2007.DrawHorizontalScroll(g, this);
                            break;

                        //upRibbon
                        case Aspose.Cells.Drawing.AutoShapeType.UpRibbon:
                            ShapeHelperShape2007.DrawUpRibbon(g, this);
                            break;
                        //downRibbon
                        case Aspose.Cells.Drawing.AutoShapeType.DownRibbon:
                            ShapeHelperShape2007.DrawDownRibbon(g, this);
                            break;

                        //wave
                        case Aspose.Cells.Drawing.AutoShapeType.Wave:
                            ShapeHelperShape2007.DrawWave(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.DoubleWave:
                            ShapeHelperShape2007.DrawDoubleWave(g, this);
                            break;
                        //curvedConnector
                        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector:
                            ShapeHelperShape2007.DrawCurvedConnector(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector2:
                            ShapeHelperShape2007.DrawCurvedConnector2(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector4:
                            ShapeHelperShape2007.DrawCurvedConnector4(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector5:
                            break;
                        //curvedUpArrow
                        case Aspose.Cells.Drawing.AutoShapeType.CurvedUpArrow:
                            ShapeHelperShape2007.DrawCurvedUpArrow(g, this);
                            break;
                        //curvedDownArrow
                        case Aspose.Cells.Drawing.AutoShapeType.CurvedDownArrow:
                            ShapeHelperShape2007.DrawCurvedDownArrow(g, this);
                            break;
                        //curvedLeftArrow
                        case Aspose.Cells.Drawing.AutoShapeType.CurvedLeftArrow:
                            ShapeHelperShape2007.DrawCurvedLeftArrow(g, this);
                            break;
                        //NotPrimitive  
                        case Aspose.Cells.Drawing.AutoShapeType.NotPrimitive:
                            // NotPrimitive shapes go to DrawFreeform, the same routine used for
                            // text boxes with custom geometry and for unlisted types whose GeoPath
                            // holds path infos.
                            ShapeHelperShape2007.DrawFreeform(g, this);
                            break;

                        //leftBracket
                        case Aspose.Cells.Drawing.AutoShapeType.LeftBracket:
                            ShapeHelperShape2007.DrawLeftBracket(g, this);
                            break;

                        //rightBracket
                        case Aspose.Cells.Drawing.AutoShapeType.RightBracket:
                            ShapeHelperShape2007.DrawRightBracket(g, this);
                            break;

                        //circularArrow,
                        case Aspose.Cells.Drawing.AutoShapeType.CircularArrow:
                            ShapeHelperShape2007.DrawCircularArrow(g, this);
                            break;

                        //leftCircularArrow
                        case Aspose.Cells.Drawing.AutoShapeType.LeftCircularArrow:
                            ShapeHelperShape2007.DrawLeftCircularArrow(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.HostControl:
                            // Host controls are told apart by the source shape's MsoDrawingType. A
                            // slicer, a timeline or a dialog box each get a routine; any other
                            // host control matches none of the tests and draws nothing.
                            if (MsoDrawingType.Slicer == SourceShape.MsoDrawingType)
                            {
                                //draw slicer
                                ShapeHelperShape2007.DrawSlicer(g, this);
                            }
                            else if (MsoDrawingType.Timeline == SourceShape.MsoDrawingType)
                            {
                                //draw timeline
                                ShapeHelperShape2007.DrawTimeline(g, this);
                            }
                            else if (MsoDrawingType.DialogBox == SourceShape.MsoDrawingType)
                            {
                                //draw dialogbox
                                ShapeHelperShape2007.DrawDialogBox(g, this);
                            }
                            break;

                        //gear6
                        case Aspose.Cells.Drawing.AutoShapeType.Gear6:
                            ShapeHelperShape2007.DrawGear6(g, this);
                            break;

                        //gear9
                        case Aspose.Cells.Drawing.AutoShapeType.Gear9:
                            ShapeHelperShape2007.DrawGear9(g, this);
                            break;

                        case Aspose.Cells.Drawing.AutoShapeType.LeftRightRibbon:
                            ShapeHelperShape2007.DrawShapeLeftRightRibbon(g, this);
                            break;

                        case Aspose.Cells.Drawing.AutoShapeType.CurvedDownRibbon:
                            ShapeHelperShape2007.DrawCurvedDownRibbon(g, this);
                            break;

                        case Aspose.Cells.Drawing.AutoShapeType.CurvedUpRibbon:
                            ShapeHelperShape2007.DrawCurvedUpRibbon(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.PieWedge:
                            ShapeHelperShape2007.DrawPieWedge(g, this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.TextSlantUp:
                            {
                                // Converts word art with slanted text. When the shape has no text
                                // warp, its fill and line are moved onto new text options and the
                                // shape's own fill and line are turned off, so DrawRectangle1 gets
                                // text settings carrying the original colours and a box with
                                // neither. Setting TextWarp inside the block makes the null test
                                // fail on later calls, so the conversion happens once per object.
                                if (this.TextWarp == null && this.SourceShape.IsWordArt)
                                {
                                    // The conversion, including the TextWarp assignment, runs only
                                    // when no text options exist yet. A word art shape that
                                    // already has options keeps a null TextWarp and reaches
                                    // DrawRectangle1 unchanged.
                                    if (this.TextOptions == null)
                                    {
                                        this.TextOptions = TextOptions2007.FromTextOptions(this.SourceShape.TextOptions, this.WorkBook, this);
                                        // The font colour takes the shape's fill colour, read
                                        // before the fill is switched off a few lines below.
                                        this.FontColor = this.Fill.FillColor;
                                        // The new text fill copies type, colour and the no-fill
                                        // flag from the shape, and only then is IsNoFill set on
                                        // the shape. Setting it first would copy true into the
                                        // text fill.
                                        TextOptions.Fill = new ShapeFill(this);
                                        TextOptions.Fill.FillType = this.Fill.FillType;
                                        TextOptions.Fill.FillColor = this.Fill.FillColor;
                                        TextOptions.Fill.IsNoFill = this.Fill.IsNoFill;
                                        this.Fill.IsNoFill = true;
                                        // The line follows the same copy-then-disable order: the
                                        // text line keeps the original outline type, colour and
                                        // flag, and the shape's outline is turned off after the
                                        // copy.
                                        TextOptions.Line = new ShapeLineFormat(this);
                                        TextOptions.Line.FillType = this.Line.FillType;
                                        TextOptions.Line.ForeColor = this.Line.ForeColor;
                                        TextOptions.Line.IsNoLine = this.Line.IsNoLine;
                                        this.Line.IsNoLine = true;
                                        // A PresetGeometry whose Type is this shape's auto shape
                                        // type becomes the text warp, which also marks the
                                        // conversion as done.
                                        Aspose.Cells.Drawing.PresetGeometry preset = new Aspose.Cells.Drawing.PresetGeometry();
                                        preset.Type = this.AutoShapeType;
                                        this.TextWarp = preset;
                                        // Text comes from TextEffectFormat, and a new font built
                                        // on the workbook's worksheets takes italic, bold, name
                                        // and size from it. UtilDrawing.ToFont then produces the
                                        // font used with that text.
                                        this.Text = TextEffectFormat.Text;
                                        Aspose.Cells.Font font = new Aspose.Cells.Font(this.WorkBook.Worksheets, null, true);
                                        font.IsItalic = TextEffectFormat.FontItalic;
                                        font.IsBold = TextEffectFormat.FontBold;
                                        font.Name = TextEffectFormat.FontName;
                                        font.Size = TextEffectFormat.FontSize;
                                        this.Font = UtilDrawing.ToFont(this.Text, font, null, null);
                                    }
                                }

                                // Both converted word art and ordinary slanted-text shapes end in
                                // DrawRectangle1; the block above only changes what that routine
                                // is given.
                                ShapeHelperShape2007.DrawRectangle1(g, this);
                            }
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.ChartX:
                            ShapeHelperShape2007.DrawChartX(g, this);
                            break;
                        default:
                            // Types with no case of their own. If GeoPath has at least one path
                            // info the freeform routine runs, and separately, if OdsGeometry is
                            // set, DrawODSShape runs. The two tests do not exclude each other, so
                            // a shape with both runs both routines, and a shape with neither draws
                            // nothing.
                            if (this.GeoPath != null && this.GeoPath.GeomPathInfos.Count > 0)
                            {
                                ShapeHelperShape2007.DrawFreeform(g, this);
                            }
                            if (OdsGeometry != null)
                            {
                                ShapeHelperShape2007.DrawODSShape(g, this);
                            }

                            break;
                    }
                    break;

            }
        }
        /// <summary>
        /// Computes actualRect, the area the rendered shape covers, which can be larger than
        /// OriginalRect. It starts from a copy of OriginalRect, adjusts it by ShapeType and, for
        /// drawings, by AutoShapeType, then widens it for the outer shadow and sets isCalculated.
        /// Some branches also write Width, Height, X or Y, so this call changes the shape as well
        /// as measuring it. Render calls it only while isCalculated is false.
        /// </summary>
        public override void SetShapeActualRect()
        {
            System.Drawing.RectangleF rect = OriginalRect;
            // A fresh copy means every branch starts from OriginalRect's position and size. A Type
            // with no case keeps this copy and gets only the shadow widening at the end.
            this.actualRect = new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
            switch (Type)
            {
                case ShapeType.Oval:
                    // Ovals always take rotated bounds, then grow by half the line weight on every
                    // side, because a line drawn along the outline spreads half its weight outside
                    // it. For weight 2 each side moves out by 1, so width and height each grow by
                    // 2.
                    actualRect = UtilShape2003.GetRotationRectFromOriginRect(actualRect, Rotation);
                    actualRect.Inflate(Line.Weight / 2, Line.Weight / 2);
                    break;
                case ShapeType.Rectangle:
                case ShapeType.TextBox:
                    // The size is replaced by one measured from the text, keeping OriginalRect's
                    // position. Rotations other than 0 and 180 take rotated bounds plus half the
                    // line weight per side. At 0 or 180, GetDefaultCalculateRectByBorder is
                    // applied instead, and only when not exporting by render; otherwise the
                    // measured box is used as is.
                    actualRect.Size = UtilDrawing.GetTextRectByTTFont(this);
                    if (Rotation != 0 && Rotation != 180)
                    {
                        actualRect = UtilShape2003.GetRotationRectFromOriginRect(actualRect, Rotation);
                        actualRect.Inflate(Line.Weight / 2, Line.Weight / 2);
                    }
                    else if (!IsExportShapeByRender)
                    {
                        actualRect = GetDefaultCalculateRectByBorder(actualRect);
                    }
                    break;
                case ShapeType.CheckBox:
                case ShapeType.RadioButton:
                    // Check boxes and radio buttons with an outline grow by the full line weight
                    // per side, twice the half weight most shapes use. addWidth records that
                    // weight for the caption test below and stays 0 without an outline.
                    float addWidth = 0;
                    if (!this.Line.IsNoLine)
                    {
                        addWidth = Line.Weight;
                        actualRect.Inflate(Line.Weight, Line.Weight);
                    }
                    // The caption is measured in a layout box at least one character wide (the
                    // width of "a") and as high as the shape minus 10, but no lower than one
                    // character. The caption needs its width plus 16 units of padding: 5 left, 10
                    // right and 1 extra. For a box 50 wide with a 1-unit outline and a caption 60
                    // wide, 76 exceeds 51, so the rectangle widens by 25.
                    if (!string.IsNullOrEmpty(Text))
                    {
                        float left = 5f;
                        float right = 10f;
                        float w = this.Width + 1f;
                        SizeF size = TempGraphics.MeasureString("a", this.Font);
                        if (w < size.Width)
                        {
                            w = size.Width;
                        }
                        float h = this.Height - 10f;
                        if (h <= size.Height)
                        {
                            h = size.Height;
                        }
                        SizeF layoutSize = new SizeF(w, h);
                        SizeF size1 = TempGraphics.MeasureString(Text, this.Font, layoutSize);
                        if ((size1.Width + left + right + 1f) > (this.Width + addWidth))
                        {
                            float addedwidth = (size1.Width + left + right + 1f) - (this.Width + addWidth);
                            actualRect.Width += addedwidth;
                        }
                    }

                    break;

                case ShapeType.Line:
                    // Lines use the range from ShapeUtil.GetLineActualRange in place of the copied
                    // rectangle.
                    actualRect = ShapeUtil.GetLineActualRange(this);
                    break;
                case ShapeType.GroupBox:
                    // A captioned group box widens when the caption width plus 8 exceeds Width, by
                    // the difference. The top moves up by half the font height and the height
                    // grows by the same amount, so the bottom edge stays where it was. With a font
                    // 12 high, Y drops by 6 and Height grows by 6. The half-unit inflate below
                    // applies with or without a caption.
                    if (!string.IsNullOrEmpty(Text))
                    {
                        float d = 8;
                        float tw = TempGraphics.MeasureString(Text, this.Font).Width;
                        if (tw + d > Width)
                        {
                            actualRect.Width += tw + d - Width;
                        }
                        // The vertical offset uses the font's Height, while the caption width
                        // comes from MeasureString on TempGraphics.
                        float th = this.Font.Height;
                        actualRect.Y -= th / 2;
                        actualRect.Height += th / 2;
                    }
                    actualRect.Inflate(0.5f, 0.5f);
                    break;
                case ShapeType.Button:
                case ShapeType.ListBox:
                case ShapeType.ComboBox:
                    // Buttons, list boxes and combo boxes get a fixed half-unit margin on every
                    // side, whatever their line weight.
                    actualRect.Inflate(0.5f, 0.5f);
                    break;
                case ShapeType.Picture:
                    // Pictures take rotated bounds of OriginalRect for rotations other than 0 and
                    // 180, unless exporting by render. Outlined pictures then grow by the full
                    // line weight per side.
                    if (Rotation != 0 && Rotation != 180 && !IsExportShapeByRender)
                    {
                        actualRect = UtilShape2003.GetRotationRectFromOriginRect(OriginalRect, Rotation);
                    }
                    if (!Line.IsNoLine)
                    {
                        actualRect.Inflate(Line.Weight, Line.Weight);
                    }
                    break;
                case ShapeType.OleObject:
                    // OLE objects ignore rotation here and grow only by the full line weight when
                    // outlined. SetShapeActualRectPDF treats them exactly like pictures, rotation
                    // included.
                    if (!Line.IsNoLine)
                    {
                        actualRect.Inflate(Line.Weight, Line.Weight);
                    }
                    break;
                case ShapeType.Group:
                    // Groups grow only right and down: Width and Height each gain the line weight
                    // while X and Y stay put, unlike the centred inflation used for most shapes.
                    actualRect.Width += Line.Weight;
                    actualRect.Height += Line.Weight;
                    break;
                case ShapeType.Comment:
                    // Comment size comes from ShapeUtil.GetCommentShapeSize with its flag false;
                    // SetShapeActualRectPDF passes true.
                    actualRect = ShapeUtil.GetCommentShapeSize(this, false);
                    break;
                case ShapeType.CellsDrawing:
                    switch (AutoShapeType)
                    {
                        case Aspose.Cells.Drawing.AutoShapeType.LeftBrace:
                            // A left brace at any rotation other than 0 or 180 takes rotated
                            // bounds of OriginalRect. No line-weight margin is added in either
                            // case.
                            if (Rotation != 0 && Rotation != 180)
                            {
                                actualRect = UtilShape2003.GetRotationRectFromOriginRect(OriginalRect, Rotation);
                            }
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.Line:
                            // A line inside a group that is turned by exactly 90 or 270 has the
                            // width and height from GetLineActualRange swapped. Other angles, and
                            // lines outside groups, keep the range as returned.
                            actualRect = ShapeUtil.GetLineActualRange(this);
                            if (IsInGroup)
                            {
                                if (Rotation == 90 || Rotation == 270)
                                {
                                    float value1 = actualRect.Height;
                                    float value2 = actualRect.Width;
                                    actualRect.Width = value1;
                                    actualRect.Height = value2;
                                }
                            }
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.StraightConnector:
                            // Same swap as for Line, but only for connectors 1 unit wide or
                            // thinner. A heavier connector inside a group keeps its range
                            // unswapped.
                            actualRect = ShapeUtil.GetLineActualRange(this);

                            if (IsInGroup && Line.Weight <= 1)
                            {
                                if (Rotation == 90 || Rotation == 270)
                                {
                                    float value1 = actualRect.Height;
                                    float value2 = actualRect.Width;
                                    actualRect.Width = value1;
                                    actualRect.Height = value2;
                                }
                            }
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector2:
                        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector:
                        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector4:
                        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector5:
                            // A curved connector with a width or height of 1 or less grows by 2 on
                            // that axis, in actualRect and on the shape itself, so later code
                            // works with the enlarged size. Only positive rotations other than 180
                            // take UtilShape2007.GetRotationRectangle; zero, 180 and negative
                            // values take GetCurvedConnector.
                            if (Width <= 1)
                            {
                                actualRect.Width += 2;
                                this.Width += 2;
                            }
                            if (Height <= 1)
                            {
                                actualRect.Height += 2;
                                this.Height += 2;
                            }
                            if (Rotation > 0 && Rotation != 180)
                            {
                                actualRect = UtilShape2007.GetRotationRectangle(this);
                            }
                            else
                            {
                                actualRect = UtilShape2007.GetCurvedConnector(this);
                            }
                            // RectangleF is a value type, so mindRectangle holds its own copy and
                            // does not see the shadow widening applied to actualRect at the end of
                            // the method.
                            mindRectangle = UtilDrawing.DeepClone(actualRect);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.ElbowConnector:
                            {
                                // Elbow connector bounds. Arrowheads stick out past the path, so
                                // each head's overhang is estimated first: the begin head goes
                                // into addedWidth1 and the end head into addedSelfRotationHeight.
                                // The overhang is weight × (head width − 1) ÷ 2, so a 2-unit line
                                // with a head 3 wide overhangs by 2, and a head 1 wide adds
                                // nothing.
                                float addedWidth1 = 0;
                                float addedSelfRotationHeight = 0;
                                if (Line.BeginheadStyle != Aspose.Cells.Drawing.LineArrowheadStyleType.None)
                                {
                                    SizeF sizeW1 = UtilShape2007.GetLineCapHeadSize(Line.BeginheadStyle, Line.BeginheadWidth, Line.BeginheadLength, Line);
                                    addedWidth1 += Line.Weight * (sizeW1.Width - 1) / 2.0f;
                                }
                                if (Line.EndheadStyle != Aspose.Cells.Drawing.LineArrowheadStyleType.None)
                                {
                                    SizeF sizeW2 = UtilShape2007.GetLineCapHeadSize(Line.EndheadStyle, Line.EndheadWidth, Line.EndheadLength, Line);
                                    addedSelfRotationHeight += Line.Weight * (sizeW2.Width - 1) / 2.0f;
                                }
                                // A width of zero falls back to the width stored in the shape's
                                // client anchor, so the segment lengths scaled from it below are
                                // not all zero.
                                float wideChangedHeight = this.Width;
                                if (wideChangedHeight == 0)
                                {
                                    wideChangedHeight = UtilShape2007.GetShapeWidthOrHeightFromClientAnchor(sourceShape, true);
                                }
                                // drawRect is the connector's base rectangle from UtilShape2007.
                                // Its height is the yardstick for how far an arrowhead sticks out
                                // beyond it.
                                RectangleF drawRect = UtilShape2007.GetElbowConnector(this);
                                float addedHeightW = 0;
                                float addedHeihtH = 0;
                                // With both heads, the larger overhang's excess over the smaller
                                // one counts only when that larger overhang is also taller than
                                // drawRect; equal overhangs add nothing. With one head, its excess
                                // over drawRect's height counts. A single begin overhang of 6 on a
                                // rectangle 4 high gives addedHeightW 2.
                                if (0 < addedWidth1 && 0 < addedSelfRotationHeight)
                                {
                                    if (addedWidth1 > drawRect.Height && addedWidth1 > addedSelfRotationHeight)
                                    {
                                        addedHeightW = addedWidth1 - addedSelfRotationHeight;
                                    }
                                    else if (addedSelfRotationHeight > drawRect.Height && addedWidth1 < addedSelfRotationHeight)
                                    {
                                        addedHeihtH = addedSelfRotationHeight - addedWidth1;
                                    }
                                }
                                else if (0 < addedWidth1 && addedWidth1 > drawRect.Height)
                                {
                                    addedHeightW = addedWidth1 - drawRect.Height;
                                }
                                else if (0 < addedSelfRotationHeight && addedSelfRotationHeight > drawRect.Height)
                                {
                                    addedHeihtH = addedSelfRotationHeight - drawRect.Height;
                                }
                                // checkValue is the first adjust value, the bend position, where
                                // 100000 stands for the full width. Without a geometry it defaults
                                // to 50000, which is half the width.
                                long checkValue = 50000;
                                if (Geometry != null)
                                {
                                    checkValue = Convert.ToInt64(Geometry.AdjustValues[0]);
                                }
                                long percent = 100000;
                                // The two segment lengths on either side of the bend. For width
                                // 100 and checkValue 30000 they are 30 and 70. For checkValue
                                // 120000 they are 120 and −20, because the bend then lies beyond
                                // the far end.
                                float currentChangeWidth1_W_H = wideChangedHeight * checkValue / percent;
                                float currentChangeWidth1_H_W = wideChangedHeight * (percent - checkValue) / percent;
                                float actualAddW1 = currentChangeWidth1_W_H;
                                if (100000 < checkValue)
                                {
                                    actualAddW1 = currentChangeWidth1_H_W;
                                }
                                bool IsAddW1_W_H_0 = false;
                                bool IsAddW1_H_W_0 = false;
                                // IsAddW1_H_W_0 marks a second segment shorter than the line
                                // weight, and such a connector is then sized like one with
                                // checkValue exactly 100000. For width 100, checkValue 99500 and
                                // weight 1, the second segment is 0.5, so the flag is set.
                                if (System.Math.Abs(currentChangeWidth1_W_H) < Line.Weight)
                                {
                                    IsAddW1_W_H_0 = true;
                                }
                                if (System.Math.Abs(currentChangeWidth1_H_W) < Line.Weight)
                                {
                                    IsAddW1_H_W_0 = true;
                                }
                                float addedWidth, addedHeight;
                                addedWidth = 0;
                                addedHeight = 0;
                                // The head overhangs are shared out by bend position. At 0 the
                                // begin overhang widens the box and the end overhang heightens it.
                                // At 100000, or with a vanishing second segment, the two swap.
                                // Otherwise both overhangs and both excess terms go into the
                                // height. This chain has no 50000 test, so a 50000 connector with
                                // a vanishing second segment takes the swapped branch.
                                if (checkValue == 0)
                                {
                                    addedWidth = addedWidth1;
                                    addedHeight = addedSelfRotationHeight;
                                }
                                else if (percent == checkValue || IsAddW1_H_W_0)
                                {
                                    addedWidth = addedSelfRotationHeight;
                                    addedHeight = addedWidth1;
                                }
                                else
                                {
                                    addedHeight = addedWidth1 + addedSelfRotationHeight + addedHeightW + addedHeihtH;
                                }
                                // Line-weight margin by bend position. This chain tests 50000
                                // before the vanishing-segment flag, the opposite order from the
                                // chain above. At 0, or at 100000 without being 50000, half the
                                // weight goes to both axes. At 50000, or strictly inside the
                                // range, the full weight goes to the height only. Below 0 or above
                                // 100000, the full weight goes to the height and half of it to the
                                // width.
                                if (checkValue == 0)
                                {
                                    addedHeight += Line.Weight / 2.0f;
                                    addedWidth += Line.Weight / 2.0f;
                                }
                                else if (checkValue == 50000)
                                {
                                    addedHeight += Line.Weight;
                                }
                                else if (percent == checkValue || IsAddW1_H_W_0)
                                {
                                    addedHeight += Line.Weight / 2.0f;
                                    addedWidth += Line.Weight / 2.0f;
                                }
                                else if (0 > checkValue)
                                {
                                    addedHeight += Line.Weight;
                                    addedWidth += Line.Weight / 2.0f;
                                }
                                else if (percent < checkValue)
                                {
                                    addedHeight += Line.Weight;
                                    addedWidth += Line.Weight / 2.0f;
                                }
                                else if (0 < checkValue && checkValue < percent)
                                {
                                    addedHeight += Line.Weight;
                                }
                                if (2 > Line.Weight)
                                {
                                    // Lines thinner than 2 units get one more unit of height on
                                    // top of the margins above.
                                    addedHeight += 1;
                                }
                                //修改渲染之后通过Rotataion设置图形无法转动的情况，在设置转动角度之前再进行移动坐标，防止角度转到非预期的地方
                                float offsetX = 0, offsetY = 0;
                                //根据弯曲情况来进行移动坐标

                                if (checkValue == 0)
                                {
                                    // Position shifts for each bend case. At 0 the box moves left
                                    // by half the weight plus the begin overhang. At 50000 it
                                    // moves up by that amount plus addedHeihtH. In every other
                                    // case it moves up by half the weight plus the begin overhang.
                                    // The end overhang never enters the shift, only the size.
                                    offsetX -= Line.Weight / 2.0f + addedWidth1;
                                }
                                else if (checkValue == 50000)
                                {
                                    offsetY -= Line.Weight / 2.0f + addedWidth1 + addedHeihtH;
                                }
                                else if (percent == checkValue || IsAddW1_H_W_0)
                                {
                                    offsetY -= Line.Weight / 2.0f + addedWidth1;
                                }
                                else if (0 > checkValue)
                                {
                                    offsetX -= Line.Weight / 2.0f;
                                    offsetY -= Line.Weight / 2.0f + addedWidth1;
                                }
                                else if (percent < checkValue)
                                {
                                    offsetY -= Line.Weight / 2.0f + addedWidth1;
                                }
                                else if (0 < checkValue && checkValue < percent)
                                {
                                    offsetY -= Line.Weight / 2.0f + addedWidth1;
                                }
                                float value = drawRect.Width;
                                float value2 = drawRect.Height;
                                // ExchangeByRotation turns the box (width + addedWidth) by (height
                                // + addedHeight) through Rotation and returns its bounds. At 0 the
                                // sums stay as they are, and at 90 they swap. The position is
                                // drawRect's, moved by the offsets, and mindRectangle gets its own
                                // copy of the result.
                                ExchangeByRotation(Rotation, ref value, ref value2, addedWidth, addedHeight);
                                drawRect = new RectangleF(drawRect.X + offsetX, drawRect.Y + offsetY, value, value2);
                                actualRect = drawRect;
                                mindRectangle = UtilDrawing.DeepClone(actualRect);
                            }
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.BentConnector4:
                            {
                                // Bent connector 4. The overhang here is half the head width from
                                // GetLineCapHeadSize, not scaled by the line weight. The begin
                                // head feeds the height and the end head the width, the reverse of
                                // the elbow connector. No position shift is applied; only the
                                // rotated size changes.
                                float addedSelfRotationWidth = 0;
                                float addedSelfRotationHeight = 0;
                                if (Line.BeginheadStyle != Aspose.Cells.Drawing.LineArrowheadStyleType.None)
                                {

                                    SizeF sizeW2 = UtilShape2007.GetLineCapHeadSize(Line.BeginheadStyle, Line.BeginheadWidth, Line.BeginheadLength, Line);
                                    addedSelfRotationHeight += sizeW2.Width / 2.0f;
                                }
                                if (Line.EndheadStyle != Aspose.Cells.Drawing.LineArrowheadStyleType.None)
                                {
                                    SizeF sizeW1 = UtilShape2007.GetLineCapHeadSize(Line.EndheadStyle, Line.EndheadWidth, Line.EndheadLength, Line);
                                    addedSelfRotationWidth += sizeW1.Width / 2.0f;
                                }
                                RectangleF drawRect = UtilShape2007.GetbentConnector4(this);
                                float value = drawRect.Width;
                                float value2 = drawRect.Height;
                                ExchangeByRotation(Rotation, ref value, ref value2, addedSelfRotationWidth, addedSelfRotationHeight);
                                drawRect = new RectangleF(drawRect.X, drawRect.Y, value, value2);
                                actualRect = drawRect;
                                mindRectangle = UtilDrawing.DeepClone(actualRect);
                            }
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.BentConnector2:
                            {
                                // Bent connector 2 uses the elbow connector's overhang formula:
                                // the begin head goes into addedWidth and the end head into
                                // addedHeight.
                                RectangleF drawRect = UtilShape2007.GetBentConnector2(this);
                                float addedWidth = 0;
                                float addedHeight = 0;

                                if (Line.BeginheadStyle != Aspose.Cells.Drawing.LineArrowheadStyleType.None)
                                {
                                    SizeF sizeW1 = UtilShape2007.GetLineCapHeadSize(Line.BeginheadStyle, Line.BeginheadWidth, Line.BeginheadLength, Line);
                                    addedWidth += Line.Weight * (sizeW1.Width - 1) / 2.0f;
                                }
                                if (Line.EndheadStyle != Aspose.Cells.Drawing.LineArrowheadStyleType.None)
                                {
                                    SizeF sizeW2 = UtilShape2007.GetLineCapHeadSize(Line.EndheadStyle, Line.EndheadWidth, Line.EndheadLength, Line);
                                    addedHeight += Line.Weight * (sizeW2.Width - 1) / 2.0f;
                                }
                                bool IsMove = false;
                                float offsetYAdded = 0f;
                                float offsetHAdded = 0f;
                                // With both heads, the excess of one overhang over the other
                                // counts only when it is taller than drawRect, and a larger end
                                // overhang sets IsMove. With one head, its whole overhang plus
                                // half the weight counts. On a rectangle 3 high, a single end
                                // overhang of 5 with weight 2 gives offsetHAdded 6 and sets
                                // IsMove.
                                if (0 < addedWidth && 0 < addedHeight)
                                {
                                    if (addedWidth > drawRect.Height && addedWidth > addedHeight)
                                    {
                                        offsetYAdded = addedWidth - addedHeight;
                                    }
                                    else if (addedHeight > drawRect.Height && addedWidth < addedHeight)
                                    {
                                        offsetHAdded = addedHeight - addedWidth;
                                        IsMove = true;
                                    }
                                }
                                else if (0 < addedWidth && addedWidth > drawRect.Height)
                                {
                                    offsetYAdded = addedWidth + Line.Weight / 2;
                                }
                                else if (0 < addedHeight && addedHeight > drawRect.Height)
                                {
                                    offsetHAdded = addedHeight + Line.Weight / 2;
                                    IsMove = true;
                                }
                                float offsetX = 0;
                                float offsetY = 0;

                                // offsetX and offsetY here are growth, not position: they reach
                                // ExchangeByRotation as the extra width and height. With IsMove
                                // set, the end overhang is counted in the height instead of the
                                // width.
                                if (IsMove)
                                {
                                    offsetX = Line.Weight / 2;
                                    offsetY = Line.Weight / 2 + addedWidth + addedHeight + offsetYAdded + offsetHAdded;
                                }
                                else
                                {
                                    offsetX = Line.Weight / 2 + addedHeight;
                                    offsetY = Line.Weight / 2 + addedWidth + offsetYAdded + offsetHAdded;
                                }

                                float drawRectWidth = drawRect.Width;
                                float drawRectHeight = drawRect.Height;
                                ExchangeByRotation(Rotation, ref drawRectWidth, ref drawRectHeight, offsetX, offsetY);

                                // Only the vertical position changes: up by half the weight plus
                                // the begin overhang, and also by offsetHAdded when IsMove is set.
                                // offsetXDraw stays zero.
                                float offsetXDraw = 0;
                                float offsetYDraw = 0;
                                if (IsMove)
                                {
                                    offsetYDraw -= Line.Weight / 2 + addedWidth + offsetHAdded;
                                }
                                else
                                {
                                    offsetYDraw -= Line.Weight / 2 + addedWidth;
                                }

                                actualRect = new RectangleF(drawRect.X + offsetXDraw, drawRect.Y + offsetYDraw, drawRectWidth, drawRectHeight);
                                mindRectangle = UtilDrawing.DeepClone(actualRect);
                            }
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.BentConnector5:
                            {
                                // Bent connector 5. Overhangs use weight × (head width − 1) ÷ 2,
                                // as for the elbow connector: the begin head goes to the width
                                // term and the end head to the height term.
                                float addedSelfRotationWidth = 0;
                                float addedSelfRotationHeight = 0;
                                if (Line.BeginheadStyle != Aspose.Cells.Drawing.LineArrowheadStyleType.None)
                                {
                                    SizeF sizeW1 = UtilShape2007.GetLineCapHeadSize(Line.BeginheadStyle, Line.BeginheadWidth, Line.BeginheadLength, Line);
                                    addedSelfRotationWidth += Line.Weight * (sizeW1.Width - 1) / 2;
                                }
                                if (Line.EndheadStyle != Aspose.Cells.Drawing.LineArrowheadStyleType.None)
                                {
                                    SizeF sizeW2 = UtilShape2007.GetLineCapHeadSize(Line.EndheadStyle, Line.EndheadWidth, Line.EndheadLength, Line);
                                    addedSelfRotationHeight += Line.Weight * (sizeW2.Width - 1) / 2;
                                }
                                // A width under 1 is raised to 1 on the shape itself, so
                                // GetBentConnector5 and later callers see the raised value.
                                if (this.Width < 1)
                                {
                                    this.Width = 1;
                                }
                                // A height under 1 replaces the end overhang with a fixed 3,
                                // whatever heads are set.
                                if (Height < 1)
                                {
                                    addedSelfRotationHeight = 3;
                                }

                                RectangleF drawRect = UtilShape2007.GetBentConnector5(this);
                                // Three adjust values shape the path. Without a geometry these
                                // fixed defaults are used; with one, the first three entries of
                                // Geometry.AdjustValues are read, so the list must hold at least
                                // three.
                                long adjustWidth1 = -25532;
                                long adjustWidth2 = -670584;
                                long adjustWidth3 = 75000;
                                float percentd = 100000;
                                if (Geometry != null)
                                {
                                    adjustWidth1 = Convert.ToInt64(Geometry.AdjustValues[0]);
                                    adjustWidth2 = Convert.ToInt64(Geometry.AdjustValues[1]);
                                    adjustWidth3 = Convert.ToInt64(Geometry.AdjustValues[2]);
                                }
                                // The first adjust value scaled by Width, with 100000 as the
                                // whole: width 80 and an adjust value of 50000 give 40.
                                float currentWidth = adjustWidth1 * Width / percentd;//当前值
                                float addedWidth = 0;
                                float addedHeight = 0;
                                float offsetX = 0;
                                float offsetY = 0;

                                // Negative second adjust value. Half the weight goes onto both
                                // axes. The begin overhang counts only where it is longer than the
                                // first segment. The end overhang widens the box when the third
                                // value is exactly 100000 and heightens it otherwise.
                                if (adjustWidth2 < 0)
                                {
                                    addedWidth += Line.Weight / 2;
                                    addedHeight += Line.Weight / 2;
                                    float headOverflow = 0;
                                    // headOverflow is the part of the begin overhang longer than
                                    // the first segment: an overhang of 5 on a segment of 3 gives
                                    // 2, and one of 2 on a segment of 3 gives 0.
                                    if (System.Math.Abs(currentWidth) < addedSelfRotationWidth)
                                    {
                                        headOverflow = addedSelfRotationWidth - System.Math.Abs(currentWidth);
                                    }
                                    // The sign of the first value decides the placement. At 0 the
                                    // begin overhang widens the box and moves it left. A negative
                                    // value moves it up and left, and a positive one moves it up
                                    // only.
                                    if (adjustWidth1 == 0)
                                    {
                                        addedWidth += addedSelfRotationWidth;
                                        offsetX -= Line.Weight / 2 + addedSelfRotationWidth;
                                        offsetY -= Line.Weight / 2;
                                    }
                                    else if (adjustWidth1 < 0)
                                    {
                                        addedHeight += headOverflow;
                                        offsetX -= Line.Weight / 2;
                                        offsetY -= Line.Weight / 2 + headOverflow;
                                    }
                                    else
                                    {
                                        addedHeight += headOverflow;
                                        offsetY -= Line.Weight / 2 + headOverflow;
                                    }
                                    if (adjustWidth3 == percentd)
                                    {
                                        addedWidth += Line.Weight / 2 + addedSelfRotationHeight;
                                    }
                                    else
                                    {
                                        addedHeight += Line.Weight / 2 + addedSelfRotationHeight;
                                    }
                                }
                                else
                                {
                                    // Second value 0 or more. The begin overhang goes to the width
                                    // when the first value is 0 and to the height otherwise, with
                                    // a matching shift left or up.
                                    if (adjustWidth1 == 0)
                                    {
                                        addedWidth += Line.Weight / 2 + addedSelfRotationWidth;
                                        offsetX -= Line.Weight / 2 + addedSelfRotationWidth;
                                    }
                                    else if (adjustWidth1 < 0)
                                    {
                                        addedWidth += Line.Weight / 2;
                                        addedHeight += Line.Weight / 2 + addedSelfRotationWidth;
                                        offsetX -= Line.Weight / 2;
                                        offsetY -= Line.Weight / 2 + addedSelfRotationWidth;
                                    }
                                    else
                                    {
                                        addedHeight += Line.Weight / 2 + addedSelfRotationWidth;
                                        offsetY -= Line.Weight / 2 + addedSelfRotationWidth;
                                    }
                                    if (adjustWidth2 > percentd)
                                    {
                                        // When the end overhang is taller than the shape,
                                        // heightOverflow is its excess over the begin overhang if
                                        // that overhang is positive and smaller. Otherwise it is
                                        // the overhang plus half the weight minus Height. For
                                        // Height 2, weight 2, an end overhang of 4 and no begin
                                        // head, it is 3.
                                        float heightOverflow = 0;
                                        if (Height < addedSelfRotationHeight)
                                        {
                                            if (addedSelfRotationWidth > 0 && addedSelfRotationWidth < addedSelfRotationHeight)
                                            {
                                                heightOverflow = addedSelfRotationHeight - addedSelfRotationWidth;
                                            }
                                            else
                                            {
                                                heightOverflow = Line.Weight / 2 + addedSelfRotationHeight - Height;
                                            }
                                        }
                                        // The third value then decides. Exactly 100000 widens the
                                        // box by the end overhang. Below it, the box grows taller
                                        // and moves up by heightOverflow. Above it, half the
                                        // weight goes to both axes and the overflow to the height.
                                        if (adjustWidth3 == percentd)
                                        {
                                            addedWidth += Line.Weight / 2 + addedSelfRotationHeight;
                                            addedHeight += Line.Weight / 2;
                                        }
                                        else if (adjustWidth3 < percentd)
                                        {
                                            addedHeight += Line.Weight / 2 + heightOverflow;
                                            offsetY -= heightOverflow;
                                        }
                                        else
                                        {
                                            addedWidth += Line.Weight / 2;
                                            addedHeight += Line.Weight / 2 + heightOverflow;
                                            offsetY -= heightOverflow;
                                        }
                                    }
                                    else if (adjustWidth2 == percentd)
                                    {
                                        // At exactly 100000 the end overhang and half the weight
                                        // go to the height. For values between 0 and 100000, the
                                        // third value sends them to the width when it is exactly
                                        // 100000 and to the height otherwise.
                                        addedHeight += Line.Weight / 2 + addedSelfRotationHeight;
                                    }
                                    else
                                    {
                                        if (adjustWidth3 == percentd)
                                        {
                                            addedWidth += Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                        else
                                        {
                                            addedHeight += Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                    }
                                }

                                float value = drawRect.Width;
                                float value2 = drawRect.Height;
                                // The final size comes from ExchangeByRotation with the
                                // accumulated growth, and the position is drawRect moved by
                                // offsetX and offsetY.
                                ExchangeByRotation(Rotation, ref value, ref value2, addedWidth, addedHeight);
                                actualRect = new RectangleF(drawRect.X + offsetX, drawRect.Y + offsetY, value, value2);
                            }
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.Arc:
                            if (!Line.IsNoLine)
                            {
                                // An outlined arc grows on every side by UtilDrawing.ToCeilingInt
                                // of half the line weight. A 3-unit line gives ToCeilingInt(1.5)
                                // per side.
                                actualRect.Inflate(UtilDrawing.ToCeilingInt(Line.Weight / 2), UtilDrawing.ToCeilingInt(Line.Weight / 2));
                            }
                            break;

                        case Aspose.Cells.Drawing.AutoShapeType.RectangularCallout:

                            // The callout rectangle from GetRectangularCalloutNew, with its second
                            // argument false, grows by half the weight per side.
                            RectangleF rectF1 = UtilShape2007.GetRectangularCalloutNew(this,false);
                            rectF1.Inflate(Line.Weight / 2, Line.Weight / 2);
                            actualRect = rectF1;
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.RoundedRectangularCallout:

                        case Aspose.Cells.Drawing.AutoShapeType.OvalCallout:
                            // Rounded rectangular and oval callouts take GetRectangularCallout's
                            // rectangle with no line margin added here.
                            actualRect = UtilShape2007.GetRectangularCallout(this,false);
                            break;

                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder1:
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder1:
                            {
                                // The first element of the returned list is taken as the
                                // rectangle, and the cast throws if it is anything else. Border-1
                                // callouts then grow by half the weight; the border-2 case below
                                // takes list[0] as it is.
                                ArrayList list = UtilShape2007.GetLineCalloutWithBorder1New(this);
                                actualRect = (RectangleF)list[0];
                                actualRect.Inflate(Line.Weight / 2, Line.Weight / 2);
                            }
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder2:
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder2:
                            {
                                ArrayList list = UtilShape2007.GetLineCalloutWithBorder2New(this);
                                actualRect = (RectangleF)list[0];
                            }
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder3:
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder3:
                            // Border-3 callouts and accent-bar callouts 1 and 3 take their whole
                            // rectangle from a UtilShape2007 helper, with no margin added here.
                            actualRect = UtilShape2007.GetLineCalloutWithBorder3(this);
                            break;

                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar1:
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar1:
                            actualRect = UtilShape2007.GetAccentBorderCallout1(this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar2:
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar2:
                            {
                                // The accent-bar 2 border path is built from actualRect, which
                                // still holds the OriginalRect copy at this point. The path bounds
                                // plus half the weight per side become the result.
                                System.Drawing.Drawing2D.GraphicsPath path = AccentBorderCallout2Shape2007.GetBorder(this, actualRect);
                                actualRect = path.GetBounds();
                                actualRect.Inflate(Line.Weight / 2, Line.Weight / 2);
                            }
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar3:
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar3:
                            actualRect = UtilShape2007.GetAccentBorderCallout3(this);

                            break;

                        case Aspose.Cells.Drawing.AutoShapeType.CloudCallout:
                            actualRect = UtilShape2007.GetCloudCallout(this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.RightArrow:
                        case Aspose.Cells.Drawing.AutoShapeType.LeftArrow:
                        case Aspose.Cells.Drawing.AutoShapeType.DownArrow:
                        case Aspose.Cells.Drawing.AutoShapeType.UpArrow:
                            // Block arrows take their rectangle from
                            // UtilShape2007.GetAcctualRectByDrawPath.
                            actualRect = UtilShape2007.GetAcctualRectByDrawPath(this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.NotPrimitive:
                            // A zero width or height becomes 1 in actualRect and on the shape
                            // itself before GenerateGraphs runs, so the paths are generated for
                            // the enlarged size.
                            if (Width == 0)
                            {
                                actualRect.Width += 1;
                                Width += 1;
                            }
                            if (Height == 0)
                            {
                                actualRect.Height += 1;
                                Height += 1;
                            }
                            System.Drawing.Drawing2D.GraphicsPath[] paths = ShapeFreeformShape2007.GenerateGraphs(this);
                            // When more than one path comes back, the last one's bounds replace
                            // the rectangle; a single path or null keeps the adjusted copy. The
                            // result is then rotated and grows by half the weight. For weights of
                            // 1 or less it also moves down by half the weight, so a 1-unit line
                            // shifts it by 0.5.
                            if (paths != null && paths.Length > 1)
                            {
                                actualRect = paths[paths.Length - 1].GetBounds();
                            }
                            actualRect = UtilShape2003.GetRotationRectFromOriginRect(actualRect, Rotation);
                            actualRect.Inflate(Line.Weight / 2f, Line.Weight / 2f);
                            if (Line.Weight <= 1)
                            {
                                actualRect.Y += Line.Weight / 2f;
                            }

                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.SnipSameSideCornerRectangle:
                            // Snip-corner rectangles, and rounded rectangles and pies below, take
                            // rotated bounds only for positive rotations other than 180. They
                            // always grow by half the weight.
                            if (Rotation > 0 && Rotation != 180)
                                actualRect = UtilShape2003.GetRotationRectFromOriginRect(OriginalRect, Rotation);
                            actualRect.Inflate(Line.Weight / 2, Line.Weight / 2);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.RoundedRectangle:
                        case Aspose.Cells.Drawing.AutoShapeType.Pie:
                            if (Rotation > 0 && Rotation != 180)
                                actualRect = UtilShape2003.GetRotationRectFromOriginRect(OriginalRect, Rotation);
                            actualRect.Inflate(Line.Weight / 2, Line.Weight / 2);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.IsoscelesTriangle:
                            // Any nonzero rotation other than 180 takes rotated bounds here,
                            // negative ones included, before the half-weight margin.
                            if (Rotation != 0 && Rotation != 180)
                            {
                                actualRect = UtilShape2003.GetRotationRectFromOriginRect(OriginalRect, Rotation);
                            }
                            actualRect.Inflate(Line.Weight / 2, Line.Weight / 2);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.CircularArrow:
                            // Circular arrows always take rotated bounds of the current rectangle,
                            // even at rotation 0, then grow by half the weight.
                            actualRect = UtilShape2003.GetRotationRectFromOriginRect(actualRect, Rotation);
                            actualRect.Inflate(Line.Weight / 2, Line.Weight / 2);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LeftBracket:
                            // For a left bracket in a chart rotated exactly 90, width and height
                            // are swapped first and the result is rotated. The shape's X and Y are
                            // moved to the new corner, so this call repositions the shape as well.
                            if ((this.IsInChart) && (Rotation == 90))
                            {
                                actualRect = new RectangleF(OriginalRect.X, OriginalRect.Y, OriginalRect.Height, OriginalRect.Width);
                                actualRect = UtilShape2003.GetRotationRectFromOriginRect(actualRect, Rotation);
                                X = actualRect.X;
                                Y = actualRect.Y;
                            }
                            else
                            {

                                // An ODS geometry that is not a text path supplies the bounds of
                                // its path over OriginalRect. GetDefaultCalculateRectByBorder runs
                                // afterwards whether or not it did.
                                if (!(this.OdsGeometry == null || this.OdsGeometry.IsTextPath))
                                {
                                    System.Drawing.Drawing2D.GraphicsPath path = OdsGeometry.Path(OriginalRect, true, false);
                                    actualRect = Aspose.Cells.Internal.Porting.PalDrawingUtil.GetGraphicsPathBounds(path);
                                }
                                actualRect = GetDefaultCalculateRectByBorder(actualRect);
                            }
                            break;
                        default:
                            // Same fallback as the left bracket: ODS path bounds when there is a
                            // non-text-path geometry, then GetDefaultCalculateRectByBorder.
                            if (!(this.OdsGeometry == null || this.OdsGeometry.IsTextPath))
                            {
                                System.Drawing.Drawing2D.GraphicsPath path = OdsGeometry.Path(OriginalRect, true, false);
                                actualRect = Aspose.Cells.Internal.Porting.PalDrawingUtil.GetGraphicsPathBounds(path);
                            }
                            actualRect = GetDefaultCalculateRectByBorder(actualRect);
                            break;
                    }
                    break;
                default:
                    break;
            }
            // The shadow widening runs after every branch, including types with no case, and only
            // then is the result marked as calculated.
            actualRect = SetShapeShadowRect(actualRect);
            this.isCalculated = true;
        }

        /// <summary>
        /// Computes actualRectpdf, the covered area used for PDF output. Many cases match
        /// SetShapeActualRect. Under IsRotation45_135, several cases swap width and height and
        /// rotate by 90 less, and the bent and elbow connectors pick their position from tables
        /// over the flips and the rotation. It sets the same isCalculated flag, so after it runs
        /// Render will not compute actualRect.
        /// </summary>
        public override void SetShapeActualRectPDF()
        {
            RectangleF rect = OriginalRect;
            this.actualRectpdf = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
            switch (Type)
            {
                case ShapeType.Oval:
                    // When IsRotation45_135 is set, an oval's width and height are swapped and the
                    // box is turned by 90. It is then turned again by the full Rotation and grows
                    // by half the weight per side.
                    if (this.IsRotation45_135)
                    {
                        this.actualRectpdf = new RectangleF(this.actualRectpdf.X, this.actualRectpdf.Y, this.actualRectpdf.Height, this.actualRectpdf.Width);
                        this.actualRectpdf = UtilShape2003.GetRotationRectFromOriginRect(this.actualRectpdf, 90);
                    }
                    this.actualRectpdf = UtilShape2003.GetRotationRectFromOriginRect(this.actualRectpdf, this.Rotation);
                    this.actualRectpdf.Inflate(Line.Weight / 2.0f, Line.Weight / 2.0f);
                    break;
                case ShapeType.CheckBox:
                case ShapeType.RadioButton:
                    // Same caption-width test as in SetShapeActualRect, applied to actualRectpdf:
                    // full-weight outline margin, then widening when the caption plus 16 units of
                    // padding does not fit.
                    float addWidth = 0;
                    if (!this.Line.IsNoLine)
                    {
                        addWidth = Line.Weight;
                        actualRectpdf.Inflate(Line.Weight, Line.Weight);
                    }
                    if (!string.IsNullOrEmpty(Text))
                    {
                        float left = 5f;
                        float right = 10f;
                        float w = this.Width + 1f;
                        SizeF size = TempGraphics.MeasureString("a", this.Font);
                        if (w < size.Width)
                        {
                            w = size.Width;
                        }
                        float h = this.Height - 10f;
                        if (h <= size.Height)
                        {
                            h = size.Height;
                        }
                        SizeF layoutSize = new SizeF(w, h);
                        SizeF size1 = TempGraphics.MeasureString(Text, this.Font, layoutSize);
                        if ((size1.Width + left + right + 1f) > (this.Width + addWidth))
                        {
                            float addedwidth = (size1.Width + left + right + 1f) - (this.Width + addWidth);
                            actualRectpdf.Width += addedwidth;
                        }
                    }

                    break;

                case ShapeType.Line:
                    this.actualRectpdf = ShapeUtil.GetLineActualRange(this);
                    break;
                case ShapeType.GroupBox:
                    // Same caption handling as in SetShapeActualRect: widen for a long caption,
                    // move the top up by half the font height, then add a half-unit margin.
                    if (!string.IsNullOrEmpty(Text))
                    {
                        float d = 8;
                        float tw = TempGraphics.MeasureString(Text, this.Font).Width;
                        if (tw + d > Width)
                        {
                            actualRectpdf.Width += tw + d - Width;
                        }
                        float th = this.Font.Height;
                        this.actualRectpdf.Y -= th / 2;
                        this.actualRectpdf.Height += th / 2;
                    }
                    this.actualRectpdf.Inflate(0.5f, 0.5f);
                    break;
                case ShapeType.Button:
                case ShapeType.ListBox:
                case ShapeType.ComboBox:
                    this.actualRectpdf.Inflate(0.5f, 0.5f);
                    break;
                case ShapeType.Picture:
                case ShapeType.OleObject:
                    // Pictures and OLE objects share one rule here: rotated bounds for rotations
                    // other than 0 and 180 unless exporting by render, then the full weight per
                    // side when outlined.
                    if (this.Rotation != 0 && this.Rotation != 180 && !IsExportShapeByRender)
                    {
                        this.actualRectpdf = UtilShape2003.GetRotationRectFromOriginRect(OriginalRect, this.Rotation);
                    }
                    if (!this.Line.IsNoLine)
                    {
                        this.actualRectpdf.Inflate(Line.Weight, Line.Weight);
                    }
                    break;
                case ShapeType.Group:
                    // Groups are built fresh from OriginalRect and grow right and down by the line
                    // weight.
                    this.actualRectpdf = new RectangleF(this.OriginalRect.X, this.OriginalRect.Y, this.OriginalRect.Width + this.Line.Weight, this.OriginalRect.Height + this.Line.Weight);
                    break;
                case ShapeType.Comment:
                    this.actualRectpdf = ShapeUtil.GetCommentShapeSize(this, true);
                    break;
                case ShapeType.Rectangle:
                case ShapeType.TextBox:
                    // The size comes from the text measurement. When IsRotation45_135 is set,
                    // width and height are swapped and the rotation reduced by 90, so a 100 by 40
                    // box at 90 becomes 40 by 100 turned by 0. Rotation is applied at every angle
                    // here, 0 and 180 included, then half the weight per side.
                    int sp = this.Rotation;
                    this.actualRectpdf.Size = UtilDrawing.GetTextRectByTTFont(this);
                    if (this.IsRotation45_135)
                    {
                        this.actualRectpdf = new RectangleF(this.actualRectpdf.Location, new SizeF(this.actualRectpdf.Height, this.actualRectpdf.Width));
                        sp = sp - 90;
                    }
                    this.actualRectpdf = UtilShape2003.GetRotationRectFromOriginRect(this.actualRectpdf, sp);
                    this.actualRectpdf.Inflate(Line.Weight / 2.0f, Line.Weight / 2.0f);

                    break;
                case ShapeType.CellsDrawing:
                    switch (this.AutoShapeType)
                    {
                        case Aspose.Cells.Drawing.AutoShapeType.LeftBrace:
                            if (Rotation != 0 && Rotation != 180)
                            {
                                actualRectpdf = UtilShape2003.GetRotationRectFromOriginRect(OriginalRect, Rotation);
                            }
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.Line:
                            actualRectpdf = ShapeUtil.GetLineActualRange(this);
                            if (IsInGroup)
                            {
                                if (Rotation == 90 || Rotation == 270)
                                {
                                    float value1 = actualRectpdf.Height;
                                    float value2 = actualRectpdf.Width;
                                    actualRectpdf.Width = value1;
                                    actualRectpdf.Height = value2;
                                }
                            }
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.StraightConnector:
                            actualRectpdf = ShapeUtil.GetLineActualRange(this);
                            // Unlike SetShapeActualRect, the straight connector swap inside a
                            // group happens at any line weight.
                            if (IsInGroup)
                            {
                                if (Rotation == 90 || Rotation == 270)
                                {
                                    float value1 = actualRectpdf.Height;
                                    float value2 = actualRectpdf.Width;
                                    actualRectpdf.Width = value1;
                                    actualRectpdf.Height = value2;
                                }
                            }
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector2:
                        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector:
                        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector4:
                        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector5:

                            // Curved connectors take their rectangle straight from
                            // GetRotationRectanglePDF, without the minimum-size fix
                            // SetShapeActualRect applies.
                            actualRectpdf = UtilShape2007.GetRotationRectanglePDF(Rotation, actualRectpdf);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.BentConnector5:
                            {
                                // Starts like SetShapeActualRect's bent connector 5, with the same
                                // overhangs, width floor on the shape, height fallback and default
                                // adjust values. The box is then placed by a table of cases: the
                                // sign of the second value, the rotation, the sign of the first
                                // value, the third value against 100000, and the two flips.
                                float addedSelfRotationWidth = 0;
                                float addedSelfRotationHeight = 0;
                                if (Line.BeginheadStyle != Aspose.Cells.Drawing.LineArrowheadStyleType.None)
                                {
                                    SizeF sizeW1 = UtilShape2007.GetLineCapHeadSize(Line.BeginheadStyle, Line.BeginheadWidth, Line.BeginheadLength, Line);
                                    addedSelfRotationWidth += Line.Weight * (sizeW1.Width - 1) / 2;
                                }
                                if (Line.EndheadStyle != Aspose.Cells.Drawing.LineArrowheadStyleType.None)
                                {
                                    SizeF sizeW2 = UtilShape2007.GetLineCapHeadSize(Line.EndheadStyle, Line.EndheadWidth, Line.EndheadLength, Line);
                                    addedSelfRotationHeight += Line.Weight * (sizeW2.Width - 1) / 2;
                                }
                                if (this.Width < 1)
                                {
                                    this.Width = 1;
                                }
                                if (Height < 1)
                                {
                                    addedSelfRotationHeight = 3;
                                }

                                RectangleF drawRect = UtilShape2007.GetBentConnector5(this);

                                long adjustWidth1 = -25532;
                                long adjustWidth2 = -670584;
                                long adjustWidth3 = 75000;
                                float percentd = 100000;
                                if (Geometry != null)
                                {
                                    adjustWidth1 = Convert.ToInt64(Geometry.AdjustValues[0]);
                                    adjustWidth2 = Convert.ToInt64(Geometry.AdjustValues[1]);
                                    adjustWidth3 = Convert.ToInt64(Geometry.AdjustValues[2]);

                                }

                                // Scaled adjust values: currentWidth and currentWidth3 use Width,
                                // and currentHeight uses Height. With Width 100, Height 50 and
                                // adjust values 20000, −40000 and 150000 they are 20, −20 and 150.
                                float currentWidth = adjustWidth1 * Width / percentd;//当前值
                                float currentHeight = adjustWidth2 * Height / percentd;//当前值
                                float currentWidth3 = adjustWidth3 * Width / percentd;//当前值
                                float addedWidth = 0;
                                float addedHeight = 0;
                                float offsetInitHeight = 0;
                                float offsetInitWidth = 0;
                                float offsetAddedHeight = 0;
                                float offsetAddedWidth = 0;
                                // offsetInitWidth is how far the end overhang exceeds the shape.
                                // It is measured against the begin overhang when that is positive
                                // and smaller, otherwise against Height. For Height 2, an end
                                // overhang of 5 and a begin overhang of 3 it is 2.
                                if (Height < addedSelfRotationHeight)
                                {
                                    if (addedSelfRotationWidth > 0 && addedSelfRotationWidth < addedSelfRotationHeight)
                                    {
                                        offsetInitWidth = addedSelfRotationHeight - addedSelfRotationWidth;
                                    }
                                    else
                                    {
                                        offsetInitWidth = addedSelfRotationHeight - Height;
                                    }
                                }
                                // offsetAddedWidth is how far the third bend lies beyond Width:
                                // 150 − 100 = 50 in the example above. It is negative when the
                                // third value is under 100000.
                                offsetAddedWidth = currentWidth3 - Width;
                                // Negative second value. Rotations of 90, 180 and 270 each have
                                // their own table, and any other rotation, 45 included, uses the
                                // final table. Each table covers the four sign combinations of the
                                // first value and the third value against 100000. A first value of
                                // 0 or a third value of exactly 100000 matches no entry and leaves
                                // both shifts at zero.
                                if (adjustWidth2 < 0)
                                {
                                    if (Rotation == 90)
                                    {
                                        if (adjustWidth1 < 0 && adjustWidth3 < percentd)
                                        {
                                            // In each entry the four flip states are tested in the
                                            // order both, horizontal only, vertical only, neither.
                                            // Every entry writes only addedWidth and addedHeight,
                                            // which become the X and Y shifts of drawRect, not
                                            // size changes.
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                // Worked entry: with currentHeight −20, weight 2 and
                                                // offsetInitWidth 0, both flips give addedWidth −20
                                                // + 2 = −18 and addedHeight +20. The box moves left
                                                // 18 and down 20.
                                                addedWidth += currentHeight + Line.Weight + offsetInitWidth;
                                                addedHeight -= currentHeight;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth += Line.Weight / 2 + offsetInitWidth;
                                                addedHeight -= currentHeight;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth += currentHeight + Line.Weight + offsetInitWidth;
                                                addedHeight -= currentHeight - currentWidth;
                                            }
                                            else
                                            {
                                                addedWidth += Line.Weight / 2 + offsetInitWidth;
                                                addedHeight -= currentHeight - currentWidth;
                                            }
                                        }
                                        else if (adjustWidth1 < 0 && adjustWidth3 > percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                // With currentHeight −20, currentWidth −10 and
                                                // weight 2, both flips give addedWidth −20 + 10 − 1
                                                // = −11 and addedHeight −(−20 + 10 + 1) = 9.
                                                addedWidth += currentHeight - currentWidth - Line.Weight / 2;
                                                addedHeight -= currentHeight - currentWidth + Line.Weight / 2;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth -= currentWidth + offsetInitWidth + Line.Weight / 2;
                                                addedHeight -= Line.Weight + offsetInitWidth;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth += currentHeight - currentWidth - Line.Weight / 2;
                                                addedHeight -= currentHeight - currentWidth;
                                            }
                                            else
                                            {
                                                addedWidth -= currentWidth + offsetInitWidth + Line.Weight / 2;
                                                addedHeight -= currentHeight - currentWidth;
                                            }
                                        }
                                        else if (adjustWidth1 > 0 && adjustWidth3 < percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth += currentHeight - Line.Weight / 2;
                                                addedHeight -= currentWidth + offsetAddedWidth + Line.Weight / 2;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth -= offsetInitWidth + Line.Weight / 2;
                                                addedHeight -= currentWidth + offsetAddedWidth + Line.Weight / 2;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth += currentHeight - Line.Weight / 2;
                                                addedHeight -= currentWidth + offsetAddedWidth + Line.Weight / 2;
                                            }
                                            else
                                            {
                                                addedWidth -= offsetInitWidth + Line.Weight / 2;
                                                addedHeight -= currentWidth + offsetAddedWidth + Line.Weight / 2;
                                            }
                                        }
                                        else if (adjustWidth1 > 0 && adjustWidth3 > percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth += currentHeight - Line.Weight / 2;
                                                addedHeight += offsetInitWidth + Line.Weight / 2;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth -= offsetInitWidth + Line.Weight / 2;
                                                addedHeight += offsetInitWidth + Line.Weight / 2;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth += currentHeight - Line.Weight / 2;
                                                addedHeight += offsetAddedWidth - currentWidth + offsetInitWidth + Line.Weight / 2;
                                            }
                                            else
                                            {
                                                addedWidth -= offsetInitWidth + Line.Weight / 2;
                                                addedHeight += offsetAddedWidth - currentWidth + offsetInitWidth + Line.Weight / 2;
                                            }
                                        }
                                    }
                                    else if (Rotation == 180)
                                    {
                                        // At 180, whenever the horizontal flip is set, only the
                                        // vertical position changes. Vertically flipped and
                                        // unflipped connectors also move left, except when the
                                        // first value is positive and the third is below 100000.
                                        if (adjustWidth1 < 0 && adjustWidth3 < percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedHeight -= Line.Weight / 2;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedHeight -= currentHeight + offsetInitWidth + Line.Weight / 2;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth -= currentWidth;
                                                addedHeight -= Line.Weight / 2;
                                            }
                                            else
                                            {
                                                addedWidth -= currentWidth;
                                                addedHeight -= currentHeight + offsetInitWidth + Line.Weight / 2;
                                            }
                                        }
                                        else if (adjustWidth1 < 0 && adjustWidth3 > percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedHeight -= Line.Weight / 2;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedHeight -= currentHeight + offsetInitWidth + Line.Weight / 2;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth -= currentWidth + offsetAddedWidth;
                                                addedHeight -= Line.Weight / 2;
                                            }
                                            else
                                            {
                                                addedWidth -= currentWidth + offsetAddedWidth;
                                                addedHeight -= currentHeight + offsetInitWidth + Line.Weight / 2;
                                            }
                                        }
                                        else if (adjustWidth1 > 0 && adjustWidth3 < percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedHeight -= Line.Weight / 2;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedHeight -= currentHeight + Line.Weight;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedHeight -= Line.Weight / 2;
                                            }
                                            else
                                            {
                                                addedHeight -= currentHeight + Line.Weight;
                                            }
                                        }
                                        else if (adjustWidth1 > 0 && adjustWidth3 > percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedHeight -= offsetInitWidth + Line.Weight / 2;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedHeight -= currentHeight + offsetInitWidth + Line.Weight / 2;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth -= offsetAddedWidth;
                                                addedHeight -= offsetInitWidth + Line.Weight / 2;
                                            }
                                            else
                                            {
                                                addedWidth -= offsetAddedWidth + offsetInitWidth + Line.Weight / 2;
                                                addedHeight -= currentHeight + offsetInitWidth + Line.Weight / 2;
                                            }
                                        }
                                    }
                                    else if (Rotation == 270)
                                    {
                                        // At 270, with a negative first value, a third value below
                                        // 100000 and no flips: currentHeight −20, weight 2 and
                                        // offsetInitWidth 0 give addedWidth −20 + 0 + 2 = −18 and
                                        // addedHeight +20.
                                        if (adjustWidth1 < 0 && adjustWidth3 < percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth += Line.Weight / 2 + offsetInitWidth;
                                                addedHeight -= currentHeight - currentWidth;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth += currentHeight + offsetInitWidth + Line.Weight;
                                                addedHeight -= currentHeight - currentWidth;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth += Line.Weight / 2 + offsetInitWidth;
                                                addedHeight -= currentHeight;
                                            }
                                            else
                                            {
                                                addedWidth += currentHeight + offsetInitWidth + Line.Weight;
                                                addedHeight -= currentHeight;
                                            }
                                        }
                                        else if (adjustWidth1 < 0 && adjustWidth3 > percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth -= currentWidth + offsetInitWidth + Line.Weight / 2;
                                                addedHeight += currentWidth + offsetAddedWidth - offsetInitWidth - Line.Weight;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth += currentHeight - currentWidth - Line.Weight / 2;
                                                addedHeight += currentWidth + offsetAddedWidth - offsetInitWidth - Line.Weight;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth -= currentWidth + offsetInitWidth + Line.Weight / 2;
                                                addedHeight -= currentHeight + offsetAddedWidth + Line.Weight / 2;
                                            }
                                            else
                                            {
                                                addedWidth += currentHeight - currentWidth - Line.Weight / 2;
                                                addedHeight -= currentHeight + offsetAddedWidth + Line.Weight / 2;
                                            }
                                        }
                                        else if (adjustWidth1 > 0 && adjustWidth3 < percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth -= offsetInitWidth + Line.Weight / 2;
                                                addedHeight -= offsetAddedWidth + currentWidth + Line.Weight / 2;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth -= offsetInitWidth - currentHeight;
                                                addedHeight -= offsetAddedWidth + currentWidth + Line.Weight / 2;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth -= offsetInitWidth + Line.Weight / 2;
                                                addedHeight -= offsetAddedWidth + currentWidth;
                                            }
                                            else
                                            {
                                                addedWidth += currentHeight - Line.Weight / 2;
                                                addedHeight -= offsetAddedWidth + currentWidth;
                                            }
                                        }
                                        else if (adjustWidth1 > 0 && adjustWidth3 > percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth -= offsetInitWidth + Line.Weight / 2;
                                                addedHeight -= currentWidth - offsetAddedWidth - Line.Weight / 2;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth += currentHeight - Line.Weight / 2;
                                                addedHeight -= currentWidth - offsetAddedWidth - Line.Weight / 2;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth -= offsetInitWidth + Line.Weight / 2;
                                            }
                                            else
                                            {
                                                addedWidth += currentHeight - Line.Weight / 2;
                                                addedHeight -= currentWidth;
                                            }
                                        }
                                    }
                                    else//rotation = 0
                                    {
                                        // In the final table an unflipped connector always moves
                                        // up by half the weight. A horizontally flipped one also
                                        // moves up by half the weight, and left by currentWidth or
                                        // offsetAddedWidth where those apply. A vertical flip
                                        // brings currentHeight into the vertical shift: with
                                        // currentHeight −20 and weight 2, the first vertical entry
                                        // gives addedHeight −(−20 + 0 + 1) = 19.
                                        if (adjustWidth1 < 0 && adjustWidth3 < percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth -= currentWidth;
                                                addedHeight -= currentHeight + offsetInitWidth + Line.Weight / 2;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth -= currentWidth;
                                                addedHeight -= Line.Weight / 2;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedHeight -= currentHeight + offsetInitWidth + Line.Weight / 2;
                                            }
                                            else
                                            {
                                                addedHeight -= Line.Weight / 2;
                                            }
                                        }
                                        else if (adjustWidth1 < 0 && adjustWidth3 > percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth -= offsetAddedWidth + currentWidth;
                                                addedHeight -= currentHeight + offsetInitWidth;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth -= offsetAddedWidth + currentWidth;
                                                addedHeight -= Line.Weight / 2;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedHeight -= currentHeight + offsetInitWidth;
                                            }
                                            else
                                            {
                                                addedHeight -= Line.Weight / 2;
                                            }
                                        }
                                        else if (adjustWidth1 > 0 && adjustWidth3 < percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedHeight -= currentHeight + offsetInitWidth + Line.Weight / 2;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedHeight -= Line.Weight / 2;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedHeight -= currentHeight + offsetInitWidth + Line.Weight / 2;
                                            }
                                            else
                                            {
                                                addedHeight -= Line.Weight / 2;
                                            }
                                        }
                                        else if (adjustWidth1 > 0 && adjustWidth3 > percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedHeight -= currentHeight + Line.Weight;
                                                addedWidth -= offsetAddedWidth;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth -= offsetAddedWidth;
                                                addedHeight -= Line.Weight / 2;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedHeight -= currentHeight + Line.Weight;
                                            }
                                            else
                                            {
                                                addedHeight -= Line.Weight / 2;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Second value 0 or more, with the same table layout. Only the
                                    // sign is tested, so a second value of exactly 0 lands here
                                    // too.
                                    if (Rotation == 90)
                                    {
                                        if (adjustWidth1 < 0 && adjustWidth3 < percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth += Line.Weight / 2;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth = Line.Weight / 2;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth += Line.Weight;
                                                addedHeight += currentWidth - Line.Weight / 2;
                                            }
                                            else
                                            {
                                                // Worked entry at 90 with no flips: currentWidth
                                                // −10, currentHeight 30 and weight 2 give addedWidth
                                                // 10 − 31 = −21 and addedHeight −10 − 1 = −11.
                                                addedWidth -= currentWidth;
                                                addedWidth -= currentHeight + Line.Weight / 2;
                                                addedHeight += currentWidth - Line.Weight / 2;
                                            }
                                        }
                                        else if (adjustWidth1 < 0 && adjustWidth3 > percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth -= currentWidth + offsetInitWidth + Line.Weight;
                                                addedHeight -= offsetAddedWidth;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth -= currentHeight - offsetInitWidth - Line.Weight / 2;
                                                addedHeight -= offsetAddedWidth;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth += Line.Weight / 2;
                                            }
                                            else
                                            {
                                                addedWidth -= currentWidth;
                                                addedWidth -= currentHeight;
                                                addedHeight += currentWidth;
                                            }
                                        }
                                        else if (adjustWidth1 > 0 && adjustWidth3 < percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth -= Line.Weight / 2 + offsetInitWidth;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth -= currentHeight + Line.Weight / 2;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth -= Line.Weight / 2 + offsetInitWidth;
                                            }
                                            else
                                            {
                                                addedWidth -= currentHeight + Line.Weight / 2;
                                            }
                                        }
                                        else if (adjustWidth1 > 0 && adjustWidth3 > percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth -= Line.Weight / 2 + offsetInitWidth;
                                                addedHeight -= offsetAddedWidth;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth -= currentHeight + Line.Weight / 2;
                                                addedHeight -= offsetAddedWidth;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth -= Line.Weight / 2 + offsetInitWidth;
                                            }
                                            else
                                            {
                                                addedWidth -= currentHeight + Line.Weight / 2;
                                            }
                                        }
                                    }
                                    else if (Rotation == 180)
                                    {
                                        // At 180 with no flips, a negative first value and a third
                                        // below 100000: currentWidth −10, currentHeight 30 and
                                        // weight 2 give addedWidth 10 and addedHeight −31.
                                        if (adjustWidth1 < 0 && adjustWidth3 < percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth -= Line.Weight / 2;
                                                addedHeight -= Line.Weight + offsetInitWidth;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth -= Line.Weight / 2;
                                                addedHeight -= Line.Weight / 2 + currentHeight;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth -= currentWidth;
                                                addedHeight -= Line.Weight + offsetInitWidth;
                                            }
                                            else
                                            {
                                                addedWidth -= currentWidth;
                                                addedHeight -= currentHeight + Line.Weight / 2;
                                            }
                                        }
                                        else if (adjustWidth1 < 0 && adjustWidth3 > percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedHeight -= Line.Weight + offsetInitWidth;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedHeight -= Line.Weight / 2 + currentHeight;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth -= currentWidth + offsetAddedWidth;
                                                addedHeight -= Line.Weight + offsetInitWidth;
                                            }
                                            else
                                            {
                                                addedWidth -= currentWidth;
                                                addedWidth -= offsetAddedWidth;
                                                addedHeight -= Line.Weight / 2 + currentHeight;
                                            }
                                        }
                                        else if (adjustWidth1 > 0 && adjustWidth3 < percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedHeight -= Line.Weight / 2 + offsetInitWidth;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedHeight -= currentHeight + Line.Weight / 2 + offsetInitWidth;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedHeight -= Line.Weight / 2 + offsetInitWidth;
                                            }
                                            else
                                            {
                                                addedHeight -= currentHeight + Line.Weight / 2 + offsetInitWidth;
                                            }
                                        }
                                        else if (adjustWidth1 > 0 && adjustWidth3 > percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedHeight -= Line.Weight / 2 + offsetInitWidth;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedHeight -= currentHeight + offsetInitWidth;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth -= offsetAddedWidth;
                                                addedHeight -= Line.Weight / 2 + offsetInitWidth;
                                            }
                                            else
                                            {
                                                addedWidth -= offsetAddedWidth;
                                                addedHeight -= currentHeight + offsetInitWidth;
                                            }
                                        }
                                    }
                                    else if (Rotation == 270)
                                    {
                                        // At 270 with both flips: currentWidth −10, currentHeight
                                        // 30 and weight 2 give addedWidth −(−10 + 30 + 1) = −21
                                        // and addedHeight −10 − 1 = −11.
                                        if (adjustWidth1 < 0 && adjustWidth3 < percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth -= currentWidth + currentHeight + Line.Weight / 2;
                                                addedHeight += currentWidth - Line.Weight / 2;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth += Line.Weight / 2;
                                                addedHeight += currentWidth - Line.Weight / 2;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth -= currentHeight + currentWidth + Line.Weight / 2;
                                                addedHeight -= Line.Weight / 2;
                                            }
                                            else
                                            {
                                                addedWidth += Line.Weight / 2;
                                            }
                                        }
                                        else if (adjustWidth1 < 0 && adjustWidth3 > percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth -= currentHeight - Line.Weight - offsetInitWidth;
                                                addedHeight -= currentWidth;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth += Line.Weight / 2;
                                                addedHeight += currentWidth;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth -= currentHeight - Line.Weight - offsetInitWidth;
                                                addedHeight -= offsetAddedWidth;
                                            }
                                            else
                                            {
                                                addedWidth -= Line.Weight / 2 + currentWidth + offsetInitWidth;
                                                addedHeight -= offsetAddedWidth;
                                            }
                                        }
                                        else if (adjustWidth1 > 0 && adjustWidth3 < percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth -= currentHeight + Line.Weight / 2;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth -= Line.Weight / 2 + offsetInitWidth;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth -= currentHeight + Line.Weight / 2;
                                            }
                                            else
                                            {
                                                addedWidth -= Line.Weight / 2 + offsetInitWidth;
                                            }
                                        }
                                        else if (adjustWidth1 > 0 && adjustWidth3 > percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth -= currentHeight + offsetInitWidth;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth -= Line.Weight + offsetInitWidth;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth -= currentHeight + offsetInitWidth;
                                                addedHeight -= offsetAddedWidth;
                                            }
                                            else
                                            {
                                                addedWidth -= Line.Weight + offsetInitWidth;
                                                addedHeight -= offsetAddedWidth;
                                            }
                                        }
                                    }
                                    else//rotation = 0
                                    {
                                        // Final table for a second value of 0 or more. With both
                                        // flips and a third value above 100000, the vertical shift
                                        // subtracts half the end overhang rather than
                                        // offsetInitWidth.
                                        if (adjustWidth1 < 0 && adjustWidth3 < percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth -= currentWidth;
                                                addedHeight -= Line.Weight / 2 + currentHeight;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth -= currentWidth;
                                                addedHeight += currentWidth + Line.Weight / 2;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedWidth -= Line.Weight / 2;
                                                addedHeight -= Line.Weight / 2 + currentHeight;
                                            }
                                            else
                                            {
                                                addedWidth -= Line.Weight / 2;
                                                addedHeight -= Line.Weight / 2 + offsetInitWidth;
                                            }
                                        }
                                        else if (adjustWidth1 < 0 && adjustWidth3 > percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedHeight -= Line.Weight / 2 + addedSelfRotationHeight / 2;
                                                addedWidth -= offsetAddedWidth + currentWidth;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth -= currentWidth + offsetAddedWidth;
                                                addedHeight -= Line.Weight / 2 + offsetInitWidth;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedHeight -= Line.Weight + addedSelfRotationHeight / 2;
                                            }
                                            else
                                            {
                                                addedHeight -= Line.Weight / 2 + offsetInitWidth;
                                            }
                                        }
                                        else if (adjustWidth1 > 0 && adjustWidth3 < percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedHeight -= currentHeight + offsetInitWidth + Line.Weight / 2;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedHeight -= Line.Weight / 2 + offsetInitWidth;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedHeight -= currentHeight + offsetInitWidth + Line.Weight / 2;
                                            }
                                            else
                                            {
                                                addedHeight -= Line.Weight / 2 + offsetInitWidth;
                                            }
                                        }
                                        else if (adjustWidth1 > 0 && adjustWidth3 > percentd)
                                        {
                                            if (IsHorizonalFlipped && IsVerticalFlipped)
                                            {
                                                addedWidth -= offsetAddedWidth;
                                                addedHeight -= currentHeight + Line.Weight / 2 + offsetInitWidth;
                                            }
                                            else if (IsHorizonalFlipped)
                                            {
                                                addedWidth -= offsetAddedWidth;
                                                addedHeight -= Line.Weight / 2 + offsetInitWidth;
                                            }
                                            else if (IsVerticalFlipped)
                                            {
                                                addedHeight -= Line.Weight / 2 + currentHeight;
                                            }
                                            else
                                            {
                                                addedHeight -= Line.Weight / 2 + offsetInitWidth;
                                            }
                                        }
                                    }
                                }
                                float value = drawRect.Width;
                                float value2 = drawRect.Height;
                                // offsetInitHeight and offsetAddedHeight keep their starting zero
                                // through this case, so ExchangeByRotation only turns the base
                                // size by Rotation. All flip and bend handling goes into the X and
                                // Y shifts.
                                ExchangeByRotation(Rotation, ref value, ref value2, offsetInitHeight, offsetAddedHeight);
                                this.actualRectpdf = new RectangleF(drawRect.X + addedWidth, drawRect.Y + addedHeight, value, value2);

                            }
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.BentConnector2:
                            {
                                // Overhangs, IsMove and size growth are computed exactly as in
                                // SetShapeActualRect's bent connector 2; only the final placement
                                // differs, by flips and rotation.
                                RectangleF drawRect = UtilShape2007.GetBentConnector2(this);
                                float addedWidth = 0;
                                float addedHeight = 0;

                                if (Line.BeginheadStyle != Aspose.Cells.Drawing.LineArrowheadStyleType.None)
                                {
                                    SizeF sizeW1 = UtilShape2007.GetLineCapHeadSize(Line.BeginheadStyle, Line.BeginheadWidth, Line.BeginheadLength, Line);
                                    addedWidth += Line.Weight * (sizeW1.Width - 1) / 2.0f;
                                }
                                if (Line.EndheadStyle != Aspose.Cells.Drawing.LineArrowheadStyleType.None)
                                {
                                    SizeF sizeW2 = UtilShape2007.GetLineCapHeadSize(Line.EndheadStyle, Line.EndheadWidth, Line.EndheadLength, Line);
                                    addedHeight += Line.Weight * (sizeW2.Width - 1) / 2.0f;
                                }
                                bool IsMove = false;
                                float offsetYAdded = 0f;
                                float offsetHAdded = 0f;
                                if (0 < addedWidth && 0 < addedHeight)
                                {
                                    if (addedWidth > drawRect.Height && addedWidth > addedHeight)
                                    {
                                        offsetYAdded = addedWidth - addedHeight;
                                    }
                                    else if (addedHeight > drawRect.Height && addedWidth < addedHeight)
                                    {
                                        offsetHAdded = addedHeight - addedWidth;
                                        IsMove = true;
                                    }
                                }
                                else if (0 < addedWidth && addedWidth > drawRect.Height)
                                {
                                    offsetYAdded = addedWidth + Line.Weight / 2;
                                }
                                else if (0 < addedHeight && addedHeight > drawRect.Height)
                                {
                                    offsetHAdded = addedHeight + Line.Weight / 2;
                                    IsMove = true;
                                }
                                float offsetX = 0;
                                float offsetY = 0;

                                if (IsMove)
                                {
                                    offsetX = Line.Weight / 2;
                                    offsetY = Line.Weight / 2 + addedWidth + addedHeight + offsetYAdded + offsetHAdded;
                                }
                                else
                                {
                                    offsetX = Line.Weight / 2 + addedHeight;
                                    offsetY = Line.Weight / 2 + addedWidth + offsetYAdded + offsetHAdded;
                                }

                                float drawRectWidth = drawRect.Width;
                                float drawRectHeight = drawRect.Height;
                                ExchangeByRotation(Rotation, ref drawRectWidth, ref drawRectHeight, offsetX, offsetY);

                                float offsetXDraw = 0;
                                float offsetYDraw = 0;
                                // Placement, each shift being half the weight plus a head
                                // overhang. Both flips: 0 moves left, 90 left and up, 180 up, 270
                                // stays. Horizontal flip: 0 moves left and up, 90 up, 270 left,
                                // 180 stays. Vertical flip: 90 left, 180 left and up, 270 up, 0
                                // stays.
                                if (IsHorizonalFlipped && IsVerticalFlipped)
                                {
                                    if (Rotation == 0)
                                    {
                                        offsetXDraw -= Line.Weight / 2 + addedHeight;
                                    }
                                    else if (90 == Rotation)
                                    {
                                        offsetXDraw -= Line.Weight / 2 + addedWidth;
                                        offsetYDraw -= Line.Weight / 2 + addedHeight;
                                    }
                                    else if (180 == Rotation)
                                    {
                                        offsetYDraw -= Line.Weight / 2 + addedWidth;
                                    }
                                }
                                else if (IsHorizonalFlipped)
                                {
                                    if (Rotation == 0)
                                    {
                                        offsetXDraw -= Line.Weight / 2 + addedHeight;
                                        offsetYDraw -= Line.Weight / 2 + addedWidth;
                                    }
                                    else if (90 == Rotation)
                                    {
                                        offsetYDraw -= Line.Weight / 2 + addedHeight;
                                    }
                                    else if (270 == Rotation)
                                    {
                                        offsetXDraw -= Line.Weight / 2 + addedWidth;
                                    }
                                }
                                else if (IsVerticalFlipped)
                                {
                                    if (90 == Rotation)
                                    {
                                        offsetXDraw -= Line.Weight / 2 + addedWidth;
                                    }
                                    else if (180 == Rotation)
                                    {
                                        offsetXDraw -= Line.Weight / 2 + addedHeight;
                                        offsetYDraw -= Line.Weight / 2 + addedWidth;
                                    }
                                    else if (270 == Rotation)
                                    {
                                        offsetYDraw -= Line.Weight / 2 + addedHeight;
                                    }
                                }
                                else
                                {
                                    // Unflipped: IsMove adds the overhang excess terms to the
                                    // shifts, and at 90 and 180 the shift uses offsetYAdded.
                                    // Rotations other than 0, 90, 180 and 270 get no shift.
                                    if (IsMove)
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetYDraw -= Line.Weight / 2 + addedWidth + offsetHAdded;
                                        }
                                        else if (90 == Rotation)
                                        {
                                            offsetXDraw -= addedHeight + offsetYAdded;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetXDraw -= Line.Weight / 2;
                                            offsetYDraw -= addedHeight + offsetYAdded;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetXDraw -= Line.Weight / 2 + addedWidth + offsetHAdded;
                                            offsetYDraw -= Line.Weight / 2;
                                        }
                                    }
                                    else
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetYDraw -= Line.Weight / 2 + addedWidth;
                                        }
                                        else if (90 == Rotation)
                                        {
                                            offsetXDraw -= offsetYAdded;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetXDraw -= Line.Weight / 2 + addedHeight;
                                            offsetYDraw -= offsetYAdded;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetXDraw -= Line.Weight / 2 + addedWidth;
                                            offsetYDraw -= Line.Weight / 2 + addedHeight;
                                        }
                                    }
                                }

                                this.actualRectpdf = new RectangleF(drawRect.X + offsetXDraw, drawRect.Y + offsetYDraw, drawRectWidth, drawRectHeight);
                            }
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.BentConnector4:
                            {
                                // The size is the base rectangle turned by Rotation with no
                                // arrowhead growth, since both growth values passed are zero. The
                                // tables below only choose the position shifts wD and yD.
                                RectangleF drawRect = UtilShape2007.GetbentConnector4(this);
                                float value = drawRect.Width;
                                float value2 = drawRect.Height;
                                float addedSelfRotationWidth = 0;
                                float addedSelfRotationHeight = 0;
                                ExchangeByRotation(Rotation, ref value, ref value2, addedSelfRotationWidth, addedSelfRotationHeight);

                                float percentd = 100000;
                                float wD = 0;
                                float yD = 0;

                                if (Geometry != null)
                                {
                                    // wD and yD start as the first two adjust values scaled by
                                    // Width and Height. percentd is a float, so adjustWidth1 /
                                    // percentd is a floating division: −20000 over 100000 gives
                                    // −0.2, not 0, which puts wD at −20 for Width 100.
                                    long adjustWidth1 = Convert.ToInt64(Geometry.AdjustValues[0]);
                                    long adjustWidth2 = Convert.ToInt64(Geometry.AdjustValues[1]);
                                    wD = Width * (adjustWidth1 / percentd);
                                    yD = Height * (adjustWidth2 / percentd);

                                    // Cases where IsRotation45_135 is set: each flip state keeps,
                                    // swaps or clears wD and yD depending on the rotation and the
                                    // adjust value signs.
                                    if (IsRotation45_135)//45 and 135
                                    {
                                        float offsetX = 0;
                                        if (IsHorizonalFlipped && IsVerticalFlipped)
                                        {
                                            if (270 == Rotation)
                                            {
                                                if (0 > adjustWidth1)
                                                {
                                                    yD = wD;
                                                    wD = 0;
                                                }
                                                else
                                                {
                                                    wD = 0;
                                                    yD = 0;
                                                }
                                            }
                                            else
                                            {
                                                if (0 < adjustWidth2)
                                                {
                                                    wD = 0;
                                                    yD = 0;
                                                }
                                                else
                                                {
                                                    wD = yD;
                                                    yD = 0;
                                                }
                                            }

                                        }
                                        else if (IsHorizonalFlipped)
                                        {
                                            if (270 == Rotation)
                                            {
                                                // Horizontal flip at 270. Both values negative swap
                                                // wD and yD, using offsetX as the temporary. One
                                                // negative value moves its shift to the other axis
                                                // and clears the other shift. Both positive clear
                                                // both, and a zero value matches no entry. Other
                                                // rotations clear both.
                                                if (0 > adjustWidth1 && 0 > adjustWidth2)
                                                {
                                                    offsetX = wD;
                                                    wD = yD;
                                                    yD = offsetX;
                                                }
                                                else if (0 > adjustWidth1 && 0 < adjustWidth2)
                                                {

                                                    yD = wD;
                                                    wD = 0;
                                                }
                                                else if (0 < adjustWidth1 && 0 > adjustWidth2)
                                                {

                                                    wD = yD;
                                                    yD = 0;
                                                }
                                                else if (0 < adjustWidth1 && 0 < adjustWidth2)
                                                {

                                                    wD = 0;
                                                    yD = 0;
                                                }

                                            }
                                            else
                                            {
                                                wD = 0;
                                                yD = 0;
                                            }

                                        }
                                        else if (IsVerticalFlipped)
                                        {
                                            // Vertical flip: 270 clears both shifts, and other
                                            // rotations use the same four-way sign table as the
                                            // horizontal flip at 270.
                                            if (270 == Rotation)
                                            {
                                                wD = 0;
                                                yD = 0;
                                            }
                                            else
                                            {
                                                if (0 > adjustWidth1 && 0 > adjustWidth2)
                                                {
                                                    offsetX = wD;
                                                    wD = yD;
                                                    yD = offsetX;
                                                }
                                                else if (0 > adjustWidth1 && 0 < adjustWidth2)
                                                {

                                                    yD = wD;
                                                    wD = 0;
                                                }
                                                else if (0 < adjustWidth1 && 0 > adjustWidth2)
                                                {

                                                    wD = yD;
                                                    yD = 0;
                                                }
                                                else if (0 < adjustWidth1 && 0 < adjustWidth2)
                                                {

                                                    wD = 0;
                                                    yD = 0;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // No flips. At 270 a negative second value moves yD
                                            // into wD. At 90, a second value more than 1e-6 above
                                            // 100000 puts Height − yD into wD. At other rotations
                                            // a negative first value moves wD into yD, and every
                                            // remaining case clears both. For Height 50 and a
                                            // second value of 120000, yD is 60 and wD becomes −10.
                                            if (270 == Rotation)
                                            {
                                                if (0 > adjustWidth2)
                                                {
                                                    wD = yD;
                                                    yD = 0;
                                                }
                                                else
                                                {
                                                    wD = 0;
                                                    yD = 0;
                                                }
                                            }
                                            else if (90 == Rotation)
                                            {
                                                if ((1e-6 < adjustWidth2 - percentd))
                                                {
                                                    wD = Height - yD;
                                                    yD = 0;
                                                }
                                                else
                                                {
                                                    wD = 0;
                                                    yD = 0;
                                                }
                                            }
                                            else
                                            {
                                                if (0 > adjustWidth1)
                                                {
                                                    yD = wD;
                                                    wD = 0;
                                                }
                                                else
                                                {
                                                    wD = 0;
                                                    yD = 0;
                                                }
                                            }
                                        }

                                    }
                                    else//0 90 180 270
                                    {
                                        // Other rotations with both flips. At 180 both shifts stay
                                        // when both values are negative; with a negative first
                                        // value and a positive second only wD stays. At 0, a
                                        // negative first value with a second above 100000 uses
                                        // Height − yD as the vertical shift. Everything else
                                        // clears both.
                                        if (IsHorizonalFlipped && IsVerticalFlipped)
                                        {
                                            if (180 == Rotation)
                                            {
                                                if (0 > adjustWidth1 && 0 > adjustWidth2)
                                                {
                                                    //无变化
                                                }
                                                else if (0 > adjustWidth1 && 0 < adjustWidth2)
                                                {
                                                    yD = 0;
                                                }
                                                else
                                                {
                                                    wD = 0;
                                                    yD = 0;
                                                }
                                            }
                                            else if (Rotation == 0)
                                            {
                                                if (0 > adjustWidth1 && percentd < adjustWidth2)
                                                {
                                                    wD = 0;
                                                    yD = Height - yD;
                                                }
                                                else
                                                {
                                                    wD = 0;
                                                    yD = 0;
                                                }
                                            }
                                            else
                                            {
                                                wD = 0;
                                                yD = 0;
                                            }
                                        }
                                        else if (IsHorizonalFlipped)
                                        {
                                            // Horizontal flip: at 180 wD stays for a negative
                                            // first value; at other rotations yD stays for a
                                            // negative second value; otherwise both clear.
                                            if (180 == Rotation)
                                            {
                                                if (0 > adjustWidth1)
                                                {
                                                    yD = 0;
                                                }
                                                else
                                                {
                                                    wD = 0;
                                                    yD = 0;
                                                }
                                            }

                                            else
                                            {
                                                if (0 > adjustWidth2)
                                                {
                                                    wD = 0;
                                                }
                                                else
                                                {
                                                    wD = 0;
                                                    yD = 0;
                                                }
                                            }

                                        }
                                        else if (IsVerticalFlipped)
                                        {
                                            // Vertical flip. At 180, yD stays for a negative
                                            // second value. At 0, yD becomes OriginalRect.Height
                                            // minus the turned height. At other rotations, wD
                                            // stays for a negative first value.
                                            if (180 == Rotation)
                                            {
                                                if (0 > adjustWidth2)
                                                {
                                                    wD = 0;
                                                }
                                                else
                                                {
                                                    wD = 0;
                                                    yD = 0;
                                                }
                                            }
                                            else if (Rotation == 0)
                                            {
                                                wD = 0;
                                                yD = OriginalRect.Height - value2;
                                            }
                                            else
                                            {
                                                if (0 > adjustWidth1)
                                                {
                                                    yD = 0;
                                                }
                                                else
                                                {
                                                    wD = 0;
                                                    yD = 0;
                                                }
                                            }

                                        }
                                        else
                                        {
                                            // No flips: 180 clears both shifts. Otherwise each
                                            // shift survives only when its own adjust value is
                                            // negative, and a zero value matches no entry, leaving
                                            // both as computed.
                                            if (180 == Rotation)
                                            {
                                                wD = 0;
                                                yD = 0;
                                            }
                                            else
                                            {


                                                if (0 > adjustWidth1 && 0 > adjustWidth2)
                                                {
                                                    //无变化
                                                }
                                                else if (0 > adjustWidth1 && 0 < adjustWidth2)
                                                {
                                                    yD = 0;
                                                }
                                                else if (0 < adjustWidth1 && 0 > adjustWidth2)
                                                {
                                                    wD = 0;
                                                }
                                                else if (0 < adjustWidth1 && 0 < adjustWidth2)
                                                {
                                                    wD = 0;
                                                    yD = 0;
                                                }
                                            }
                                        }
                                    }
                                }
                                // The position comes from the shape's own X and Y, not from
                                // drawRect. It is moved by the shifts and pulled back by the full
                                // line weight on both axes, so X 10, wD −20 and weight 2 put the
                                // left edge at −12.
                                this.actualRectpdf = new RectangleF(this.X + wD - Line.Weight, this.Y + yD - Line.Weight, value, value2);

                            }
                            break;

                        // Overhangs, bend position, segment lengths, the vanishing-segment flag
                        // and the sharing of the overhangs match SetShapeActualRect's elbow
                        // connector. The extra unit for thin lines is added before the weight
                        // margins here, which gives the same sums. Placement then depends on the
                        // bend case, the flips and the rotation.
                        case Aspose.Cells.Drawing.AutoShapeType.ElbowConnector:
                            {
                                float addedWidth1 = 0;
                                float addedSelfRotationHeight = 0;
                                if (Line.BeginheadStyle != Aspose.Cells.Drawing.LineArrowheadStyleType.None)
                                {
                                    SizeF sizeW1 = UtilShape2007.GetLineCapHeadSize(Line.BeginheadStyle, Line.BeginheadWidth, Line.BeginheadLength, Line);
                                    addedWidth1 += Line.Weight * (sizeW1.Width - 1) / 2.0f;
                                }
                                if (Line.EndheadStyle != Aspose.Cells.Drawing.LineArrowheadStyleType.None)
                                {
                                    SizeF sizeW2 = UtilShape2007.GetLineCapHeadSize(Line.EndheadStyle, Line.EndheadWidth, Line.EndheadLength, Line);
                                    addedSelfRotationHeight += Line.Weight * (sizeW2.Width - 1) / 2.0f;
                                }
                                float wideChangedHeight = this.Width;
                                if (wideChangedHeight == 0)
                                {
                                    wideChangedHeight = UtilShape2007.GetShapeWidthOrHeightFromClientAnchor(sourceShape, true);
                                }
                                RectangleF drawRect = UtilShape2007.GetElbowConnector(this);
                                float addedHeightW = 0;
                                float addedHeihtH = 0;
                                if (0 < addedWidth1 && 0 < addedSelfRotationHeight)
                                {
                                    if (addedWidth1 > drawRect.Height && addedWidth1 > addedSelfRotationHeight)
                                    {
                                        addedHeightW = addedWidth1 - addedSelfRotationHeight;
                                    }
                                    else if (addedSelfRotationHeight > drawRect.Height && addedWidth1 < addedSelfRotationHeight)
                                    {
                                        addedHeihtH = addedSelfRotationHeight - addedWidth1;
                                    }
                                }
                                else if (0 < addedWidth1 && addedWidth1 > drawRect.Height)
                                {
                                    addedHeightW = addedWidth1 - drawRect.Height;
                                }
                                else if (0 < addedSelfRotationHeight && addedSelfRotationHeight > drawRect.Height)
                                {
                                    addedHeihtH = addedSelfRotationHeight - drawRect.Height;
                                }
                                long checkValue = 50000;
                                if (Geometry != null)
                                {
                                    checkValue = Convert.ToInt64(Geometry.AdjustValues[0]);
                                }
                                long percent = 100000;
                                float currentChangeWidth1_W_H = wideChangedHeight * checkValue / percent;
                                float currentChangeWidth1_H_W = wideChangedHeight * (percent - checkValue) / percent;
                                float actualAddW1 = currentChangeWidth1_W_H;
                                if (100000 < checkValue)
                                {
                                    actualAddW1 = currentChangeWidth1_H_W;
                                }
                                bool IsAddW1_W_H_0 = false;
                                bool IsAddW1_H_W_0 = false;
                                if (System.Math.Abs(currentChangeWidth1_W_H) < Line.Weight)
                                {
                                    IsAddW1_W_H_0 = true;
                                }
                                if (System.Math.Abs(currentChangeWidth1_H_W) < Line.Weight)
                                {
                                    IsAddW1_H_W_0 = true;
                                }
                                float addedWidth, addedHeight;
                                addedWidth = 0;
                                addedHeight = 0;
                                if (checkValue == 0)
                                {
                                    addedWidth = addedWidth1;
                                    addedHeight = addedSelfRotationHeight;
                                }
                                else if (percent == checkValue || IsAddW1_H_W_0)
                                {
                                    addedWidth = addedSelfRotationHeight;
                                    addedHeight = addedWidth1;
                                }
                                else
                                {
                                    addedHeight = addedWidth1 + addedSelfRotationHeight + addedHeightW + addedHeihtH;
                                }
                                if (2 > Line.Weight)
                                {
                                    addedHeight += 1;
                                }
                                float offsetX = 0, offsetY = 0;
                                //根据弯曲情况来进行移动坐标

                                if (checkValue == 0)
                                {
                                    // Bend at 0: half the weight goes to both axes. The table
                                    // moves the box left or up by half the weight plus one head
                                    // overhang. Combinations with no entry, such as no flips at
                                    // 270, keep the shape's position.
                                    addedWidth += Line.Weight / 2.0f;
                                    addedHeight += Line.Weight / 2.0f;
                                    if (IsHorizonalFlipped && IsVerticalFlipped)
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetY -= Line.Weight / 2.0f + addedSelfRotationHeight;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2.0f + addedWidth1;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2.0f + addedSelfRotationHeight;
                                            offsetY -= Line.Weight / 2.0f + addedWidth1;
                                        }
                                    }
                                    else if (IsHorizonalFlipped)
                                    {
                                        if (90 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2.0f + addedSelfRotationHeight;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2.0f + addedWidth1;
                                            offsetY -= Line.Weight / 2.0f + addedSelfRotationHeight;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetY -= Line.Weight / 2.0f + addedWidth1;
                                        }

                                    }
                                    else if (IsVerticalFlipped)
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetX -= Line.Weight / 2.0f + addedWidth1;
                                            offsetY -= Line.Weight / 2.0f + addedSelfRotationHeight;
                                        }
                                        else if (90 == Rotation)
                                        {
                                            offsetY -= Line.Weight / 2.0f + addedWidth1;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2.0f + addedSelfRotationHeight;
                                        }
                                    }
                                    else
                                    {

                                        if (Rotation == 0)
                                        {
                                            offsetX -= Line.Weight / 2.0f + addedWidth1;
                                        }
                                        else if (90 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2.0f + addedSelfRotationHeight;
                                            offsetY -= Line.Weight / 2.0f + addedWidth1;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetY -= Line.Weight / 2.0f + addedSelfRotationHeight;
                                        }
                                    }
                                }
                                else if (checkValue == 50000)
                                {
                                    // Bend at 50000: the full weight goes to the height. The shift
                                    // is half the weight plus one head overhang and its excess
                                    // term. The vertical flip swaps which overhang and excess are
                                    // used, and the horizontal flip is not tested here.
                                    addedHeight += Line.Weight;
                                    if (IsVerticalFlipped)
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetY -= Line.Weight / 2 + addedSelfRotationHeight + addedHeightW;
                                        }
                                        else if (90 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedWidth1 + addedHeihtH;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetY -= Line.Weight / 2 + addedWidth1 + addedHeihtH;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedSelfRotationHeight + addedHeightW;
                                        }
                                    }
                                    else
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetY -= Line.Weight / 2 + addedWidth1 + addedHeihtH;
                                        }
                                        else if (90 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedSelfRotationHeight + addedHeightW;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetY -= Line.Weight / 2 + addedSelfRotationHeight + addedHeightW;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedWidth1 + addedHeihtH;
                                        }

                                    }

                                }
                                else if (percent == checkValue || IsAddW1_H_W_0)
                                {
                                    // Bend at 100000, or a second segment shorter than the line
                                    // weight: half the weight goes to both axes, and the shift
                                    // table works by flips and rotation as in the bend-at-0 case.
                                    addedWidth += Line.Weight / 2;
                                    addedHeight += Line.Weight / 2;
                                    if (IsHorizonalFlipped && IsVerticalFlipped)
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetX -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                        else if (90 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedWidth1;
                                            offsetY -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetY -= Line.Weight / 2 + addedWidth1;
                                        }
                                    }
                                    else if (IsHorizonalFlipped)
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetX -= Line.Weight / 2 + addedSelfRotationHeight;
                                            offsetY -= Line.Weight / 2 + addedWidth1;
                                        }
                                        else if (90 == Rotation)
                                        {
                                            offsetY -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedWidth1;
                                        }
                                    }
                                    else if (IsVerticalFlipped)
                                    {
                                        if (90 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedWidth1;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedSelfRotationHeight;
                                            offsetY -= Line.Weight / 2 + addedWidth1;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetY -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                    }
                                    else
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetY -= Line.Weight / 2 + addedWidth1;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedWidth1;
                                            offsetY -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                    }

                                }
                                else if (0 > checkValue)
                                {
                                    // Bend before the start. In some entries the shift is set
                                    // outright to actualAddW1, the first segment length,
                                    // discarding any earlier value, then pulled back by half the
                                    // weight. For width 100, checkValue −20000 and weight 2,
                                    // actualAddW1 is −20 and offsetX ends at −21.
                                    addedHeight += Line.Weight;
                                    addedWidth += Line.Weight / 2;

                                    if (IsHorizonalFlipped && IsVerticalFlipped)
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetY -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                        else if (90 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedWidth1;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetX = actualAddW1;
                                            offsetX -= Line.Weight / 2;
                                            offsetY -= Line.Weight / 2 + addedWidth1;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedSelfRotationHeight;
                                            offsetY = actualAddW1;
                                            offsetY -= Line.Weight / 2;
                                        }

                                    }
                                    else if (IsHorizonalFlipped)
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetY -= Line.Weight / 2 + addedWidth1;
                                        }
                                        else if (90 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetX = actualAddW1;
                                            offsetX -= Line.Weight / 2;
                                            offsetY -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedWidth1;
                                            offsetY = actualAddW1;
                                            offsetY -= Line.Weight / 2;
                                        }
                                    }
                                    else if (IsVerticalFlipped)
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetX = actualAddW1;
                                            offsetX -= Line.Weight / 2;
                                            offsetY -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                        else if (90 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedWidth1;
                                            offsetY = actualAddW1;
                                            offsetY -= Line.Weight / 2;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetY -= Line.Weight / 2 + addedWidth1;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                    }
                                    else
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetX = actualAddW1;
                                            offsetX -= Line.Weight / 2;
                                            offsetY -= Line.Weight / 2 + addedWidth1;
                                        }
                                        else if (90 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedSelfRotationHeight;
                                            offsetY = actualAddW1;
                                            offsetY -= Line.Weight / 2;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetY -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedWidth1;
                                        }

                                    }

                                }
                                else if (percent < checkValue)
                                {
                                    // Bend beyond the end: actualAddW1 is the second segment
                                    // length, which is negative here. Width 100 and checkValue
                                    // 120000 give −20, so an assigned offset ends at −21 with
                                    // weight 2.
                                    addedHeight += Line.Weight;
                                    addedWidth += Line.Weight / 2;
                                    if (IsHorizonalFlipped && IsVerticalFlipped)
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetX = actualAddW1;
                                            offsetX -= Line.Weight / 2;
                                            offsetY -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                        else if (90 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedWidth1;
                                            offsetY = actualAddW1;
                                            offsetY -= Line.Weight / 2;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetY -= Line.Weight / 2 + addedWidth1;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                    }
                                    else if (IsHorizonalFlipped)
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetX = actualAddW1;
                                            offsetX -= Line.Weight / 2;
                                            offsetY -= Line.Weight / 2 + addedWidth1;
                                        }
                                        else if (90 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedSelfRotationHeight;
                                            offsetY = actualAddW1;
                                            offsetY -= Line.Weight / 2;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetY -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedWidth1;
                                        }
                                    }
                                    else if (IsVerticalFlipped)
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetY -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                        else if (90 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedWidth1;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetX = actualAddW1;
                                            offsetX -= Line.Weight / 2;
                                            offsetY -= Line.Weight / 2 + addedWidth1;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedSelfRotationHeight;
                                            offsetY = actualAddW1;
                                            offsetY -= Line.Weight / 2;
                                        }
                                    }
                                    else
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetY -= Line.Weight / 2 + addedWidth1;
                                        }
                                        else if (90 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetX = actualAddW1;
                                            offsetX -= Line.Weight / 2;
                                            offsetY -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedWidth1;
                                            offsetY = actualAddW1;
                                            offsetY -= Line.Weight / 2;
                                        }
                                    }
                                }
                                else if (0 < checkValue && checkValue < percent)
                                {
                                    // Bend strictly inside the range: the full weight goes to the
                                    // height, and, as at 50000, only the vertical flip changes
                                    // which head overhang the shift uses.
                                    addedHeight += Line.Weight;
                                    if (IsVerticalFlipped)
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetY -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                        else if (90 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedWidth1;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetY -= Line.Weight / 2 + addedWidth1;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                    }
                                    else
                                    {
                                        if (Rotation == 0)
                                        {
                                            offsetY -= Line.Weight / 2 + addedWidth1;
                                        }
                                        else if (90 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                        else if (180 == Rotation)
                                        {
                                            offsetY -= Line.Weight / 2 + addedSelfRotationHeight;
                                        }
                                        else if (270 == Rotation)
                                        {
                                            offsetX -= Line.Weight / 2 + addedWidth1;
                                        }
                                    }
                                }


                                float value = drawRect.Width;
                                float value2 = drawRect.Height;
                                // The turned size is placed at the shape's X and Y plus the
                                // offsets, not at drawRect's position, as in the other PDF
                                // connector cases.
                                ExchangeByRotation(Rotation, ref value, ref value2, addedWidth, addedHeight);
                                drawRect = new RectangleF(this.X + offsetX, this.Y + offsetY, value, value2);

                                this.actualRectpdf = drawRect;

                            }
                            break;

                        case Aspose.Cells.Drawing.AutoShapeType.RectangularCallout:
                            {
                                // Same as SetShapeActualRect's rectangular callout, except that
                                // GetRectangularCalloutNew gets true as its second argument.
                                RectangleF rectF1 = UtilShape2007.GetRectangularCalloutNew(this, true);
                                rectF1.Inflate(Line.Weight / 2, Line.Weight / 2);
                                this.actualRectpdf = rectF1;
                            }
                            break;

                        case Aspose.Cells.Drawing.AutoShapeType.RoundedRectangularCallout:
                        case Aspose.Cells.Drawing.AutoShapeType.OvalCallout:
                            this.actualRectpdf = UtilShape2007.GetRectangularCallout(this, true);
                            break;

                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder1:
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder1:
                            {
                                ArrayList list = UtilShape2007.GetLineCalloutWithBorder1New(this);
                                this.actualRectpdf = (RectangleF)list[0];
                                this.actualRectpdf.Inflate(Line.Weight / 2, Line.Weight / 2);

                            }
                            break;

                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder2:
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder2:
                            {
                                ArrayList list = UtilShape2007.GetLineCalloutWithBorder2New(this);
                                this.actualRectpdf = (RectangleF)list[0];
                                // Border-2 callouts grow by half the weight here, whereas
                                // SetShapeActualRect keeps list[0] as returned.
                                this.actualRectpdf.Inflate(Line.Weight / 2, Line.Weight / 2);
                            }
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder3:
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder3:
                            // Border-3 callouts here, and accent-bar 3 callouts below, use their
                            // own helpers, GetLineCalloutWithBorder3sp and
                            // GetAccentBorderCallout3sp.
                            this.actualRectpdf = UtilShape2007.GetLineCalloutWithBorder3sp(this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar1:
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar1:
                            this.actualRectpdf = UtilShape2007.GetAccentBorderCallout1(this);
                            // Accent-bar 1 callouts keep the right edge the helper's X plus
                            // OriginalRect's width would give, by taking any extra width off X. A
                            // result 120 wide for a shape 100 wide moves X left by 20.
                            float ang = this.actualRectpdf.Width;
                            float par = ang - OriginalRect.Width;
                            this.actualRectpdf.X -= par;
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar2:
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar2:
                            {
                                // The border path is built from actualRectpdf, which still holds
                                // the OriginalRect copy at this point.
                                System.Drawing.Drawing2D.GraphicsPath path = AccentBorderCallout2Shape2007.GetBorder(this, this.actualRectpdf);
                                this.actualRectpdf = path.GetBounds();
                                this.actualRectpdf.Inflate(Line.Weight / 2, Line.Weight / 2);
                            }
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar3:
                        case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar3:
                            this.actualRectpdf = UtilShape2007.GetAccentBorderCallout3sp(this);

                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.CloudCallout:
                            this.actualRectpdf = UtilShape2007.GetCloudCallout(this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.NotPrimitive:
                            // Zero size is raised to 1 on the shape too. Half the weight is added
                            // per side only for weights above 1 or a dimension of exactly 1, and
                            // before the paths are read. If more than one path comes back, the
                            // last path's bounds replace that rectangle, margin and all.
                            if (Width == 0)
                            {
                                actualRectpdf.Width += 1;
                                Width += 1;
                            }
                            if (Height == 0)
                            {
                                actualRectpdf.Height += 1;
                                Height += 1;
                            }

                            if (this.Line.Weight > 1 || (actualRectpdf.Width == 1 || actualRectpdf.Height == 1))
                            {
                                actualRectpdf.Inflate(Line.Weight / 2f, Line.Weight / 2f);
                            }
                            System.Drawing.Drawing2D.GraphicsPath[] paths = ShapeFreeformShape2007.GenerateGraphs(this);
                            if (paths != null && paths.Length > 1)
                            {
                                actualRectpdf = paths[paths.Length - 1].GetBounds();
                            }

                            // Outside groups and charts, when IsRotation45_135 is set, width and
                            // height are swapped and the rotation reduced by 90, so a 30 by 60 box
                            // at 90 becomes 60 by 30 turned by 0. Inside groups or charts, the
                            // full rotation is applied to the unswapped box.
                            int rot = Rotation;
                            if (!this.IsInGroup && !this.IsInChart && this.IsRotation45_135)
                            {
                                float vaa = actualRectpdf.Width;
                                actualRectpdf.Width = actualRectpdf.Height;
                                actualRectpdf.Height = vaa;
                                rot = Rotation - 90;
                            }
                            actualRectpdf = UtilShape2003.GetRotationRectFromOriginRect(actualRectpdf, rot);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.RightArrow:
                        case Aspose.Cells.Drawing.AutoShapeType.LeftArrow:
                        case Aspose.Cells.Drawing.AutoShapeType.DownArrow:
                        case Aspose.Cells.Drawing.AutoShapeType.UpArrow:
                            actualRectpdf = UtilShape2007.GetAcctualRectByDrawPath(this);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.SnipSameSideCornerRectangle:
                            // Snip-corner and rounded rectangles follow the same rule as in
                            // SetShapeActualRect. Pies have no case here and fall to the default.
                            if (Rotation > 0 && Rotation != 180)
                                actualRectpdf = UtilShape2003.GetRotationRectFromOriginRect(OriginalRect, Rotation);
                            actualRectpdf.Inflate(Line.Weight / 2, Line.Weight / 2);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.RoundedRectangle:

                            if (Rotation > 0 && Rotation != 180)
                                actualRectpdf = UtilShape2003.GetRotationRectFromOriginRect(OriginalRect, Rotation);
                            actualRectpdf.Inflate(Line.Weight / 2, Line.Weight / 2);
                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.IsoscelesTriangle:
                            // Isosceles triangles change only outside groups when IsRotation45_135
                            // is set: width and height are swapped from OriginalRect, the box is
                            // turned by Rotation − 90 and grows by half the weight. Any other
                            // triangle keeps the plain OriginalRect copy with no line margin.
                            if (!IsInGroup && IsRotation45_135)
                            {
                                actualRectpdf.Width = OriginalRect.Height;
                                actualRectpdf.Height = OriginalRect.Width;
                                actualRectpdf = UtilShape2003.GetRotationRectFromOriginRect(actualRectpdf, Rotation - 90);
                                actualRectpdf.Inflate(Line.Weight / 2, Line.Weight / 2);

                            }


                            break;
                        case Aspose.Cells.Drawing.AutoShapeType.CircularArrow:
                            {
                                // Circular arrows swap width and height and turn by 90 less when
                                // IsRotation45_135 is set, and otherwise turn the unswapped box by
                                // the full rotation. Half the weight per side is added in both
                                // cases.
                                int rot1 = Rotation;
                                if (IsRotation45_135)
                                {
                                    actualRectpdf = new RectangleF(actualRectpdf.Location, new SizeF(actualRectpdf.Height, actualRectpdf.Width));
                                    rot1 -= 90;
                                }
                                actualRectpdf = UtilShape2003.GetRotationRectFromOriginRect(actualRectpdf, rot1);
                                actualRectpdf.Inflate(Line.Weight / 2, Line.Weight / 2);

                            }
                            break;
                        default:
                            // The ODS path uses rect, the local copy of OriginalRect taken at the
                            // start, and then the default border adjustment runs.
                            if (!(this.OdsGeometry == null || this.OdsGeometry.IsTextPath))
                            {
                                System.Drawing.Drawing2D.GraphicsPath path = OdsGeometry.Path(rect, true, false);
                                actualRectpdf = Aspose.Cells.Internal.Porting.PalDrawingUtil.GetGraphicsPathBounds(path);
                            }
                            actualRectpdf = GetDefaultCalculateRectByBorder(actualRectpdf);
                            break;
                    }
                    break;
                default:
                    break;
            }
            // The same shadow widening and shared flag as at the end of SetShapeActualRect.
            actualRectpdf = SetShapeShadowRect(actualRectpdf);
            this.isCalculated = true;
        }

        /// <summary>
        /// Reports whether the shape has a drawable area. Line, StraightConnector and
        /// ElbowConnector auto shapes always pass. A NotPrimitive shape grows by one unit in
        /// actualRect and on the shape on every call, so repeated calls keep enlarging it. Any
        /// other shape fails when the ActualRect property has zero or negative width or height.
        /// </summary>
        internal override bool Check()
        {
            if (AutoShapeType != Aspose.Cells.Drawing.AutoShapeType.Line && AutoShapeType != Aspose.Cells.Drawing.AutoShapeType.StraightConnector && AutoShapeType != Aspose.Cells.Drawing.AutoShapeType.ElbowConnector)
            {

                if (AutoShapeType == Aspose.Cells.Drawing.AutoShapeType.NotPrimitive)
                {
                    actualRect.Width += 1;
                    actualRect.Height += 1;

                    this.Width += 1;
                    this.Height += 1;
                }
                if (ActualRect.Width <= 0 || ActualRect.Height <= 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Widens a rectangle for the outer shadow. The offset is Distance × √2 along the shadow
        /// angle taken relative to the shape's rotation, and blur adds half its value on each side.
        /// For Distance 10 at an angle whose cosine and sine are both about 0.707, fx1 and fy1 are
        /// both about 10, and with Blur 4 width and height each grow by 14. Shapes inside a group
        /// are returned unchanged.
        /// </summary>
        private RectangleF SetShapeShadowRect(RectangleF rect)
        {
            Aspose.Cells.Drawing.OuterShadowEffect outerEffect = SourceShape.ShadowEffect.OuterShadowEffect;
            if (outerEffect != null)
            {
                double dx1 = outerEffect.Distance * Math.Sqrt(2);
                double angle = outerEffect.Angle - SourceShape.RotationAngle;
                float fx1 = (float)(dx1 * Math.Cos(ShapeMath.ToRadians(angle)));
                float fy1 = (float)(dx1 * Math.Sin(ShapeMath.ToRadians(angle)));
                float valuesr1 = (float)outerEffect.Blur / 2.0f;
                if (!IsInGroup)
                {
                    rect.Width += Math.Abs(fx1) + 2 * valuesr1;
                    rect.Height += Math.Abs(fy1) + 2 * valuesr1;
                    // A negative offset moves the start back by that amount; the size has already
                    // grown by its absolute value, so the far edge stays covered.
                    if (fx1 < 0) rect.X += fx1;
                    if (fy1 < 0) rect.Y += fy1;
                    // If half the blur is more than twice the offset on an axis, the start moves
                    // back by the difference. Blur 8 gives 4, so with fx1 at 1 X moves left by 2,
                    // and with fx1 at 10 nothing changes.
                    if (valuesr1 - ((float)Math.Abs(fx1) * 2) > 0)
                        rect.X -= valuesr1 - ((float)Math.Abs(fx1) * 2);
                    if (valuesr1 - ((float)Math.Abs(fy1) * 2) > 0)
                        rect.Y -= valuesr1 - ((float)Math.Abs(fy1) * 2);
                }
            }
            return rect;
        }

        /// <summary>
        /// Returns the width and height of the box (Value1 + offsetW) by (Value2 + offsetH) turned
        /// by Rotation degrees. Since cos(90 − r) equals sin r, Value1 becomes |w·cos r| + |h·sin
        /// r| and Value2 becomes |w·sin r| + |h·cos r|. For 100 by 40 with offsets 2 and 3, the
        /// result is 102 by 43 at 0 and at 180, and 43 by 102 at 90, up to floating rounding. The
        /// parameter named Rotation hides the property of the same name.
        /// </summary>
        private void ExchangeByRotation(int Rotation, ref float Value1, ref float Value2,float offsetW,float offsetH)
        {
            float x1Value = 0;
            float y1Value = 0;
            float x2Value = 0;
            float y2Value = 0;
            double radianD = ShapeMath.ToRadians(Rotation);
            double radianD2 = ShapeMath.ToRadians(90 - Rotation);

            x1Value = (float)((Value1+offsetW) * System.Math.Sin(radianD));
            y1Value = (float)((Value1 + offsetW) * System.Math.Cos(radianD));
            x2Value = (float)((Value2 + offsetH) * System.Math.Cos(radianD2));
            y2Value = (float)((Value2 + offsetH) * System.Math.Sin(radianD2));
            Value1 = System.Math.Abs(y1Value) + System.Math.Abs(x2Value);
            Value2 = System.Math.Abs(x1Value) + System.Math.Abs(y2Value);
        }
    }
}
