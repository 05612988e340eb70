/*
 * Base for SVG start, mid and end markers. AddMark looks up the marker definition referenced by
 * the element property that GetMarkerName names, reads its size, orientation, units and reference
 * point, and adds one canvas with its own transform under the target canvas. A GdiRenderer draws
 * the path onto a marker-sized bitmap to obtain its points, which are converted from pixels to
 * points. PrepareCanvases may then add or drop canvases, MoveToPoint writes every transform, and
 * the definition is rendered into each remaining canvas.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Svg.Helpers;
using Aspose.Cells.Svg.Model;

namespace Aspose.Cells.Svg.Garmenix
{
    internal abstract class SvgMarker
    {
        /// <summary>
        /// Implementations write positions into matrices; each entry is the same Matrix object as a
        /// marker canvas's RenderTransform, so changing it moves that marker. refX and refY arrive
        /// negated.
        /// </summary>
        protected abstract void MoveToPoint(
            PointF[] points,
            float refX, float refY,
            List<Matrix> matrices,
            float markerWidth, float markerHeight,
            float angle,
            bool isOrientAuto,
            float scale);

        protected abstract string GetMarkerName();

        /// <summary>
        /// Runs after the points are known and before MoveToPoint, so canvases and matrices added
        /// here are positioned too; the default keeps the single canvas.
        /// </summary>
        protected virtual void PrepareCanvases(Cells.Internal.Rendering.GarmenixCanvas canvas, PointF[] points, ref List<Cells.Internal.Rendering.GarmenixCanvas> markerCanvases, ref List<Matrix> transformMatrices)
        {
        }

        internal void AddMark(
            SvgNode element,
            Cells.Internal.Rendering.GarmenixPath path,
            Cells.Internal.Rendering.GarmenixCanvas canvas,
            ref RectangleF drawingRect,
            GarmenixPathBuilder pathBuilder,
            SvgSizeCalculator sizeCalculator, ISvgToGarmenixConverter svgToGarmenixConverter)
        {
            // A missing property, a url the builder cannot parse or an id absent from the
            // definitions table ends the call with nothing added.
            string url = (string)element.Properties[GetMarkerName()];

            if (url == null) return;
            
            

            if (!pathBuilder.CanSvgParseUrl(url)) return;

            string id = pathBuilder.SvgParseUrl(url);

            if (!pathBuilder.PathAttributesBuilder.DefinitionsTable.ContainsKey(id)) return;

            SvgNode markerSvgElement = (SvgNode)pathBuilder.PathAttributesBuilder.DefinitionsTable[id];

            float markerWidth = 3.0f;
            if (markerSvgElement.Properties.ContainsKey("markerWidth"))
            {
                markerWidth = sizeCalculator.SvgSize(markerSvgElement.Properties["markerWidth"].ToString().Trim(), "markerWidth", markerSvgElement);
            }

            float markerHeight = 3.0f;
            if (markerSvgElement.Properties.ContainsKey("markerHeight"))
            {
                markerHeight = sizeCalculator.SvgSize(markerSvgElement.Properties["markerHeight"].ToString().Trim(), "markerHeight", markerSvgElement);
            }

            float scale = 1.0f;

            // The element's stroke width becomes the marker scale, sized with 'xy' so a percentage
            // refers to the viewBox diagonal over √2.
            if (element.Properties.ContainsKey("stroke-width"))
            {
                scale = sizeCalculator.SvgSize(element.Properties["stroke-width"].ToString().Trim(), "xy", element);
            }

            float angle = 0;
            bool isOrientAuto = false;
            if (markerSvgElement.Properties.ContainsKey("orient"))
            {
                string strAngle = (string)markerSvgElement.Properties["orient"];

                // A parsable orient angle fixes the rotation; otherwise only 'auto' after trimming
                // enables per-segment rotation, and anything else leaves 0.
                if (!SvgAngleParser.TryGetAngle(strAngle, out angle))
                {
                    isOrientAuto = (strAngle.Trim() == "auto");
                }
            }

            MarkerUnitsType markerUnits = MarkerUnitsType.StrokeWidth;
            if (markerSvgElement.Properties.ContainsKey("markerUnits"))
            {
                SvgMarkerUnitsHelper.TryGetValue((string)markerSvgElement.Properties["markerUnits"], out markerUnits);
            }

            List<Cells.Internal.Rendering.GarmenixCanvas> markerCanvases = new List<Cells.Internal.Rendering.GarmenixCanvas>();
            List<Matrix> transformMatrices = new List<Matrix>();

            // This first canvas is attached before the path is examined, so an empty path still
            // gets one marker with an identity transform.
            Cells.Internal.Rendering.GarmenixCanvas startMarkCanvas = new Cells.Internal.Rendering.GarmenixCanvas();

            startMarkCanvas.RenderTransform = new Matrix();
            markerCanvases.Add(startMarkCanvas);
            transformMatrices.Add(startMarkCanvas.RenderTransform);
            canvas.Add(startMarkCanvas);

            if (path.Count > 0)
            {
                Bitmap bitmap = new Bitmap((int)markerWidth, (int)markerHeight);
                Graphics graphics = Graphics.FromImage(bitmap);

                graphics.Clear(Color.Transparent);
                graphics.PageUnit = GraphicsUnit.Pixel;

                Cells.Internal.Rendering.GdiRenderer gdir =
                    new Cells.Internal.Rendering.GdiRenderer(new Cells.PdfFD.CellsTextHandler());

                gdir.Render(path, graphics);

                // Two or more points are needed because start and end markers read a neighbouring
                // point.
                if (gdir.GraphicsPath.PathPoints.Length > 1)
                {
                    PointF[] points = gdir.GraphicsPath.PathPoints;

                    for (int i = 0; i < points.Length; i++)
                    {
                        points[i].X = (float)Cells.Internal.Rendering.ConvertUtilCore.PixelToPoint((double)points[i].X, (double)UnitHelper.DPI);
                        points[i].Y = (float)Cells.Internal.Rendering.ConvertUtilCore.PixelToPoint((double)points[i].Y, (double)UnitHelper.DPI);
                    }


                    PrepareCanvases(canvas, points, ref markerCanvases, ref transformMatrices);

                    float refX = 0.0f;
                    float refY = 0.0f;

                    if (markerSvgElement.Properties.ContainsKey("refX"))
                    {
                        refX = pathBuilder.SizeCalculator.SvgSize(markerSvgElement.Properties["refX"].ToString(), "x", markerSvgElement);
                    }
                    if (markerSvgElement.Properties.ContainsKey("refY"))
                    {
                        refY = pathBuilder.SizeCalculator.SvgSize(markerSvgElement.Properties["refY"].ToString(), "y", markerSvgElement);
                    }

                    // Stroke width scales the marker only when markerUnits is strokeWidth, the
                    // default.
                    float actualScale = markerUnits == MarkerUnitsType.StrokeWidth ? scale : 1.0f;

                    // Negating refX and refY makes the definition's point (refX, refY) land on the
                    // path vertex.
                    MoveToPoint(points, -refX, -refY, transformMatrices, markerWidth, markerHeight, angle, isOrientAuto, actualScale);
                }

                graphics.Dispose();
                bitmap.Dispose();
            }

            // Each canvas gets its own render of the definition; a mid marker on a five-point path
            // renders three times, and a null converter renders none.
            if (svgToGarmenixConverter != null)
            {
                int vertexCount = markerCanvases.Count;
                for (int i = 0; i < vertexCount; i++)
                {
                    SizeF size = new SizeF(0, 0);

                    svgToGarmenixConverter.RenderSvgNode(markerSvgElement, markerCanvases[i], ref size, ref drawingRect, svgToGarmenixConverter);
                }
            }
        }
    }
}
