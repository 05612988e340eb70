/// <summary>
/// Draws a text block's frame as a recorded path, filled with a brush from the style source and
/// stroked with a pen from the text run, with eqpe and eqpg around the work. A font measure from
/// foah below 0.1 skips everything.
/// </summary>
internal sealed class OutlinePainter:ElementRenderer4 {
public override void Paint(TextBlock2 block) {
bool tooSmall=block.GetFont().foah()<0.1f;
if(tooSmall) {
return;
}
eqpe(block);
System.Drawing.Pen pen;
System.Drawing.Brush brush;
PathRecorder3 recorder;
brush=eqot(block.GetStyleSource()) ? BrushFactory.easg(block.GetStyleSource(),true) : null;
pen=block.GetTextRun() != null && eqot(block.GetTextRun().eypx()) ? PenFactory.CreatePen(block.GetTextRun(),null) : null;
// Bit 0 of foab thickens the outline. With only a brush, a pen of width 0.4 + 0.01 × foah is made,
// so foah 20 gives 0.6. An existing pen instead grows by 0.01 × foah.
bool emphasize=((int)block.GetFont().foab()&1) == 1 && (pen != null || brush != null);
bool needsPen,hasPen;
if(emphasize) {
needsPen=pen == null && brush != null;
if(needsPen) {
pen=brush != null ? new System.Drawing.Pen(brush,0.4f + 0.01f * block.GetFont().foah()) : null;
}else {
hasPen=pen != null;
if(hasPen) {
pen.Width+=0.01f * block.GetFont().foah();
}
}
}
GraphicsPath2 path=block.CreateFrame(true);
recorder=new PathRecorder3();
try {
path.__n8434553e4cedd6c23429b2a2((NodeVisitor8)recorder);
bool fill=brush != null;
if(fill) {
eqow(brush,recorder.GetPath());
}
bool stroke=pen != null;
if(stroke) {
eqox(pen,recorder.GetPath());
}
}finally {
((System.IDisposable)recorder).Dispose();
if(pen != null) {
pen.Dispose();
}
if(brush != null) {
brush.Dispose();
}
}
eqpg(block);
}
}
