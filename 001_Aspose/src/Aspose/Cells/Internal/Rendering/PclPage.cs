/*
 * Turns the rendering tree's canvases, paths, lines, glyphs and images into PCL operators written
 * to one PclWriter. A node that changes graphics state is bracketed by SaveGraphicsState and
 * RestoreGraphicsState. These push and pop through the shared PclGraphicStateWriter, whose current
 * matrix every helper uses to map points to device coordinates. A path is opened by BeginPath
 * (state, brush, pen), built up by the figure and segment calls that PclPathBuilder turns into
 * cursor, line and Bezier operators, and painted by EndPath. Images are cached as named PCL
 * streams in the context's resources and run by name.
 */
using System.Collections.Generic;

using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Drawing;

using System.IO;

namespace Aspose.Cells.Internal.Rendering
{
    /// <summary>
    /// Represents a PCL Page
    /// </summary>
    internal class PclPage
    {

        /// <summary>
        /// Supplies the image stream cache used by DrawImage and is handed to the text writer.
        /// </summary>
        [CXXRawPointerMember]
        private PclContext mContext;
        [CXXRawPointerMember]
        private PclWriter mWriter;
        private PclGraphicStateWriter mGraphicStateWriter;
        private PclGraphicWriter mGraphicWriter;
        private PclTextWriter mTextWriter;
        private PclPathBuilder mPathBuilder;

        internal PclPage(PclContext context, PclWriter writer)
        {
            this.mContext = context;
            this.mWriter = writer;

            // All four helpers write to the same PclWriter and share one graphic-state writer, so
            // a transform pushed for a canvas or path is the one the path builder and text writer
            // use when they map points.
            mGraphicStateWriter = new PclGraphicStateWriter(writer);
            mGraphicWriter = new PclGraphicWriter(mGraphicStateWriter, writer);
            mTextWriter = new PclTextWriter(mContext, writer, mGraphicStateWriter);
            // The path builder gets no text handler; it is driven only through the figure and
            // segment methods below.
            mPathBuilder = new PclPathBuilder(null, writer, mGraphicStateWriter);
        }

        /// <summary>
        /// Pushes state only when GraphicsStateUtil reports that the canvas affects it; EndCanvas
        /// must receive the same canvas so the pop matches the push.
        /// </summary>
        public void BeignCanvas(GarmenixCanvas canvas)
        {
            this.SaveGraphicsState(canvas);
        }

        public void EndCanvas(GarmenixCanvas canvas)
        {
            this.RestoreGraphicsState(canvas);
        }

        /// <summary>
        /// Order matters: state (transform and clip) is pushed first, then brush and pen are set,
        /// and the figures that follow are painted with them by EndPath. A missing or fully
        /// transparent brush becomes an explicit null brush and a missing pen a null pen, so the
        /// paint step uses only this path's own fill and stroke settings.
        /// </summary>
        public void BeginPath(GarmenixPath path)
        {
            this.SaveGraphicsState(path);

            if (this.HasBrush(path))
            {
                this.mGraphicWriter.WriteBrush(path.Brush, false);
            }
            else
            {
                this.WriteNullBrush();
            }

            if (path.Pen != null)
            {
                this.mGraphicWriter.WritePen(path.Pen);
            }
            else
            {
                this.WriteNullPen();
            }
        }

        /// <summary>
        /// Writes SetPenSource with a NullPen attribute, so the next paint does no stroking.
        /// </summary>
        private void WriteNullPen()
        {
            PclOperator node = new PclOperator(PclOperatorType.SetPenSource, new List<PclAttribute>());
            node.AddAttribute(new PclAttribute(PclAttributeType.NullPen, 0));

            node.Write(this.mWriter);
        }

        /// <summary>
        /// Writes SetBrushSource with a NullBrush attribute, so the next paint does no filling.
        /// </summary>
        private void WriteNullBrush()
        {
            PclOperator node = new PclOperator(PclOperatorType.SetBrushSource, new List<PclAttribute>());
            node.AddAttribute(new PclAttribute(PclAttributeType.NullBrush, 0));

            node.Write(this.mWriter);
        }

        /// <summary>
        /// A null brush or a SolidBrush whose alpha is 0 counts as no brush; any other brush type
        /// counts as a brush whatever its colors.
        /// </summary>
        private bool HasBrush(GarmenixPath path)
        {
            if (path.Brush == null)
            {
                return false;
            }

            if (path.Brush is SolidBrush)
            {
                SolidBrush solidBrush = (SolidBrush)path.Brush;
                // Transparent brush
                if (solidBrush.Color.A == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// PaintPath is written before the pop, so it still uses the brush, pen and clip set up in
        /// BeginPath.
        /// </summary>
        public void EndPath(GarmenixPath path)
        {
            PclOperator node = new PclOperator(PclOperatorType.PaintPath, new List<PclAttribute>());
            node.Write(this.mWriter);

            this.RestoreGraphicsState(path);
        }

        /// <summary>
        /// Figure and segment calls only forward to the path builder, which tracks whether the
        /// current figure has written its first point yet.
        /// </summary>
        public void BeginPathFigure(GarmenixPathFigure pathFigure)
        {
            this.mPathBuilder.VisitPathFigureStart(pathFigure);
        }

        public void EndPathFigure(GarmenixPathFigure pathFigure)
        {
            this.mPathBuilder.VisitPathFigureEnd(pathFigure);
        }

        public void DrawPolyLineSegment(GarmenixPolyLineSegment segment)
        {
            this.mPathBuilder.VisitPolyLineSegment(segment);
        }

        public void DrawPolyBezierSegment(GarmenixBezierSegment segment)
        {
            this.mPathBuilder.VisitBezierSegment(segment);
        }

        public void DrawArcSegment(GarmenixArcSegment segment)
        {
            this.mPathBuilder.VisitArcSegment(segment);
        }

        /// <summary>
        /// Strokes one segment from P1 to P2 inside its own unconditional push and pop, with a null
        /// brush so only the pen paints. Both ends are mapped through the current matrix before the
        /// cursor and line operators are written.
        /// </summary>
        internal void AddLine(GarmenixLine line)
        {
            this.mGraphicStateWriter.SaveGraphicState();

            this.WriteNullBrush();
            this.mGraphicWriter.WritePen(line.Pen);

            PointF point1 = this.mGraphicStateWriter.Transform(line.P1);
            PclOperator pclOperator = new PclSetCursorOperator(point1);
            pclOperator.Write(mWriter);

            PointF point2 = this.mGraphicStateWriter.Transform(line.P2);
            PclOperator pclOperator2 = new PclLinePathOperator(point2);
            pclOperator2.Write(mWriter);

            PclOperator pclOperator3 = new PclOperator(PclOperatorType.PaintPath, null);
            pclOperator3.Write(mWriter);

            this.mGraphicStateWriter.RestoreGraphicState();
        }

        public void DrawImage(GarmenixImage imageNode, TextHandler textHandler, bool isEmfPlusPrefer)
        {
            byte[] imageData = imageNode.ImageBytes;
            // Combines a 1/20 scale with the current transformation matrix; the result is used
            // only to detect rotation or shear and to resample a rotated raster below.
            Matrix imageScaleMatrix = new Matrix(1f / 20f, 0, 0, 1f / 20f, 0, 0);
            imageScaleMatrix.Multiply(this.mGraphicStateWriter.GraphicState.TransformationMatrix);

            float[] imageMatrixElements = imageScaleMatrix.Elements;
            // Elements[1] and Elements[2] are the off-diagonal terms; a non-zero value in either
            // means rotation or shear, which the axis-aligned destination size used for the image
            // cannot express.
            bool isApplyRotation = imageMatrixElements[1] != 0 || imageMatrixElements[2] != 0;

            ImageSizeCore imageSizeCore = imageNode.ImageSize;
            int width = imageSizeCore.Width;
            int height = imageSizeCore.Height;
            RectangleF imageBounds = new RectangleF(
                imageNode.Origin.X, imageNode.Origin.Y, imageNode.Size.Width, imageNode.Size.Height);

            // Axis-aligned bounds after the current transform. Their location becomes the image
            // cursor, and their size, truncated, is both the cache key size and the destination
            // size.
            RectangleF transformedImageBounds = this.mGraphicStateWriter.Transform(imageBounds);

            // For a rotated image, a state push and a clip to the quadrilateral of the four
            // transformed corners limit painting to the image's own area. This hides the white
            // corners of the axis-aligned raster built below; the matching PopGS follows
            // ExecStream.
            if (isApplyRotation)
            {
                PointF[] mapPoints = {
                    new PointF(imageBounds.Left, imageBounds.Top),
                    new PointF(imageBounds.Right, imageBounds.Top),
                    new PointF(imageBounds.Right, imageBounds.Bottom),
                    new PointF(imageBounds.Left, imageBounds.Bottom)};
                PointF[] transformedMapPoints = this.mGraphicStateWriter.Transform(mapPoints);

                PclOperatorList pclOperators = new PclOperatorList();

                pclOperators.Add(new PclOperator(PclOperatorType.PushGS, null));
                pclOperators.Add(new PclOperator(PclOperatorType.NewPath, null));

                pclOperators.Add(new PclSetCursorOperator(transformedMapPoints[0]));
                pclOperators.Add(new PclLinePathOperator(transformedMapPoints[1]));
                pclOperators.Add(new PclLinePathOperator(transformedMapPoints[2]));
                pclOperators.Add(new PclLinePathOperator(transformedMapPoints[3]));
                pclOperators.Add(new PclOperator(PclOperatorType.CloseSubPath, null));

                PclOperator pclOperator9 = new PclOperator(PclOperatorType.SetClipIntersect, new List<PclAttribute>());
                pclOperator9.AddAttribute(new PclAttribute(PclAttributeType.ClipRegion, PclClipRegionAttrValueType.Interior));
                pclOperators.Add(pclOperator9);

                // NewPath after the clip is set clears the quadrilateral, so the next path starts
                // empty while the clip stays in force.
                pclOperators.Add(new PclOperator(PclOperatorType.NewPath, null));
                pclOperators.Write(this.mWriter);
            }

            PclOperator pclOperator = new PclSetCursorOperator(transformedImageBounds.Location);
            pclOperator.Write(this.mWriter);

            // Find or fetch image stream
            PclStream pclStream = this.mContext.Resources.GetImage(imageNode.PicID, transformedImageBounds.Width, transformedImageBounds.Height);
            // A miss means this PicID has not yet been emitted at this truncated destination size.
            // The image is then converted, stored and written once as a stream. On a hit, only
            // ExecStream below refers to the earlier stream by name.
            if (pclStream == null)
            {
                // Convert non-JPEG images to JPEG
                if (imageNode.ImageType != ImageType.Jpeg)
                {
                    if (imageNode.ImageType == ImageType.Emf || imageNode.ImageType == ImageType.Wmf)
                    {
                        // Metafiles are rasterized at twice their layout size; the cast applies
                        // before the doubling, so a 100.6 x 50.2 size gives 200 x 100 pixels.
                        width = (int)imageNode.Size.Width * 2;
                        height = (int)imageNode.Size.Height * 2;
                        imageData = ImageUtil.MetafileToRasterImage(imageData, width, height, ImageFormat.Jpeg);
                    }
                    else
                    {
                        // Other formats are decoded and re-encoded as JPEG at quality 75, and
                        // width and height keep the values taken from ImageSize.
                        using (Bitmap bitmap = (Bitmap)Image.FromStream(new MemoryStream(imageData)))
                        {
                            MemoryStream jpegMemoryStream = new MemoryStream();
                            ImageUtil.SaveImageToJpeg(bitmap, jpegMemoryStream, 75);

                            imageData = jpegMemoryStream.ToArray();
                        }
                    }
                }

                // The rotation is baked into the pixels. The JPEG is drawn through the
                // scale-and-rotate matrix into a white bitmap sized to the bounds of its
                // transformed rectangle, with a translation that moves those bounds to the origin.
                // The source size then becomes that bitmap's size.
                if (isApplyRotation)
                {
                    using (Image image = Image.FromStream(new MemoryStream(imageData)))
                    {
                        RectangleF imageRectangle = new RectangleF(0, 0, image.Width, image.Height);
                        RectangleF transformedImageRectangle = PclGraphicStateWriter.Transform(imageRectangle, imageScaleMatrix);

                        using (Bitmap bitmap = new Bitmap((int)transformedImageRectangle.Width, (int)transformedImageRectangle.Height, PixelFormat.Format32bppRgb))
                        {
                            using (Graphics g = Graphics.FromImage(bitmap))
                            {
                                g.Clear(Color.White);
                                Matrix imageTranslateMatrix = new Matrix(1, 0, 0, 1, -transformedImageRectangle.X, -transformedImageRectangle.Y);
                                imageTranslateMatrix.Multiply(imageScaleMatrix);
                                g.Transform = imageTranslateMatrix;
                                g.DrawImage(image, 0, 0, image.Width, image.Height);
                            }

                            MemoryStream rotatedMemoryStream = new MemoryStream();
                            bitmap.Save(rotatedMemoryStream, ImageFormat.Jpeg);
                            imageData = rotatedMemoryStream.ToArray();
                            width = bitmap.Width;
                            height = bitmap.Height;
                        }
                    }
                }

                // FetchImage registers the stream under the same key GetImage uses, and the stream
                // is written to the page output at once so ExecStream can refer to it.
                pclStream = this.mContext.Resources.FetchImage(imageData, imageNode.PicID, width, height, transformedImageBounds.Width, transformedImageBounds.Height);
                pclStream.Write(mWriter);
            }

            // Runs the named stream at the cursor set above, for cached and new images alike.
            PclOperator execPrimitive = new PclOperator(PclOperatorType.ExecStream, new List<PclAttribute>());
            execPrimitive.AddAttribute(new PclAttribute(PclAttributeType.StreamName, pclStream.BytesName));
            execPrimitive.Write(mWriter);

            if (isApplyRotation)
            {
                PclOperator pclOperator3 = new PclOperator(PclOperatorType.PopGS, null);
                pclOperator3.Write(this.mWriter);
            }
        }

        /// <summary>
        /// Text is written between the glyph node's own push and pop, so the text writer maps its
        /// points through the glyph's transform and clip.
        /// </summary>
        public void DrawGlyphs(GarmenixGlyphs glyphs)
        {
            this.SaveGraphicsState(glyphs);
            this.mTextWriter.WriteGlyphs(glyphs);
            this.RestoreGraphicsState(glyphs);
        }

        #region private methods

        /// <summary>
        /// Pushes state and applies the node's RenderTransform. It then writes the clip path under
        /// the clip's own transform and applies that transform's inverse, so the clip uses the clip
        /// and node transforms together while the node's content is mapped by the node transform
        /// alone. Nothing is pushed when the node affects no state, and RestoreGraphicsState tests
        /// the same condition so each push gets one pop.
        /// </summary>
        private void SaveGraphicsState(ICanModifyGraphicsState node)
        {
            if (!GraphicsStateUtil.IsAffectGraphicsState(node))
                return;

            this.mGraphicStateWriter.SaveGraphicState();

            if (GraphicsStateUtil.IsMatrixAffectsGraphicsState(node))
            {
                this.mGraphicStateWriter.UpdateTransformationMatrix(node.RenderTransform);
            }

            if (GraphicsStateUtil.IsClippingAffectsGraphicsState(node))
            {
                if (GraphicsStateUtil.IsMatrixAffectsGraphicsState(node.Clip))
                {
                    this.mGraphicStateWriter.UpdateTransformationMatrix(node.Clip.RenderTransform);
                }

                this.mGraphicStateWriter.WriteClippingPath(node.Clip);

                if (GraphicsStateUtil.IsMatrixAffectsGraphicsState(node.Clip))
                {
                    // Cloned before inverting so the clip's own matrix is left unchanged.
                    Matrix invertClipTransform = node.Clip.RenderTransform.Clone();
                    invertClipTransform.Invert();
                    this.mGraphicStateWriter.UpdateTransformationMatrix(invertClipTransform);
                    invertClipTransform = null;
                }
            }
        }

        private void RestoreGraphicsState(ICanModifyGraphicsState node)
        {
            if (!GraphicsStateUtil.IsAffectGraphicsState(node))
                return;

            this.mGraphicStateWriter.RestoreGraphicState();
        }

        #endregion
    }
}
