/*
 * Draws one spreadsheet drawing object onto a RenderContext and works out the rectangles it
 * covers. Reset checks CanRender, then calls Draw with position adjustment, then DrawPlaceholder.
 * Draw fills the bounds once through CalculateBounds, sharing the boundsCalculated flag with it.
 * It then branches on the shape kind and, for auto shapes, on AutoShapeType, and passes itself to
 * a matching ShapeRenderer6 routine. Groups recurse into their children and draw embedded charts
 * as EMF images. CalculateBounds and CalculateOuterBounds build bounds and outerBounds from
 * GetRectangle, the line width from GetRightHandle, and the rotation, and CalculateOuterBounds
 * ends by running CalculateBounds.
 */
using System;
using System.Drawing;
using Aspose.Cells.Charts;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
namespace Aspose.Cells
{
 /// <summary>
 /// Renderer for a single drawing object. The constructor hands the kind to the base class and sets
 /// isVisible, so a new instance counts as visible without further setup.
 /// </summary>
 internal sealed class ShapeRenderer2: ShapeObject{public ShapeRenderer2(ShapeKind c):base(c){this.isVisible=true;}
 /// <summary>
 /// Redraws the object and its placeholder, in that order.
 /// </summary>
 public override void Reset()
 {
  // A shape that CanRender rejects is skipped entirely, placeholder included. For example, a
  // rectangle whose bounds are 0 x 20 draws nothing at all.
  if(!this.CanRender())
  return;
  // Draws into the context that Mode returns and asks for position adjustment. DrawPlaceholder
  // runs only after the shape is drawn, so the placeholder is painted over it.
  this.Draw(this.Mode(),true);
  this.DrawPlaceholder();
 }

 ///<summary>
 ///Draws a  shape.
 ///</summary>
 ///<param name="c">Render context to draw on.</param>
 ///<param name="e">Whether to adjust the position before drawing.</param>
 public override void Draw(RenderContext c,bool e)
 {
   // Bounds are computed lazily, once. CalculateOuterBounds also computes the inner bounds, so
   // if the outer pass runs first, the inner bounds are not recomputed
   // here.
   if(!this.boundsCalculated)
    this.CalculateBounds();

  // Adjustment runs after the bounds exist. Group children are drawn with false, so only the
  // outermost call adjusts the position.
  if(e)
   this.AdjustPosition();

  // GetOwner gives the ShapeKind that picks the drawing routine. A kind with no case here gets its
  // bounds computed and optionally adjusted, but nothing is drawn.
  switch(this.GetOwner())
  {
    case ShapeKind.Group:
     {
      // The group transform is applied only when the angle is positive or a flip is set. It is
      // multiplied into the context before the children loop, so every child is drawn under it.
      if(this.shape.GetRotationAngle()>0 ||this.shape.IsFlippedHorizontally||this.shape.IsFlippedVertically)
      {
        Matrix odyssey1 = ShapeRenderer6.BuildRotationMatrix(this);
     c.MultiplyTransform(odyssey1);
     odyssey1.Dispose();
      }
      // Children are drawn in list order, so a later child paints over an earlier one.
      for(int i=0;i<this.childList.Count;i++)
      {
        // Each child is drawn between Save and RestoreState, so a transform or clip set by one
        // child does not carry over to its siblings. The group transform applied above survives,
        // because it was set before the save.
        System.Drawing.Drawing2D.GraphicsState odyssey3=c.Save();
       // Every child must be a ShapeRenderer2; any other type throws InvalidCastException here.
       ShapeRenderer2 odyssey2 = (ShapeRenderer2)this.childList[i];
       // Highlighting is cleared on each child before it is drawn.
       odyssey2.isHighlighted = false;
      
       // Chart children are drawn as images. Every other child recurses into Draw with false,
       // which also covers nested groups.
       if(odyssey2.isChart)
        {
         Aspose.Cells.Charts.Chart f2=odyssey2.chart;
          // For this render the chart takes the group's enabled and locked state, not the child's
          // own.
          f2.RenderEnabled=this.IsEnabled();
          f2.RenderLocked=this.IsLocked();
          // The chart is written into memory as an EMF and read back as an Image. The image is
          // disposed inside the stream's using block, because an Image created by FromStream needs
          // its stream open for its whole lifetime.
          using(MemoryStream image = new MemoryStream())
           {
              f2.ToImage(image, Aspose.Cells.Drawing.ImageType.Emf);
              // Rewinds the stream so FromStream reads from the first byte written, not from
              // wherever the writer left the position.
              image.Position = 0;
               // An empty stream is skipped, because Image.FromStream throws ArgumentException
               // when it gets no image data.
               if(image.Length>0)
                {
                 using (Image img = System.Drawing.Image.FromStream(image))
                  {
                   // An image with zero width or height is skipped, which avoids drawing from an
                   // empty source rectangle.
                   if(img.Width>0 && img.Height>0)
                   {
                    // The source is the whole image in pixels and the destination is the child's
                    // rectangle, so the image is scaled to fit. For example, a 400 x 300 pixel
                    // image drawn into a 200 x 150 rectangle appears at half size.
                    System.Drawing.RectangleF drect=odyssey2.GetRectangle();
                    System.Drawing.RectangleF srect=new System.Drawing.RectangleF(0,0,img.Width,img.Height);
                    c.DrawImage(img,drect,srect,System.Drawing.GraphicsUnit.Pixel);
                   }
                  }
                }
           }
        
        }else
       odyssey2.Draw(c, false);
       c.RestoreState(odyssey3);
      }
     
     }
    break;
    // The TextBox kind uses DrawRotatedText, the same routine as the TextBox auto shape type.
    case ShapeKind.TextBox:
       ShapeRenderer6.DrawRotatedText(c,this);
    break;
    // The Line kind shares RenderTextBoxShape with the Line and StraightConnector auto shape
    // types.
    case ShapeKind.Line:
       ShapeRenderer6.RenderTextBoxShape(c,this);
    break;
    case ShapeKind.Rectangle:
     {
       // The Rectangle kind still checks AutoShapeType. RoundedRectangle goes to RenderShape64,
       // the same routine as the auto shape case; every other type goes to RenderShape60.
       switch(this.GetAutoShapeType())
       {
        case Aspose.Cells.Drawing.AutoShapeType.RoundedRectangle:
         ShapeRenderer6.RenderShape64(c,this);
        break;
        default:
        ShapeRenderer6.RenderShape60(c,this);
        break;
       }
     }
    break;
    case ShapeKind.Oval:
       ShapeRenderer6.DrawFilledShape(c,this);
    break;
    case ShapeKind.GroupBox:
       ShapeRenderer6.DrawCallout(c,this);
    break;
    case ShapeKind.Button:
       ShapeRenderer6.DrawBevelFrame(c,this);
    break;
    case ShapeKind.CheckBox:
       ShapeRenderer6.DrawCheckBox(c,this);
    break;
    case ShapeKind.RadioButton:
       ShapeRenderer6.DrawRadioButton(c,this);
    break;
    case ShapeKind.ListBox:
       ShapeRenderer6.DrawListBox(c,this);
    break;
    case ShapeKind.ComboBox:
       ShapeRenderer6.DrawComboArrow(c,this);
    break;
case ShapeKind.Label:
    ShapeRenderer6.DrawPlainText(c,this);
    break;
   case ShapeKind.Comment:
    ShapeRenderer6.DrawResizeArrows(c,this);
    break;
  case ShapeKind.ScrollBar:
    ShapeRenderer6.DrawScrollFrame(c,this);
    break;
case ShapeKind.Spinner:
    ShapeRenderer6.DrawSpinArrows(c,this);
    break;
case ShapeKind.Picture:
    ShapeRenderer6.DrawPictureShape(c,this);
    break;
case ShapeKind.OleObject:
    ShapeRenderer6.DrawOleObject(c,this);
    break;
// Polygon uses RenderShape02, as do the NotPrimitive auto shape and the auto shape default when a
// fill is present.
case ShapeKind.Polygon:
    ShapeRenderer6.RenderShape02(c,this);
break;
case ShapeKind.DialogBox:
    ShapeRenderer6.DrawHeaderBar(c,this);
break;

  case ShapeKind.AutoShape:
   // Each listed AutoShapeType maps to exactly one ShapeRenderer6 routine, which gets the context
   // and this renderer. A type with no case falls to the default at the end.
   switch(this.GetAutoShapeType())
   {
    // Line and StraightConnector both go to RenderTextBoxShape, as the Line kind does.
    case  Aspose.Cells.Drawing.AutoShapeType.Line:
      ShapeRenderer6.RenderTextBoxShape(c,this);
     break;
    case Aspose.Cells.Drawing.AutoShapeType.StraightConnector:
      ShapeRenderer6.RenderTextBoxShape(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.RectangularCallout:
      ShapeRenderer6.RenderShape115(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.RoundedRectangularCallout:
      ShapeRenderer6.RenderShape116(c,this);
    break;
     case  Aspose.Cells.Drawing.AutoShapeType.RightArrow:
      ShapeRenderer6.RenderShape10(c,this);
     break;
     case  Aspose.Cells.Drawing.AutoShapeType.LeftArrow:
      ShapeRenderer6.RenderShape11(c,this);
     break;
    case Aspose.Cells.Drawing.AutoShapeType.LeftRightArrow:
      ShapeRenderer6.RenderShape12(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.DownArrow:
      ShapeRenderer6.RenderShape13(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.UpArrow:
      ShapeRenderer6.RenderShape14(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.UpDownArrow:
      ShapeRenderer6.RenderShape15(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.QuadArrow:
      ShapeRenderer6.RenderShape16(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartProcess:
      ShapeRenderer6.RenderShape32(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartCard:
      ShapeRenderer6.RenderShape33(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartCollate:
      ShapeRenderer6.RenderShape34(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartData:
      ShapeRenderer6.RenderShape35(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartDelay:
      ShapeRenderer6.RenderShape36(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartDirectAccessStorage:
      ShapeRenderer6.RenderShape37(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartDisplay:
      ShapeRenderer6.RenderShape38(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartDocument:
      ShapeRenderer6.RenderShape39(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartInternalStorage:
      ShapeRenderer6.RenderShape40(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartMagneticDisk:
      ShapeRenderer6.RenderShape41(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartManualInput:
      ShapeRenderer6.RenderShape42(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartManualOperation:
      ShapeRenderer6.RenderShape43(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartMerge:
      ShapeRenderer6.RenderShape44(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartMultidocument:
      ShapeRenderer6.RenderShape45(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartOffpageConnector:
      ShapeRenderer6.RenderShape46(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartPredefinedProcess:
      ShapeRenderer6.RenderShape47(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartPunchedTape:
      ShapeRenderer6.RenderShape48(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartSequentialAccessStorage:
      ShapeRenderer6.RenderShape49(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartSort:
      ShapeRenderer6.RenderShape50(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartStoredData:
      ShapeRenderer6.RenderShape51(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartTerminator:
      ShapeRenderer6.RenderShape52(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartSummingJunction:
      ShapeRenderer6.RenderShape54(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartOr:
      ShapeRenderer6.RenderShape53(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartDecision:
      ShapeRenderer6.RenderShape55(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartAlternateProcess:
      ShapeRenderer6.RenderShape56(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartExtract:
      ShapeRenderer6.RenderShape57(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartPreparation:
      ShapeRenderer6.RenderShape58(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FlowChartConnector:
      ShapeRenderer6.RenderShape59(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Parallelogram:
      ShapeRenderer6.RenderShape61(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Trapezoid:
      ShapeRenderer6.RenderShape62(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Diamond:
      ShapeRenderer6.RenderShape63(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.RoundedRectangle:
      ShapeRenderer6.RenderShape64(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Octagon:
      ShapeRenderer6.RenderShape65(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.IsoscelesTriangle:
      ShapeRenderer6.RenderShape66(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.RightTriangle:
      ShapeRenderer6.RenderShape67(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Oval:
      ShapeRenderer6.RenderShape68(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Hexagon:
      ShapeRenderer6.RenderShape69(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Cross:
      ShapeRenderer6.RenderShape70(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.RegularPentagon:
      ShapeRenderer6.RenderShape71(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Can:
      ShapeRenderer6.RenderShape72(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Cube:
      ShapeRenderer6.RenderShape73(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Bevel:
      ShapeRenderer6.RenderShape74(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.FoldedCorner:
      ShapeRenderer6.RenderShape75(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.SmileyFace:
      ShapeRenderer6.RenderShape76(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Donut:
      ShapeRenderer6.RenderShape77(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LightningBolt:
      ShapeRenderer6.RenderShape78(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Sun:
      ShapeRenderer6.RenderShape79(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Plaque:
      ShapeRenderer6.RenderShape80(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.BentArrow:
      ShapeRenderer6.RenderShape17(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Explosion1:
      ShapeRenderer6.RenderShape99(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Explosion2:
      ShapeRenderer6.RenderShape100(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Star4:
      ShapeRenderer6.RenderShape101(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Star5:
      ShapeRenderer6.RenderShape102(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Star8:
      ShapeRenderer6.RenderShape103(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Star16:
      ShapeRenderer6.RenderShape104(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Star24:
      ShapeRenderer6.RenderShape105(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Star32:
      ShapeRenderer6.RenderShape106(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LeftBrace:
      ShapeRenderer6.RenderShape81(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.RightBrace:
      ShapeRenderer6.RenderShape82(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.DoubleBrace:
      ShapeRenderer6.RenderShape83(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Arc:
      ShapeRenderer6.RenderShape84(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.DoubleBracket:
      ShapeRenderer6.RenderShape85(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.UpRibbon:
      ShapeRenderer6.RenderShape86(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.DownRibbon:
      ShapeRenderer6.RenderShape87(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LeftUpArrow:
      ShapeRenderer6.RenderShape18(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.BentUpArrow:
      ShapeRenderer6.RenderShape19(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.NotchedRightArrow:
      ShapeRenderer6.RenderShape20(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.HomePlate:
      ShapeRenderer6.RenderShape21(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Chevron:
      ShapeRenderer6.RenderShape22(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.StripedRightArrow:
      ShapeRenderer6.RenderShape23(c,this);
    break;
    // The TextBox auto shape uses DrawRotatedText, like the TextBox kind. The Rectangle auto shape
    // below uses DrawTextInBounds, not the Rectangle kind's RenderShape60.
    case Aspose.Cells.Drawing.AutoShapeType.TextBox:
      ShapeRenderer6.DrawRotatedText(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Rectangle:
      ShapeRenderer6.DrawTextInBounds(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.RightArrowCallout:
      ShapeRenderer6.RenderShape24(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LeftArrowCallout:
      ShapeRenderer6.RenderShape25(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.UpArrowCallout:
      ShapeRenderer6.RenderShape26(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.DownArrowCallout:
      ShapeRenderer6.RenderShape27(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LeftRightArrowCallout:
      ShapeRenderer6.RenderShape28(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.UpDownArrowCallout:
      ShapeRenderer6.RenderShape29(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.QuadArrowCallout:
      ShapeRenderer6.RenderShape30(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LeftRightUpArrow:
      ShapeRenderer6.RenderShape31(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.VerticalScroll:
      ShapeRenderer6.RenderShape107(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.HorizontalScroll:
      ShapeRenderer6.RenderShape108(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Wave:
      ShapeRenderer6.RenderShape109(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.DoubleWave:
      ShapeRenderer6.RenderShape110(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.UTurnArrow:
      ShapeRenderer6.RenderShape111(c,this);
    break;
    // Bent and elbow connectors use RenderShape01, 03, 04 and 05, and curved connectors use
    // RenderShape06 to 09. CalculateBounds gives these types their own bounds rules.
    case Aspose.Cells.Drawing.AutoShapeType.BentConnector2:
      ShapeRenderer6.RenderShape05(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.ElbowConnector:
      ShapeRenderer6.RenderShape01(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.BentConnector4:
      ShapeRenderer6.RenderShape03(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.BentConnector5:
      ShapeRenderer6.RenderShape04(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector:
      ShapeRenderer6.RenderShape06(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector2:
      ShapeRenderer6.RenderShape07(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector4:
      ShapeRenderer6.RenderShape08(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector5:
      ShapeRenderer6.RenderShape09(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.BlockArc:
      ShapeRenderer6.RenderShape88(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Moon:
      ShapeRenderer6.RenderShape89(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.Heart:
      ShapeRenderer6.RenderShape90(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.CurvedRightArrow:
      ShapeRenderer6.RenderShape91(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.NoSymbol:
      ShapeRenderer6.RenderShape96(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder1:
      ShapeRenderer6.RenderShape114(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder2:
      ShapeRenderer6.RenderShape119(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder3:
      ShapeRenderer6.RenderShape120(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder4:
      ShapeRenderer6.RenderShape121(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar1:
      ShapeRenderer6.RenderShape122(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar2:
      ShapeRenderer6.RenderShape123(c,this);
    break; 
    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar3:
      ShapeRenderer6.RenderShape124(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar4:
      ShapeRenderer6.RenderShape125(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar1:
      ShapeRenderer6.RenderShape126(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar2:
      ShapeRenderer6.RenderShape127(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar3:
      ShapeRenderer6.RenderShape128(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar4:
      ShapeRenderer6.RenderShape129(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder1:
      ShapeRenderer6.RenderShape130(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder2:
      ShapeRenderer6.RenderShape131(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder3:
      ShapeRenderer6.RenderShape132(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder4:
      ShapeRenderer6.RenderShape133(c,this);
    break;
    // The two text effect types share RenderShape134. For bounds, only TextPlainText has its own
    // case; TextSlantUp uses the default.
    case Aspose.Cells.Drawing.AutoShapeType.TextPlainText:
    case Aspose.Cells.Drawing.AutoShapeType.TextSlantUp:
      ShapeRenderer6.RenderShape134(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.NotPrimitive:
     ShapeRenderer6.RenderShape02(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.OvalCallout:
    ShapeRenderer6.RenderShape117(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.CurvedLeftArrow:
    ShapeRenderer6.RenderShape92(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.CurvedDownArrow:
    ShapeRenderer6.RenderShape93(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.CurvedUpArrow:
    ShapeRenderer6.RenderShape94(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.CircularArrow:
    ShapeRenderer6.RenderShape95(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.LeftBracket:
    ShapeRenderer6.RenderShape97(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.RightBracket:
    ShapeRenderer6.RenderShape98(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.CurvedDownRibbon:
    ShapeRenderer6.RenderShape112(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.CurvedUpRibbon:
    ShapeRenderer6.RenderShape113(c,this);
    break;
    case Aspose.Cells.Drawing.AutoShapeType.CloudCallout:
    ShapeRenderer6.RenderShape118(c,this);
    break;
    default:
    // A type without a case is drawn only when GetFill returns a fill with at least one entry,
    // using RenderShape02. With a null fill or an empty entry list nothing is drawn, and the null
    // test comes first so GetEntries is never called on null.
    if(this.GetFill()!=null&& this.GetFill().GetEntries().Count>0)
     ShapeRenderer6.RenderShape02(c,this);
    break;

   }
   break;
  }
 }
 
  ///<summary>
  ///Calculates the shape's bounds according shape type.
  ///</summary>
 public override void CalculateBounds()
 {
  // Starts from the layout rectangle. A kind with no case below keeps exactly this value.
  this.bounds=this.GetRectangle();
   switch(this.GetOwner())
   {
     case ShapeKind.Rectangle:
     {
        this.bounds = new RectangleF(this.GetRectangle().X,this.GetRectangle().Y, this.GetRectangle().Width, this.GetRectangle().Height);
        // Rotations of 0 and 180 keep the axis-aligned rectangle. Any other value, such as 45 or
        // 90, is replaced by RotateRectangleAround's result before Inflate runs. An unrotated
        // rectangle is inflated only when it is not locked, so a locked, unrotated rectangle keeps
        // its exact size.
        if (this.GetRotation() != 0 && this.GetRotation() != 180)
         {
                  this.bounds = BrushFactory2.RotateRectangleAround(this.GetRectangle(),(float)this.GetRotation());
                  this.bounds = this.Inflate(this.bounds);
          }
               else if(!this.IsLocked())
                   this.bounds = this.Inflate(this.bounds);
     }
    break;
     // These kinds use the Inflate helper's result on the plain rectangle.
     case ShapeKind.Oval:
     case ShapeKind.TextBox:
     case ShapeKind.CheckBox:
     case ShapeKind.RadioButton:
       this.bounds = this.Inflate(this.bounds);
     break;
     case ShapeKind.Line:
       // A line's bounds come from CellGeometryHelpers.GetShapeBounds, not from the rectangle.
       this.bounds = CellGeometryHelpers.GetShapeBounds(this);
     break;
     case ShapeKind.GroupBox:
       {
        // A group box with caption text reserves 12 units of height, half of which is added above
        // the frame. For example, rect (10,20,100,50), line width 1 and text "A" gives
        // (10,20,101,51); inflating by 0.5 gives (9.5,19.5,102,52); the caption step then gives Y
        // 13.5 and height 58, with the bottom edge unchanged at 71.5.
        float heightA=0f;
              if (!String.IsNullOrEmpty(this.GetText()))
              {
               heightA = 12;
               }

             this.bounds = new RectangleF(this.GetRectangle().X, this.GetRectangle().Y, this.GetRectangle().Width + this.GetRightHandle().GetLineWidth(), this.GetRectangle().Height + this.GetRightHandle().GetLineWidth());
             this.bounds.Inflate(0.5f, 0.5f);
             this.bounds.Y -= heightA/2;
             this.bounds.Height += heightA/2;
        }
     break;
     case ShapeKind.Button:
     case ShapeKind.ListBox:
     case ShapeKind.ComboBox:
    {
      // Same steps as the group box without the caption: width and height grow by the line width,
      // then 0.5 is added on every side.
      this.bounds = new RectangleF(this.GetRectangle().X,this.GetRectangle().Y, this.GetRectangle().Width+this.GetRightHandle().GetLineWidth(),this.GetRectangle().Height+this.GetRightHandle().GetLineWidth());
      this.bounds.Inflate(0.5f,0.5f);
    }
     break;
   case ShapeKind.Picture:
     {
        this.bounds =new RectangleF(this.GetRectangle().X, this.GetRectangle().Y, this.GetRectangle().Width, this.GetRectangle().Height);
        // Rotation is applied only when IsEnabled returns false. An enabled picture keeps the
        // axis-aligned rectangle whatever its angle.
        if (this.GetRotation() != 0 && this.GetRotation() != 180 && !this.IsEnabled())
         {
                  this.bounds = BrushFactory2.RotateRectangleAround(this.GetRectangle(),(float)this.GetRotation());
          }
        // Half the line width is added on each side. With line width 2, a 50 x 30 rectangle at
        // (0,0) becomes 52 x 32 at (-1,-1).
        this.bounds.Inflate(this.GetRightHandle().GetLineWidth() / 2f, this.GetRightHandle().GetLineWidth() / 2f);
     }
     break;
     case ShapeKind.OleObject:
     this.bounds = this.Inflate(this.bounds);
     break;
    case ShapeKind.Group:
     {
      // The group rectangle grows by the line width, then the Inflate helper is applied to the
      // result.
      this.bounds = new RectangleF(this.GetRectangle().X,this.GetRectangle().Y, this.GetRectangle().Width + this.GetRightHandle().GetLineWidth(),this.GetRectangle().Height + this.GetRightHandle().GetLineWidth());
            this.bounds = this.Inflate(this.bounds);
    } break;
   case ShapeKind.Comment:
        // Comment bounds come from ComputeCommentBounds with false; CalculateOuterBounds calls it
        // with true.
        this.bounds = CellGeometryHelpers.ComputeCommentBounds(this, false);
    break;
       case ShapeKind.AutoShape:
     switch(this.GetAutoShapeType())
     {
       case Aspose.Cells.Drawing.AutoShapeType.StraightConnector:
           // StraightConnector uses the same helper as the Line kind.
           this.bounds = CellGeometryHelpers.GetShapeBounds(this);
      break;
      case Aspose.Cells.Drawing.AutoShapeType.BentConnector2:
      case Aspose.Cells.Drawing.AutoShapeType.ElbowConnector:
      case Aspose.Cells.Drawing.AutoShapeType.BentConnector4:
      case Aspose.Cells.Drawing.AutoShapeType.BentConnector5:
           // Only positive angles other than 180 take GetRotatedBounds. Zero, 180 and negative
           // angles use GetLabelBounds.
           if(this.GetRotation()>0 && this.GetRotation()!=180)
               this.bounds = BrushFactory2.GetRotatedBounds(this);
           else
           this.bounds=BrushFactory2.GetLabelBounds(this);
      break;
      case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector2:
      case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector:
      case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector4:
      case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector5:
            // Uses the same angle test as the bent connectors; unrotated curved connectors use
            // GetBoundsWithPadding.
            if(this.GetRotation()>0 && this.GetRotation()!=180)
               this.bounds = BrushFactory2.GetRotatedBounds(this);
           else
            this.bounds = BrushFactory2.GetBoundsWithPadding(this);
      break;
      case Aspose.Cells.Drawing.AutoShapeType.RectangularCallout:
      case Aspose.Cells.Drawing.AutoShapeType.RoundedRectangularCallout:
      case Aspose.Cells.Drawing.AutoShapeType.OvalCallout:
       {
           // The three callouts use GetShapeBounds with false here and true in
           // CalculateOuterBounds.
           this.bounds = BrushFactory2.GetShapeBounds(this, false);
       }
      break;
     case Aspose.Cells.Drawing.AutoShapeType.LeftArrow:
     case Aspose.Cells.Drawing.AutoShapeType.DownArrow:
     case Aspose.Cells.Drawing.AutoShapeType.UpArrow:
        // The location stays fixed and there is no inflation, so the extra line width lands only
        // on the right and bottom. For example, 80 x 40 at (5,5) with line width 2 becomes 82 x 42
        // at (5,5).
        this.bounds=new RectangleF(this.GetRectangle().X,this.GetRectangle().Y,this.GetRectangle().Width+this.GetRightHandle().GetLineWidth(),this.GetRectangle().Height+this.GetRightHandle().GetLineWidth());
     break;
     case Aspose.Cells.Drawing.AutoShapeType.RightArrow:
      {
         this.bounds=new RectangleF(this.GetRectangle().X,this.GetRectangle().Y, this.GetRectangle().Width, this.GetRectangle().Height);
        // When rotated, the bounds come from BuildGeometryPoints using the frame and flipState.
        // Rotated or not, half the line width is then added on each side.
        if (this.GetRotation() > 0 && this.GetRotation() != 180)
         {
                  this.bounds = BrushFactory2.BuildGeometryPoints(this.GetRectangle(),this.GetFrame(),this.flipState, this.GetRotation()) ;
          }
        this.bounds.Inflate(GetRightHandle().GetLineWidth() / 2, GetRightHandle().GetLineWidth() / 2);
      }
     break;
   case Aspose.Cells.Drawing.AutoShapeType.LeftBrace:
       {
   this.bounds = new RectangleF(this.GetRectangle().X,this.GetRectangle().Y, this.GetRectangle().Width, this.GetRectangle().Height);
          // A rotated left brace takes RotateRectangleAround's result without inflation. An
          // unrotated one grows by the full line width on each side, so 20 x 100 with line width 1
          // becomes 22 x 102, moved by -1 in x and y.
          if (this.GetRotation() > 0 && this.GetRotation() != 180)
            this.bounds = BrushFactory2.RotateRectangleAround(this.GetRectangle(), (float)this.GetRotation());
             else
            {
               this.bounds.Inflate(GetRightHandle().GetLineWidth(),GetRightHandle().GetLineWidth());
            }
              } break;
            case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder1:
               {
                // Only the first bordered line callout has its own rule; the other line callout
                // types use the default.
                this.bounds = BrushFactory2.GetTextInsetBounds(this);
                break;
              }
            case Aspose.Cells.Drawing.AutoShapeType.TextPlainText:
            {
                this.bounds=new RectangleF(this.GetRectangle().X,this.GetRectangle().Y, this.GetRectangle().Width, this.GetRectangle().Height);
                // Plain text gets no line-width inflation, whether or not it is rotated.
                if (this.GetRotation() > 0 && this.GetRotation() != 180)
                  this.bounds = BrushFactory2.RotateRectangleAround(this.GetRectangle(), (float)this.GetRotation());
          break;
          }
         default: 
         {
          // The default adds the line width to width and height, then half of it on each side. For
          // example, (0,0,100,40) with line width 2 becomes (0,0,102,42) and then (-1,-1,104,44).
          this.bounds=new RectangleF(this.GetRectangle().X,this.GetRectangle().Y,this.GetRectangle().Width + this.GetRightHandle().GetLineWidth(),this.GetRectangle().Height + this.GetRightHandle().GetLineWidth());
           this.bounds.Inflate(this.GetRightHandle().GetLineWidth() / 2, this.GetRightHandle().GetLineWidth() / 2);
          break;
         }
     }
     break;
    }
   // The flag is set after every branch, including kinds with no case, so later Draw calls skip
   // CalculateBounds.
   this.boundsCalculated=true;

    }

    /// <summary>
    /// Calculates the outer layout bounds according shape type.
    /// </summary>
   public override void CalculateOuterBounds()
 {
  // Starts from the layout rectangle. A kind with no case keeps it.
  this.outerBounds = GetRectangle();
  switch (GetOwner())
  {
   case ShapeKind.Rectangle:
    {
     int num = GetRotation();
       // For vertical text, width and height are swapped at the same location and the angle is
       // reduced by 90. For example, 100 x 40 at rotation 0 becomes 40 x 100 rotated by -90.
       if (IsVerticalText())
           {
                    outerBounds = new RectangleF(outerBounds.Location, new SizeF(outerBounds.Height, outerBounds.Width));
                    num -= 90;
            }
                  // Unlike CalculateBounds, the rotation is applied here even at 0 or 180, and
                  // there is no locked check. Half the line width is added on each side.
                  outerBounds = BrushFactory2.RotateRectangleAround(outerBounds, (float)num);
                  outerBounds.Inflate(GetRightHandle().GetLineWidth()/2.0f , GetRightHandle().GetLineWidth()/2.0f);
    } break;
    case ShapeKind.Oval:
    case ShapeKind.TextBox:
    case ShapeKind.CheckBox:
    case ShapeKind.RadioButton:
     // These kinds use the Inflate helper, as in CalculateBounds.
     this.outerBounds =this.Inflate(this.outerBounds);
     break;
    case ShapeKind.OleObject:
            this.outerBounds = this.Inflate(this.outerBounds);
     break;
    case ShapeKind.Line:
   // Uses the same line helper as CalculateBounds.
   this.outerBounds= CellGeometryHelpers.GetShapeBounds(this);
     break;
    case ShapeKind.GroupBox:
        // Same 12-unit caption allowance as in CalculateBounds, half of it above the frame.
        float heightA=0f;
              if (!String.IsNullOrEmpty(GetText()))
              {
               heightA = 12;
               }

              this.outerBounds = new RectangleF(GetRectangle().X, GetRectangle().Y, GetRectangle().Width + GetRightHandle().GetLineWidth(), GetRectangle().Height + GetRightHandle().GetLineWidth());
              outerBounds.Inflate(0.5f, 0.5f);
             outerBounds.Y -= heightA/2;
             outerBounds.Height += heightA/2;
     break;
     case ShapeKind.Button:
     case ShapeKind.ListBox:
     case ShapeKind.ComboBox:
    {
     // Same result as in CalculateBounds for these controls.
     this.outerBounds=new RectangleF(this.GetRectangle().X,this.GetRectangle().Y, this.GetRectangle().Width+this.GetRightHandle().GetLineWidth(),this.GetRectangle().Height+this.GetRightHandle().GetLineWidth());
     outerBounds.Inflate(0.5f, 0.5f);
    }
     break;
    case ShapeKind.Picture:
       {
        this.outerBounds =new RectangleF(this.GetRectangle().X, this.GetRectangle().Y, this.GetRectangle().Width, this.GetRectangle().Height);
         // Same rule as in CalculateBounds: rotation counts only when IsEnabled returns false.
         if(this.GetRotation()!=0 && this.GetRotation()!=180 && !this.IsEnabled())
           { 
                   this.outerBounds = BrushFactory2.RotateRectangleAround(this.GetRectangle(),(float)this.GetRotation());
                   
           }
          outerBounds.Inflate(this.GetRightHandle().GetLineWidth()/2, this.GetRightHandle().GetLineWidth()/2);
     }
     break;
    case ShapeKind.Group:
     {
          // The outer group rectangle adds half the line width on each side, not the Inflate
          // helper that CalculateBounds uses.
          this.outerBounds=new RectangleF(this.GetRectangle().X,this.GetRectangle().Y, this.GetRectangle().Width +GetRightHandle().GetLineWidth(),this.GetRectangle().Height + GetRightHandle().GetLineWidth());
          outerBounds.Inflate(this.GetRightHandle().GetLineWidth()/2, this.GetRightHandle().GetLineWidth()/2);
    } break;
   case ShapeKind.Comment:
        // Passes true to ComputeCommentBounds for the outer pass.
        this.outerBounds = CellGeometryHelpers.ComputeCommentBounds(this, true);
     break;
       case ShapeKind.AutoShape:
     switch (GetAutoShapeType())
     {
                    case Aspose.Cells.Drawing.AutoShapeType.LeftBrace:
                       {
                   this.outerBounds = new RectangleF(this.GetRectangle().X,this.GetRectangle().Y, this.GetRectangle().Width, this.GetRectangle().Height);
                   // Same rule as in CalculateBounds: a rotated left brace is not inflated, an
                   // unrotated one grows by the full line width.
                   if (this.GetRotation() > 0 && this.GetRotation() != 180)
                     this.outerBounds = BrushFactory2.RotateRectangleAround(this.GetRectangle(), (float)this.GetRotation());
                   else
                    {
                       this.outerBounds.Inflate(GetRightHandle().GetLineWidth(),GetRightHandle().GetLineWidth());
                    }
              } break;
       case Aspose.Cells.Drawing.AutoShapeType.StraightConnector:
           this.outerBounds = CellGeometryHelpers.GetShapeBounds(this);
      break;
      case Aspose.Cells.Drawing.AutoShapeType.BentConnector2:
      case Aspose.Cells.Drawing.AutoShapeType.ElbowConnector:
      case Aspose.Cells.Drawing.AutoShapeType.BentConnector4:
      case Aspose.Cells.Drawing.AutoShapeType.BentConnector5:
         // Same angle test and helpers as in CalculateBounds.
         if(this.GetRotation()>0 && this.GetRotation()!=180)
              this.outerBounds = BrushFactory2.GetRotatedBounds(this);
          else
           this.outerBounds=BrushFactory2.GetLabelBounds(this);
      break;
      case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector2:
      case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector:
      case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector4:
      case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector5:
         // Same angle test as the bent connectors, with GetBoundsWithPadding when unrotated.
         if(this.GetRotation()>0 && this.GetRotation()!=180)
              this.outerBounds = BrushFactory2.GetRotatedBounds(this);
          else 
           this.outerBounds=BrushFactory2.GetBoundsWithPadding(this);
      break;
      case Aspose.Cells.Drawing.AutoShapeType.RectangularCallout:
      case Aspose.Cells.Drawing.AutoShapeType.RoundedRectangularCallout:
      case Aspose.Cells.Drawing.AutoShapeType.OvalCallout:
       {
         // The outer pass asks GetShapeBounds for its true variant.
         this.outerBounds = BrushFactory2.GetShapeBounds(this, true);
       }
      break;
     case Aspose.Cells.Drawing.AutoShapeType.LeftArrow:
     case Aspose.Cells.Drawing.AutoShapeType.DownArrow:
     case Aspose.Cells.Drawing.AutoShapeType.UpArrow:
        // As in CalculateBounds, only the right and bottom grow, by the line width.
        this.outerBounds=new RectangleF(this.GetRectangle().X,this.GetRectangle().Y,this.GetRectangle().Width+this.GetRightHandle().GetLineWidth(),this.GetRectangle().Height+this.GetRightHandle().GetLineWidth());
     break;
     case Aspose.Cells.Drawing.AutoShapeType.RightArrow:
      {
       this.outerBounds=new RectangleF(this.GetRectangle().X,this.GetRectangle().Y, this.GetRectangle().Width, this.GetRectangle().Height);
        if (this.GetRotation() > 0 && this.GetRotation() != 180)
         {
                  // Same rotated path as in CalculateBounds, followed by the same half-line-width
                  // inflation.
                  this.outerBounds = BrushFactory2.BuildGeometryPoints(this.GetRectangle(), this.GetFrame(),this.flipState, this.GetRotation());
          }
        this.outerBounds.Inflate(GetRightHandle().GetLineWidth() / 2, GetRightHandle().GetLineWidth() / 2);
      }
     break;

            case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder1:
               {
                // Same helper as the inner pass.
                this.outerBounds = BrushFactory2.GetTextInsetBounds(this);
                break;
              }
            case Aspose.Cells.Drawing.AutoShapeType.TextPlainText:
            {
            this.outerBounds=new RectangleF(this.GetRectangle().X,this.GetRectangle().Y, this.GetRectangle().Width, this.GetRectangle().Height);
                // Rotated or plain, with no inflation, matching CalculateBounds.
                if (this.GetRotation() > 0 && this.GetRotation() != 180)
                  this.outerBounds =BrushFactory2.RotateRectangleAround(this.GetRectangle(),(float)this.GetRotation());
                 break;
          }
         default: 
         {
          this.outerBounds=new RectangleF(this.GetRectangle().X,this.GetRectangle().Y,this.GetRectangle().Width + this.GetRightHandle().GetLineWidth(),this.GetRectangle().Height + this.GetRightHandle().GetLineWidth());
          // The outer default uses the Inflate helper, while the inner default adds half the line
          // width on each side.
          this.outerBounds=this.Inflate(this.outerBounds);
          break;
         }
     }
     break;
    }
   // The inner bounds are computed here too, which sets the flag Draw checks.
   this.CalculateBounds();
 }
 /// <summary>
 /// Tells Reset whether the object has anything to draw.
 /// </summary>
 internal override bool CanRender()
 {
  // Line and StraightConnector skip the size test, because a horizontal or vertical line has zero
  // height or width and must still render.
  if(this.GetAutoShapeType()!=Aspose.Cells.Drawing.AutoShapeType.Line &&
   this.GetAutoShapeType()!=Aspose.Cells.Drawing.AutoShapeType.StraightConnector)
  {
   // Any other shape needs positive width and height from GetBounds. For example, a 0 x 15
   // rectangle returns false, and a negative width also returns false.
   if (this.GetBounds().Width <= 0 || this.GetBounds().Height <= 0)
    return false;
  }
  return true;
 }
}
}
