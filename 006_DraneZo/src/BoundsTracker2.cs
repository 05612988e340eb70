/*
 * Computes the bounding box of what would be drawn, without painting anything. Each drawing
 * override passes its points, rectangle corners, text box or arc to shared helpers, which grow
 * four running min/max fields. Most helpers first apply the ContentRenderer2 state transform and
 * pad each point by half the pen width. State, group, layer, clip, transform, blend and pattern
 * calls throw InvalidOperationException. GetBounds reads the box gathered from the calls made so
 * far.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
/// <summary>
/// The bounds start inverted at MaxValue/MinValue, so the first Extend sets them. If nothing is
/// added, GetBounds returns a rectangle with negative width and height.
/// </summary>
internal sealed class BoundsTracker2:GraphicsRendererBase{private ContentRenderer2 renderer;private float minX=float.MaxValue;private float minY=float.MaxValue;private float maxX=float.MinValue;private float maxY=float.MinValue;internal BoundsTracker2(ContentRenderer2 contentRenderer){renderer=contentRenderer;}
internal override void DrawText(PointF point,string text){AddTextBounds(point,text);}
internal override void DrawString(PointF point,string text){AddTextBounds(point,text);}
internal override void DrawGlyph(PointF point,ColorValue9 color){AddPoint(point,GetHalfLineWidth());}
/// <summary>
/// Adds both the renderer's current location and the given point, so the box spans the two and is
/// padded by half the pen width.
/// </summary>
internal override void DrawPoint(PointF p){float length=GetHalfLineWidth();AddPoints(new PointF[]{renderer.GetLocation(),p},length);}
internal override void FillEllipse(RectangleF rect){AddRectangle(rect);}
internal override void DrawRectangle(RectangleF rect){AddRectangle(rect);}
internal override void DrawEllipse(RectangleF rect){AddRectangle(rect);}
internal override void DrawImage(RegionMap image,StrokeStyle5 stroke,ScaledSource intent){AddRectangle(image.GetBounds());}
internal override void DrawPolyline(PointF[] points){AddPoints(points,GetHalfLineWidth());}
internal override void DrawPolygon(PointF[] points){AddPoints(points,GetHalfLineWidth());}
internal override void FillPath(PointF[][] points){AddPolylinePoints(points,GetHalfLineWidth());}
internal override void FillPolygon(PointF[] points){AddPoints(points,GetHalfLineWidth());}
internal override void DrawPath(PointF[][] points){AddPolylinePoints(points,GetHalfLineWidth());}
internal override void DrawArc(RectangleF shading_area,PointF start,PointF end){AddArc(shading_area,start,end);}
internal override void FillRectangle(RectangleF shading_area){AddRectangle(shading_area);}
internal override void FillArc(RectangleF shading_area,PointF outer_start_circle_center,PointF inner_end_circle_center){AddArc(shading_area,outer_start_circle_center,inner_end_circle_center);}
internal override void DrawArcTo(RectangleF shading_area,PointF outer_start_circle_center,PointF inner_end_circle_center){AddArc(shading_area,outer_start_circle_center,inner_end_circle_center);}
internal override void DrawTiledRectangle(RectangleF rect,SizeF patt_gap){AddRectangle(rect);}
internal override void DrawRawImage(RectangleF rect,RectangleF imageRect,byte[] samples){AddRectangle(imageRect);}
internal override void DrawPattern(RectangleF rect,RectangleF image_rectangle,TransformMatrix4 image_matrix,ColorValue9 image_colorspace,BitBltRopCode image_bitmapdata,byte[] rawSamples){ThrowNotAllowed();}
internal override void SaveState(){ThrowNotAllowed();}
internal override void RestoreState(){ThrowNotAllowed();}
internal override void BeginGroup(){ThrowNotAllowed();}
internal override void EndGroup(){ThrowNotAllowed();}
internal override void BeginLayer(){ThrowNotAllowed();}
internal override void EndLayer(){ThrowNotAllowed();}
internal override void ResetClip(){ThrowNotAllowed();}
internal override void SetTransform(TransformState matrix){ThrowNotAllowed();}
internal override void SetBlendMode(FillRule2 blendMode){ThrowNotAllowed();}
public override void SetVisible(bool visible){}
private static void ThrowNotAllowed(){throw new InvalidOperationException(StringDecoder2.DecodeString(1580866434));}
/// <summary>
/// Measures the text and widens it by the state's offset once per character: a 40x10 measure of
/// "abc" with offset 1 gives 43x10. It reads the anchor back from the array given to
/// BuildTransform, transforms the four box corners with the returned transform, and adds them
/// unpadded. Height is applied as Math.Sign(p.Y) times the height, so the box goes toward larger Y
/// for positive Y, toward smaller Y for negative Y, and has zero height when Y is 0.
/// </summary>
private void AddTextBounds(PointF p,string text){ShapeContext context=renderer.GetState();SizeF sizeF=context.MeasureString(text);sizeF=new SizeF(sizeF.Width+context.GetOffset()*text.Length,sizeF.Height);PointF[] array=new PointF[1];array[0]=p;TransformMatrix4 transform=context.BuildTransform(array,sizeF,context.GetMeasurer());p=array[0];PointF[] array2=new PointF[4];array2[0]=new PointF(p.X,p.Y);array2[1]=new PointF(p.X+sizeF.Width,p.Y);array2[2]=new PointF(p.X,p.Y+Math.Sign(p.Y)*sizeF.Height);array2[3]=new PointF(p.X+sizeF.Width,p.Y+Math.Sign(p.Y)*sizeF.Height);transform.TransformPoints(array2);AddPointsExpanded(array2,0f);}
/// <summary>
/// Only the two opposite corners are added; AddPoints transforms them and pads each by half the pen
/// width.
/// </summary>
private void AddRectangle(RectangleF rect){float length=GetHalfLineWidth();PointF[] array=new PointF[2];array[0]=new PointF(rect.X,rect.Y);array[1]=new PointF(rect.X+rect.Width,rect.Y+rect.Height);AddPoints(array,length);}
/// <summary>
/// Covers the arc with its two end points plus some of the four edge midpoints of shading_area
/// (right, bottom, left, top), chosen by the quadrants of start and end.
/// </summary>
private void AddArc(RectangleF shading_area,PointF start,PointF end)
{
float halfWidth=GetHalfLineWidth();
// PointF is a value type, so the array holds copies, and start and end below still hold
// untransformed coordinates for the quadrant test.
AddPoints(new PointF[]{start,end},halfWidth);
PointF topLeft=new PointF(shading_area.X,shading_area.Y);
PointF bottomRight=new PointF(shading_area.X+shading_area.Width,shading_area.Y+shading_area.Height);
PointF center=new PointF((topLeft.X+bottomRight.X)/2f,(topLeft.Y+bottomRight.Y)/2f);
// Start and end are made relative to the rectangle's center so GetQuadrant can classify them by
// sign.
start=new PointF(start.X-center.X,start.Y-center.Y);
end=new PointF(end.X-center.X,end.Y-center.Y);
int startQuadrant=GetQuadrant(start);
int endQuadrant=GetQuadrant(end);
// Take the end quadrant in the order start, start-1, start-2, start-3, with 1 wrapping to 4; those
// cases add 4, 3, 2 and 1 midpoints. For example, start in 1 and end in 3 adds the left and top
// midpoints.
switch(startQuadrant)
{
case 1:
switch(endQuadrant)
{
case 1:
// When both lie in quadrant 1 and end has smaller X and Y than start, only the two end points
// count; otherwise all four midpoints are added.
if(end.X<start.X&&end.Y<start.Y){return;}
AddPoint(new PointF(bottomRight.X,center.Y),halfWidth);
AddPoint(new PointF(center.X,bottomRight.Y),halfWidth);
AddPoint(new PointF(topLeft.X,center.Y),halfWidth);
AddPoint(new PointF(center.X,topLeft.Y),halfWidth);
return;
case 4:
AddPoint(new PointF(center.X,bottomRight.Y),halfWidth);
AddPoint(new PointF(topLeft.X,center.Y),halfWidth);
AddPoint(new PointF(center.X,topLeft.Y),halfWidth);
return;
case 3:
AddPoint(new PointF(topLeft.X,center.Y),halfWidth);
AddPoint(new PointF(center.X,topLeft.Y),halfWidth);
return;
case 2:
AddPoint(new PointF(center.X,topLeft.Y),halfWidth);
return;
default:
throw new InvalidOperationException(StringDecoder2.DecodeString(1580866140));
}
case 2:
switch(endQuadrant)
{
case 2:
if(end.X<start.X&&end.Y>start.Y){return;}
AddPoint(new PointF(center.X,topLeft.Y),halfWidth);
AddPoint(new PointF(bottomRight.X,center.Y),halfWidth);
AddPoint(new PointF(center.X,bottomRight.Y),halfWidth);
AddPoint(new PointF(topLeft.X,center.Y),halfWidth);
return;
case 1:
AddPoint(new PointF(bottomRight.X,center.Y),halfWidth);
AddPoint(new PointF(center.X,bottomRight.Y),halfWidth);
AddPoint(new PointF(topLeft.X,center.Y),halfWidth);
return;
case 4:
AddPoint(new PointF(center.X,bottomRight.Y),halfWidth);
AddPoint(new PointF(topLeft.X,center.Y),halfWidth);
return;
case 3:
AddPoint(new PointF(topLeft.X,center.Y),halfWidth);
return;
default:
throw new InvalidOperationException(StringDecoder2.DecodeString(1580866140));
}
case 3:
switch(endQuadrant)
{
case 3:
if(end.X>start.X&&end.Y>start.Y){return;}
AddPoint(new PointF(topLeft.X,center.Y),halfWidth);
AddPoint(new PointF(center.X,topLeft.Y),halfWidth);
AddPoint(new PointF(bottomRight.X,center.Y),halfWidth);
AddPoint(new PointF(center.X,bottomRight.Y),halfWidth);
return;
case 2:
AddPoint(new PointF(center.X,topLeft.Y),halfWidth);
AddPoint(new PointF(bottomRight.X,center.Y),halfWidth);
AddPoint(new PointF(center.X,bottomRight.Y),halfWidth);
return;
case 1:
AddPoint(new PointF(bottomRight.X,center.Y),halfWidth);
AddPoint(new PointF(center.X,bottomRight.Y),halfWidth);
return;
case 4:
AddPoint(new PointF(center.X,bottomRight.Y),halfWidth);
return;
default:
throw new InvalidOperationException(StringDecoder2.DecodeString(1580866140));
}
case 4:
switch(endQuadrant)
{
case 4:
if(end.X>start.X&&end.Y<start.Y){return;}
AddPoint(new PointF(center.X,bottomRight.Y),halfWidth);
AddPoint(new PointF(topLeft.X,center.Y),halfWidth);
AddPoint(new PointF(center.X,topLeft.Y),halfWidth);
AddPoint(new PointF(bottomRight.X,center.Y),halfWidth);
return;
case 3:
AddPoint(new PointF(topLeft.X,center.Y),halfWidth);
AddPoint(new PointF(center.X,topLeft.Y),halfWidth);
AddPoint(new PointF(bottomRight.X,center.Y),halfWidth);
return;
case 2:
AddPoint(new PointF(center.X,topLeft.Y),halfWidth);
AddPoint(new PointF(bottomRight.X,center.Y),halfWidth);
return;
case 1:
AddPoint(new PointF(bottomRight.X,center.Y),halfWidth);
return;
default:
throw new InvalidOperationException(StringDecoder2.DecodeString(1580866140));
}
default:
throw new InvalidOperationException(StringDecoder2.DecodeString(1580866140));
}
}
/// <summary>
/// Axis points go to exactly one quadrant each: (3,0) is 1, (0,5) is 2, (-3,0) is 3, and (0,-5) and
/// the origin are 4.
/// </summary>
private static int GetQuadrant(PointF p)
{
if(p.X>0f&&p.Y>=0f)
{return 1;}
if(p.X<=0f&&p.Y>0f)
{return 2;}
if(p.X<0f&&p.Y<=0f)
{return 3;}
return 4;}
/// <summary>
/// Zero when the state has no pen, otherwise half the pen width; a width of 3 pads each side by
/// 1.5.
/// </summary>
private float GetHalfLineWidth()
{
StrokeStyle5 stroke=renderer.GetState().GetPen();
if(stroke==null)
{return 0f;}
return stroke.Width()/2f;
}
internal void AddPoint(PointF p,float length)
{
PointF[] array=new PointF[1];
array[0]=p;
// The point goes through the current state transform and is read back from the array.
renderer.GetState().GetTransform().TransformPoints(array);
p=array[0];
Extend(p,length);
}
internal void AddPoints(PointF[] points,float length)
{
renderer.GetState().GetTransform().TransformPoints(points);
for(int i=0;i<points.Length;i++)
{Extend(points[i],length);}
}
internal void AddPolylinePoints(PointF[][] points,float length)
{
for(int i=0;i<points.Length;i++)
{AddPoints(points[i],length);}
}
/// <summary>
/// Unlike AddPoints, this applies no state transform, for points the caller has already
/// transformed, as AddTextBounds does.
/// </summary>
internal void AddPointsExpanded(PointF[] points,float length)
{
for(int i=0;i<points.Length;i++)
{Extend(points[i],length);}
}
/// <summary>
/// Grows each edge by length around p: (10,20) with length 1.5 reaches X 8.5 to 11.5 and Y 18.5 to
/// 21.5.
/// </summary>
private void Extend(PointF p,float length)
{
minX=Math.Min(minX,p.X-length);
minY=Math.Min(minY,p.Y-length);
maxX=Math.Max(maxX,p.X+length);
maxY=Math.Max(maxY,p.Y+length);
}
/// <summary>
/// Returns the box gathered so far; later calls can still enlarge it.
/// </summary>
internal RectangleF GetBounds()
{
return RectangleF.FromLTRB(minX,minY,maxX,maxY);
}}
