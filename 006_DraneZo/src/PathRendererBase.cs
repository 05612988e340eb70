/*
 * Base renderer that draws polygons with a pen, an x and y position, an extend value and an
 * optional opacity.
 */
using System;
using System.Drawing;

abstract class PathRendererBase
{
    protected abstract void DrawPolygon(
        PointF[] vertices, IPen cs, float x, float y, int extend, float? opacity);


    protected abstract String GetName();
}
