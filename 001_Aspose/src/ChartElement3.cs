/*
 * A chart series element that creates its line format, fill effects, marker surface and label
 * formatter lazily, each on first request through its Ensure method. Creating Effects runs
 * ApplyStyle and creating Surface runs ApplyVisibility, so chart-type defaults are applied once,
 * at creation. Points, labels and overlays are lazily allocated lists, and the OrNull accessors
 * read them without allocating.
 */
using System.Collections;
using System.Drawing;

internal sealed class ChartElement3 : DrawingObject
{
private ArrayList points;
private ArrayList labels;
private ArrayList overlays;

internal ChartElement3(ChartElement element) : base(element)
{
}

internal ChartElement3(ChartElement element, double margin) : this(element)
{
base.Margin = margin;
}

internal ChartElement3(ChartElement element, double margin, double angle) : this(element)
{
base.Margin = margin;
base.Angle = angle;
}

/// <summary>
/// Sets chart-type defaults on Effects, which EnsureEffects assigns before calling this, and does
/// nothing when Sheet or Sheet.bpfw() is null. Line, radar and scatter types get aeqe(3d) through
/// bgxg() and round cap and join through bgxh(). Stock types get White through bgxf plus round cap
/// and join. RadarFilled gets ChartLayoutOption.None.
/// </summary>
internal void ApplyStyle()
{
if (Sheet == null || Sheet.bpfw() == null)
{
return;
}

ChartType2 chartType = Sheet.bpfw().aqfp();
switch (chartType)
{
case ChartType2.Line:
case ChartType2.LineStacked:
case ChartType2.LinePercentStacked:
case ChartType2.Radar:
case ChartType2.ScatterLines:
case ChartType2.ScatterSmooth:
Effects.bgxg().aeqe(3d);
break;
case ChartType2.RadarFilled:
Effects.aohy(ChartLayoutOption.None);
break;
}

chartType = Sheet.bpfw().aqfp();
switch (chartType)
{
case ChartType2.Line:
case ChartType2.LineStacked:
case ChartType2.LinePercentStacked:
case ChartType2.LineWithMarkers:
case ChartType2.LineStackedWithMarkers:
case ChartType2.LinePercentStackedWithMarkers:
case ChartType2.Radar:
case ChartType2.RadarWithMarkers:
case ChartType2.ScatterLinesWithMarkers:
case ChartType2.ScatterLines:
case ChartType2.ScatterSmoothWithMarkers:
case ChartType2.ScatterSmooth:
Effects.bgxg().aeqe(3d);
Effects.bgxh().aeqd(LineCapCode.Round);
Effects.bgxh().aeqd(LineJoinCode.Round);
break;
case ChartType2.StockHighLowClose:
case ChartType2.StockVolumeHighLowClose:
Effects.bgxf(Color.White);
Effects.bgxh().aeqd(LineCapCode.Round);
Effects.bgxh().aeqd(LineJoinCode.Round);
break;
}
}

/// <summary>
/// Turns markers off with MarkerShape.None only for the line, radar and scatter types without a
/// marker variant in their name.
/// </summary>
internal void ApplyVisibility()
{
if (Sheet == null || Sheet.bpfw() == null)
{
return;
}

ChartType2 chartType = Sheet.bpfw().aqfp();
switch (chartType)
{
case ChartType2.Line:
case ChartType2.LineStacked:
case ChartType2.LinePercentStacked:
case ChartType2.Radar:
case ChartType2.ScatterLines:
case ChartType2.ScatterSmooth:
Surface.bpik(MarkerShape.None);
break;
}
}

/// <summary>
/// Casts Sheet, so this throws InvalidCastException if Sheet holds anything other than a
/// DataPointCollection.
/// </summary>
internal DataPointCollection GetSource()
{
return (DataPointCollection)Sheet;
}

internal void SetSource(DataPointCollection source)
{
Sheet = source;
}

internal ChartTitle GetOwner()
{
return (ChartTitle)Drawing;
}

internal BrushFactory3 GetLineFormat()
{
EnsurePainter();
return (BrushFactory3)Painter;
}

public override LineFormatBase GetRenderer()
{
EnsurePainter();
return Painter;
}

private void EnsurePainter()
{
if (Painter == null)
{
Painter = new BrushFactory3((ChartTitle)Drawing, this, ElementKind2.SeriesLine);
}
}

internal FillFormat3 GetFillFormat()
{
EnsureEffects();
return (FillFormat3)Effects;
}

public override LineStyle GetEffects()
{
EnsureEffects();
return Effects;
}

private void EnsureEffects()
{
if (Effects == null)
{
Effects = new FillFormat3(Drawing, BrushKind.Series);
ApplyStyle();
}
}

internal MarkerDrawer GetTextFormat()
{
EnsureSurface();
return (MarkerDrawer)Surface;
}

public override EffectStyle GetSurface()
{
EnsureSurface();
return Surface;
}

private void EnsureSurface()
{
if (Surface == null)
{
Surface = new MarkerDrawer((ChartTitle)Drawing, this);
ApplyVisibility();
}
}

internal DataLabel3 GetLabel2()
{
EnsureFormatter();
return (DataLabel3)Formatter;
}

public override ChartLabelBase GetFormatter()
{
EnsureFormatter();
return Formatter;
}

private void EnsureFormatter()
{
if (Formatter == null)
{
Formatter = new DataLabel3((ChartTitle)Drawing, this, ElementKind2.DataLabel);
}
}

/// <summary>
/// Uses the footnote layout when GetSource().opb().aqfk() is true and the caption layout otherwise.
/// The element is hidden when its margin is negative, or when bsko() is non-zero and the margin is
/// below bskm(); a margin of 2 against bskm() 5 is hidden.
/// </summary>
internal bool IsHidden()
{
AxisLayoutData layout;
if (GetSource().opb().aqfk())
{
layout = Drawing.GetFootnote();
}
else
{
layout = Drawing.GetCaption();
}
if (GetMargin() < 0.0)
{
return true;
}
if (layout.bsko() != 0 && GetMargin() < layout.bskm())
{
return true;
}
return false;
}

internal IList GetPoints()
{
if (points == null)
{
points = new ArrayList();
}
return points;
}

internal IList PointsOrNull()
{
return points;
}

internal IList GetLabels()
{
if (labels == null)
{
labels = new ArrayList();
}
return labels;
}

internal IList LabelsOrNull()
{
return labels;
}

internal ArrayList GetOverlays()
{
if (overlays == null)
{
overlays = new ArrayList();
}
return overlays;
}

internal IList OverlaysOrNull()
{
return overlays;
}
}
