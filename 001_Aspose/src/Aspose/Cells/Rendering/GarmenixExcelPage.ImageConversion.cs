/*
 * Turns a shape's picture stream into a GarmenixCanvas placed on the page, together with the
 * pixel-level helpers that prepare the stream. The main path, ConvertImageToGarmenixCanvas,
 * prepares raster pictures first: it widens one-pixel-high strips, cuts crop margins out of the
 * pixels and shrinks very large images. It may then recolor the picture or turn it gray, reload it
 * as a GarmenixImage, and stack a solid background, the clipped picture and an outline into one
 * canvas wrapped for a hyperlink. Helpers that rewrite the stream store the new pixel size with
 * SetPicWidthHeight, so later steps read the current size from shapeInfo. Because the stream is
 * read more than once, its position is reset to 0 before each reload.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.PdfFD;
using Aspose.Cells.Effects3D;
using Aspose.Cells.Rendering.ShapeHelper;
using System.Drawing.Imaging;

namespace Aspose.Cells.Rendering
{
    internal partial class GarmenixExcelPage : GarmenixCompositeNode
    {
		#region 图片
		/// <summary>
		/// Places the whole picture, ignoring crop, into destRectangle. An image-space point (px,
		/// py) lands at (px * ratioX + destRectangle.X, py * ratioY + destRectangle.Y).
		/// </summary>
		private GarmenixCanvas ConvertImageToGarmenixCanvasWithoutCorp(ShapeInfo shape, Stream ms, RectangleF destRectangle)
		{
			// The first load only measures the picture's own size in points; after rewinding, the
			// image is loaded again at that size, so w and h below are its natural dimensions.
			GarmenixImage image = GarmenixImage.FromStream(new PointF(0, 0), new System.Drawing.SizeF((float)shape.Shape.WidthPt, (float)shape.Shape.HeightPt), ms);
			SizeF pdfImgSize = new System.Drawing.SizeF((float)image.ImageSize.WidthPoints, (float)image.ImageSize.HeightPoints);
			ms.Position = 0;
			image = GarmenixImage.FromStream(new PointF(0, 0), pdfImgSize, ms);

			GarmenixCanvas c = new GarmenixCanvas();
			// A picture with practically zero area gives an empty canvas with no image and no
			// hyperlink.
			if (image.ImageSize.Width * image.ImageSize.Height < 0.0001)
				return c;
			c.Add(image);
			float x = 0;
			float y = 0;
			float w = (float)image.Size.Width;
			float h = (float)image.Size.Height;

			// The rectangle reaches half a unit past each image edge, so a clip built from it does
			// not shave off border pixels.
			RectangleF rect = new RectangleF(x - 0.5f, y - 0.5f, w + 1, h + 1);
			c.RenderTransform = new Matrix();
			float ratioX = 1;
			float ratioY = 1;
			// Example: a 100 x 50 point image and a 200 x 150 destination give ratioX 2 and ratioY
			// 3.
			ratioX = (float)destRectangle.Width / w;
			ratioY = (float)destRectangle.Height / h;
			// Both Matrix calls prepend, so points are scaled first and then translated to the
			// destination corner.
			c.RenderTransform.Translate(-x * ratioX + destRectangle.X, -y * ratioY + destRectangle.Y);
			c.RenderTransform.Scale(ratioX, ratioY);

			if (shape.MsoDrawingType == MsoDrawingType.Picture)
			{
				c.Clip = new GarmenixPath(rect);
			}

			if (shape.Shape.Hyperlink != null)
			{
				// A hyperlink found in hyperlinkedCells points inside the document: the shape is
				// mapped to its cell and a page-level link named from the shape's hash code covers
				// destRectangle.
				if (hyperlinkedCells != null && hyperlinkedCells.ContainsKey((shape.Shape.Hyperlink)))
				{
					Cell localCell = (Cell)hyperlinkedCells[(shape.Shape.Hyperlink)];
					this.mLocalHyperLinkConnect[shape] = localCell;

					GarmenixHyperlink LocalHyperLink = new GarmenixHyperlink(new RectangleF(destRectangle.X, destRectangle.Y, destRectangle.Width, destRectangle.Height), "#shape_" + PalFormatter.IntToStr(shape.GetHashCode()));
					this.localHyperLink[shape] = LocalHyperLink;
					pdfCell.page.Add(LocalHyperLink);
				}
				else
				{
					// Any other hyperlink is attached to the image itself, with backslashes in the
					// address turned into forward slashes; its rectangle is in image coordinates,
					// so the canvas transform positions it.
					image.Hyperlink = new GarmenixHyperlink(rect, shape.Shape.Hyperlink.Address.Replace("\\", "/"));
				}
			}
			return c;
		}
		/// <summary>
		/// Same placement as the method above, but the crop fractions pick the visible part of the
		/// image and the canvas is always clipped to it.
		/// </summary>
		private GarmenixCanvas ConvertImageToGarmenixCanvasOld20140708(ShapeInfo shape, Stream ms, RectangleF destRectangle)
        {
            GarmenixImage image = GarmenixImage.FromStream(new PointF(0, 0), new System.Drawing.SizeF((float)shape.Shape.WidthPt, (float)shape.Shape.HeightPt), ms);
            SizeF pdfImgSize = new System.Drawing.SizeF((float)image.ImageSize.WidthPoints, (float)image.ImageSize.HeightPoints);
            ms.Position = 0;
            image = GarmenixImage.FromStream(new PointF(0, 0), pdfImgSize, ms);

			GarmenixCanvas c = new GarmenixCanvas();
            if (image.ImageSize.Width * image.ImageSize.Height < 0.0001)
                return c;
            c.Add(image);
            MsoFormatPicture pic = shape.Shape.FormatPicture;
            double leftCorp = pic.LeftCrop;
            double rightCorp = pic.RightCrop;
            double topCorp = pic.TopCrop;
            double bottomCorp = pic.BottomCrop;
            // Example: width 100 with LeftCrop 0.1 and RightCrop 0.2 gives x = 10 and w = 70. With
            // a 140-wide destination, ratioX = 2, so image x 10 maps to the destination's left
            // edge and x 80 to its right edge.
            float x = (float)(image.Size.Width * leftCorp);
            float y = (float)(image.Size.Height * topCorp);
            float w = (float)(image.Size.Width * (1 - leftCorp - rightCorp));
            float h = (float)(image.Size.Height * (1 - topCorp - bottomCorp));

            RectangleF rect = new RectangleF(x - 0.5f, y - 0.5f, w + 1, h + 1);
            c.Clip = new GarmenixPath(rect);
            c.RenderTransform = new Matrix();
            float ratioX = 1;
            float ratioY = 1;
            ratioX = (float)destRectangle.Width / w;
            ratioY = (float)destRectangle.Height / h;
            // The translation subtracts the scaled crop offset, so the top-left of the visible
            // region lands at destRectangle's corner.
            c.RenderTransform.Translate(-x * ratioX + destRectangle.X, -y * ratioY + destRectangle.Y);
            c.RenderTransform.Scale(ratioX, ratioY);
            if (shape.Shape.Hyperlink != null)
            {
                if ( hyperlinkedCells!=null&&hyperlinkedCells.ContainsKey((shape.Shape.Hyperlink)))
                {
                    Cell localCell = (Cell)hyperlinkedCells[(shape.Shape.Hyperlink)];
                    this.mLocalHyperLinkConnect[shape] = localCell;

                    GarmenixHyperlink LocalHyperLink = new GarmenixHyperlink(new RectangleF(destRectangle.X, destRectangle.Y, destRectangle.Width, destRectangle.Height), "#shape_" + PalFormatter.IntToStr(shape.GetHashCode()));
                    this.localHyperLink[shape] = LocalHyperLink;
                    pdfCell.page.Add(LocalHyperLink);
                }
                else
                {
                    image.Hyperlink = new GarmenixHyperlink(rect, shape.Shape.Hyperlink.Address.Replace("\\", "/"));
                }
            }
            return c;
        }
        /// <summary>
        /// 使用ApsCanvas可以一定程度上避免图片超出剪切区域的问题。比像单纯使用ApsImage要好些。
        /// </summary>
        private GarmenixCanvas ConvertImageToGarmenixCanvas(ShapeInfo shapeInfo, Stream ms, RectangleF destRectangle, double[] shapeScaling)
        {
            // canvasFinal collects the background, picture and outline canvases in shape-local
            // points; it is shifted to destRectangle at the end.
            GarmenixCanvas canvasFinal = new GarmenixCanvas();
            Shape shape = shapeInfo.Shape;
            var fillFormat = shape.Fill;
            // frame[2] and frame[3] are the shape's width and height in pixels at dpiX; they are
            // converted to points below with 72 / dpiX.
            float[] frame = shape.GetXfrm(shape.RotationAngle);//有进行过调整,包含了翻转
            var rotation = 0;
            // Rounds half away from zero, so 44.6 becomes 45 and -44.6 becomes -45.
            if (shape.RotationAngle >= 0)
            {
                rotation = (int)(shape.RotationAngle + 0.5);
            }
            else
            {
                rotation = (int)(shape.RotationAngle - 0.5);
            }
            var isRotate90 = IsRotation45To135(rotation);
            float radioScaleX = (float)shapeScaling[0];
            float radioScaleY = (float)shapeScaling[1];
            // When IsRotation45To135 holds for the rounded angle, the X and Y factors taken from
            // shapeScaling are swapped.
            if (isRotate90)
            {
                radioScaleX = (float)shapeScaling[1];
                radioScaleY = (float)shapeScaling[0];
            }
            float imageHeightView = (float)(frame[3] * 72 / dpiX);
            float imageWidthView = (float)(frame[2] * 72 / dpiX);
            RectangleF imageRect = new RectangleF(0, 0, imageWidthView, imageHeightView);
            ImageType imageType = ImageHelper.GetImageType(ms);
            bool isClipImage = false;
            //Emf矢量图暂时不处理
            if (!((imageType == ImageType.Emf) || (imageType == ImageType.Wmf)))
            {
                int width = shapeInfo.picWidth;
                int height = shapeInfo.picHeight;
                // A negative cached size means the picture has not been measured yet, so it is
                // decoded once, the size is cached, and the stream is rewound for the next reader.
                if (width < 0 || height < 0)
                {
                    using (Image image = Image.FromStream(ms))
                    {
                        width = image.Width;
                        height = image.Height;
                        shapeInfo.SetPicWidthHeight(width, height);
                    }
                    ms.Position = 0;
                }
                //Symobol 5px*23px,widthView = 3.75
                float imageHeightRealPixel = imageHeightView * dpiX / 72;
                // Example: a 1-pixel-high picture shown 90 pixels tall gives 90 / 1 > 30, so the
                // single row is repeated into a 90-row bitmap.
                if (height == 1)//表示超过最大行数使用背景色覆盖的情况。Excel不处理，PDF就变成竖线，处理为矩形大小
                {
                    if (imageHeightRealPixel / height > 30)
                    {
                        ms = ExpandOnePixelHeightImage(shapeInfo, ms, imageHeightRealPixel);
                    }
                }
                // Marks that crop is applied to the pixels here, which makes the crop fractions
                // zero further down.
                isClipImage = true;
                #region 处理corp属性
                double leftCorp = shape.FormatPicture.LeftCrop;
                double rightCorp = shape.FormatPicture.RightCrop;
                double topCorp = shape.FormatPicture.TopCrop;
                double bottomCorp = shape.FormatPicture.BottomCrop;
                if (!(leftCorp == 0 && rightCorp == 0 && topCorp == 0 && bottomCorp == 0))
                {
                    ms = ClipCorpImage(shapeInfo, ms, leftCorp, rightCorp, topCorp, bottomCorp);
                }
                #endregion

                // Read again because ExpandOnePixelHeightImage and ClipCorpImage may have replaced
                // the stream and updated the cached size.
                width = shapeInfo.picWidth;
                height = shapeInfo.picHeight;
                SizeF imageSizeView = new SizeF(imageRect.Size.Width * dpiX / 72, imageRect.Size.Height * dpiX / 72);//生成图片大小，视图像素的缩放因子使用dpiX，soPDF使用120
                // Source pixels per displayed pixel: a 4000-pixel-wide picture displayed 200
                // pixels wide gives 20.
                float imageScaling = width / imageSizeView.Width;

                // Example: 4000 px shown at 200 px gives scaling 20, and ReduceBigImage divides by
                // 10 to make a 400-pixel-wide picture, twice the displayed width.
                if ((width > 800 || height > 600) && imageScaling > 10)
                {//为了获取长条图片
                    ms = ReduceBigImage(shapeInfo, ms, imageScaling);
                }
            }
            // This load only yields the picture's size in points for the final reload; the stream
            // is rewound right after.
            GarmenixImage garmenixImage = GarmenixImage.FromStream(imageRect.Location, imageRect.Size, ms);
            ImageSizeCore imageSizeCore = garmenixImage.ImageSize;
            SizeF pdfImgSize = new SizeF((float)imageSizeCore.WidthPoints, (float)imageSizeCore.HeightPoints);
            ms.Position = 0;
            // The recolor and gray steps each return a new stream positioned at its end, so it is
            // rewound before the next read.
            if (IsPicTransparent(shape, imageType))
            {
                ms = ReDrawBmpImage(shape, ms);
                ms.Position = 0;
            }
            if (IsPicNeedConvertToBlackWhite(imageType))
            {
                ms = ReDrawBmpImageToBlackWhite(ms);
                ms.Position = 0;
            }
            garmenixImage = null;
            // 重新加载因为之前绘制emf会导致apsImage内部的Stream无法控制起始位置
            GarmenixImage garmenixImage2 = GarmenixImage.FromStream(new PointF(0, 0), pdfImgSize, ms);
            // Shapes with a CameraSourceRange force the image to be drawn as a canvas.
            garmenixImage2.IsForceToCanvas = shape.CameraSourceRange != null;
            ImageSizeCore imageSizeCore2 = garmenixImage2.ImageSize;
            if (imageSizeCore2.Width * imageSizeCore2.Height < 0.0001)
                return canvasFinal;
            #region 绘制底色
            // Only a solid fill is drawn behind the picture, as a rectangle of the view size in
            // the fill color with its transparency. Gradient, pattern and texture fills add
            // nothing.
            if (shape.Fill.FillType == FillType.Solid)
            {
                GarmenixCanvas canvasBkPri = new GarmenixCanvas();
                RectangleF priRectangle = new RectangleF(0, 0, imageWidthView, imageHeightView);
                Color solidcolor = ToColor(fillFormat.SolidFill.Transparency, fillFormat.SolidFill.Color);
                Brush brush = new SolidBrush(solidcolor);
                GarmenixPath pathSolid = new GarmenixPath(priRectangle);
                pathSolid.Brush = brush;
                canvasBkPri.Add(pathSolid);

                RectangleF rectangleBkPri = new RectangleF(0, 0, imageWidthView * radioScaleX, imageHeightView * radioScaleY);
                // The background uses the same CalcPicTransform placement and scale factors as the
                // picture, so both cover the same area.
                Matrix matrix1 = CalcPicTransform(shape, rectangleBkPri);
                matrix1.Scale(radioScaleX, radioScaleY);
                canvasBkPri.RenderTransform = matrix1;

                canvasFinal.Add(canvasBkPri);
            }
            else if (shape.Fill.FillType == FillType.Gradient)
            {
            }
            else if (shape.Fill.FillType == FillType.Pattern)
            {
            }
            else if (shape.Fill.FillType == FillType.Texture)
            {
            }
            #endregion
            GarmenixCanvas canvas = new GarmenixCanvas();
            canvas.Add(garmenixImage2);
            MsoFormatPicture picture = shape.FormatPicture;
            double leftCrop = picture.LeftCrop;
            double rightCrop = picture.RightCrop;
            double topCrop = picture.TopCrop;
            double bottomCrop = picture.BottomCrop;

            // The pixels were already cropped, so applying the crop fractions again would cut
            // twice.
            if (isClipImage)
            {
                leftCrop = 0;
                rightCrop = 0;
                topCrop = 0;
                bottomCrop = 0;
            }
            float x = (float)(garmenixImage2.Size.Width * leftCrop);
            float y = (float)(garmenixImage2.Size.Height * topCrop);
            float w = (float)(garmenixImage2.Size.Width * (1 - leftCrop - rightCrop));
            float h = (float)(garmenixImage2.Size.Height * (1 - topCrop - bottomCrop));
            float ratioX = 1;
            float ratioY = 1;
            // With no crop, ratioX is imageRect width divided by the image width; with crop, the
            // smaller visible width w is stretched to fill imageRect.
            ratioX = (float)imageRect.Width / w;
            ratioY = (float)imageRect.Height / h;
            // Dividing by the ratios gives back w and h, and adding x and y moves the rectangle
            // onto the visible crop area in image units.
            RectangleF rectanglePic = new RectangleF(imageRect.X, imageRect.Y, imageRect.Width / ratioX, imageRect.Height / ratioY);
            rectanglePic.X += x;
            rectanglePic.Y += y;
            // The half-unit margin is added only when there is no crop, so a crop edge is not
            // widened.
            if (leftCrop + rightCrop + topCrop + bottomCrop == 0)
            {
                rectanglePic.Inflate(0.5f, 0.5f);
            }
            // The clip follows the shape's outline; it is skipped only for an already-cropped
            // raster picture in a plain rectangle, where the image edge is already the boundary.
            if (!isClipImage || !(shape.AutoShapeType == AutoShapeType.Rectangle))//画主体矩形
            {
                canvas.Clip = CreatePathWithShapeType(shape.AutoShapeType, rectanglePic);
            }
            RectangleF rectangle = new RectangleF(imageRect.X * radioScaleX, imageRect.Y * radioScaleY, imageRect.Width * radioScaleX, imageRect.Height * radioScaleY);
            // The matrix calls prepend, so a point is first moved by (-x, -y), putting the crop
            // origin at 0. It is then scaled to the view size and shape scaling, and finally
            // placed by CalcPicTransform.
            Matrix matrix = CalcPicTransform(shape, rectangle);
            matrix.Scale(radioScaleX * ratioX, radioScaleY * ratioY);
            matrix.Translate(-x, -y);
            canvas.RenderTransform = matrix;
            canvasFinal.Add(canvas);
            #region 如果需要绘制边框
            Aspose.Cells.Drawing.LineFormat lineFormat = shape.GetInnerOutline(OpType.Displaying, false);
            if (lineFormat.IsVisible)
            {
                GarmenixCanvas canvasLineFor = new GarmenixCanvas();
                float lineWidth2 = (float)lineFormat.Weight;
                // Outlines thinner than 0.75 point are widened to 0.75.
                if (lineWidth2 < 0.75f) lineWidth2 = 0.75f;
                Color lineColor2 = ToColor(lineFormat.Transparency, lineFormat.ForegroundColor);
                AsposePen pen = new AsposePen(lineColor2, lineWidth2);
                SetPen(lineFormat, pen);
                // The stroke path runs half a line width outside the picture, so the stroke lies
                // outside the image instead of covering its edge.
                RectangleF lineRect2 = new RectangleF(-lineWidth2 / 2, -lineWidth2 / 2, imageWidthView + lineWidth2, imageHeightView + lineWidth2);
                if (rotation != 0)
                {
                    // For rotated shapes the outline rectangle is pulled in by half a unit on each
                    // side.
                    lineRect2.Inflate(-0.5f, -0.5f);//rotation to bigger
                }
                GarmenixPath path2 = CreatePathWithShapeType(shape.AutoShapeType, lineRect2);//在shape可能是长方形
                path2.Pen = pen;
                canvasLineFor.Add(path2);
                //方向上进行了y轴翻转所以图片和线才与文本框位置有差异.....
                RectangleF rectLine = new RectangleF(lineRect2.X * radioScaleX, lineRect2.Y * radioScaleY, lineRect2.Width * radioScaleX, lineRect2.Height * radioScaleY);
                Matrix matLine = CalcPicTransform(shape, rectLine);
                matLine.Scale(radioScaleX, radioScaleY);
                canvasLineFor.RenderTransform = matLine;
                canvasFinal.Add(canvasLineFor);
            }
            #endregion
            // Every layer so far is in shape-local coordinates; this translation moves the whole
            // group to destRectangle.
            Matrix mat = new Matrix();
            mat.Translate(destRectangle.X, destRectangle.Y);
            canvasFinal.RenderTransform = mat;
            GarmenixCanvas canvasHyperlink = new GarmenixCanvas();
            canvasHyperlink.Add(canvasFinal);
            if (shape.Hyperlink != null)
            {
                if (hyperlinkedCells != null && hyperlinkedCells.ContainsKey((shape.Hyperlink)))
                {
                    Cell localCell = (Cell)hyperlinkedCells[(shape.Hyperlink)];
                    this.mLocalHyperLinkConnect[shape] = localCell;

                    GarmenixHyperlink LocalHyperLink = new GarmenixHyperlink(new RectangleF(destRectangle.X, destRectangle.Y, destRectangle.Width, destRectangle.Height), "#shape_" + PalFormatter.IntToStr(shape.GetHashCode()));
                    this.localHyperLink[shape] = LocalHyperLink;
                    pdfCell.page.Add(LocalHyperLink);
                }
                else
                {
                    // The external link area is the bounding box of the four corners of the
                    // rectangle rotated about its center, because a hyperlink area is an unrotated
                    // rectangle.
                    RectangleF rectHyper = TranlateRectByRotion(shape.RotationAngle, destRectangle);
                    PointF[] pts = new PointF[4];
                    pts[0] = new PointF(rectHyper.X, rectHyper.Y);
                    pts[1] = new PointF(rectHyper.X, rectHyper.Bottom);
                    pts[2] = new PointF(rectHyper.Right, rectHyper.Y);
                    pts[3] = new PointF(rectHyper.Right, rectHyper.Bottom);
                    var localM = new Matrix();
                    PointF pCenter = new PointF(rectHyper.X + rectHyper.Width / 2, rectHyper.Y + rectHyper.Height / 2);
                    localM.RotateAt((float)shape.RotationAngle, pCenter);
                    localM.TransformPoints(pts);
                    var rectFromPoints = GetRectFromPoints(pts);
                    GarmenixHyperlink hyperLink = new GarmenixHyperlink(rectFromPoints, shape.Hyperlink.Address.Replace("\\", "/"));
                    canvasHyperlink.Hyperlink = hyperLink;
                }
            }
            return canvasHyperlink;
        }

        /// <summary>
        /// Re-records a raster picture as an EmfPlusDual metafile of width x height into a new
        /// memory stream.
        /// </summary>
        private System.IO.Stream ReDrawEmfImage(Aspose.Cells.Drawing.Shape shape, Stream srcStream, int width, int height)
        {
            // Create a Graphics object
            var emfGraphics = new FinallyGraphics();
            try
            {
                emfGraphics.InitDummy();
                var mCurrentStream = new MemoryStream();
                RectangleF frame = new RectangleF(0, 0, width, height);
                // Recording goes into mCurrentStream through the FinallyGraphics object; InitDummy
                // runs first to set up that object.
                emfGraphics.InitMetafile(new RectangleF(0, 0, frame.Width, frame.Height), EmfType.EmfPlusDual, mCurrentStream, false);

                // The frame is first filled with Color.Empty, whose ARGB value is zero, so it
                // starts fully transparent.
                emfGraphics.gr.FillRectangle(new SolidBrush(Color.Empty), 0, 0, frame.Width, frame.Height);

                using (var originalImage = Image.FromStream(srcStream))
                {
                    RectangleF destinationRectangle = new RectangleF(0, 0, frame.Width, frame.Height);
                    // Draw the image to the Graphics object
                    emfGraphics.gr.DrawImage(originalImage, destinationRectangle, frame, GraphicsUnit.Pixel);
                    // The Graphics object is disposed before the stream is returned, because a
                    // GDI+ metafile is only finished when its recording Graphics is closed.
                    emfGraphics.gr.Dispose();
                    emfGraphics.gr = null;       
                }
                // The source stream is closed here, so callers must not read it again.
                srcStream.Close();
                return mCurrentStream;
            }
            finally
            {
                emfGraphics.Dispose();
            }
        }
        /// <summary>
        /// Replaces every pixel close to the picture's color-change "from" color with its "to"
        /// color and returns PNG data. Any exception returns the untouched source stream.
        /// </summary>
        public static Stream ReDrawBmpImage(Shape shape, Stream srcStream)
        {
            try
            {
                // Both colors are resolved against the workbook, so theme-based colors become
                // concrete ARGB values.
                var colorFrom = shape.FormatPicture._colorChange._colorFrom.GetDisplayColor(shape.Sheets.Workbook);
                var colorTo = shape.FormatPicture._colorChange._colorTo.GetDisplayColor(shape.Sheets.Workbook);
                var mCurrentStream = new MemoryStream();
                using (Bitmap originalImage = new Bitmap(srcStream))
                {
                    using (Bitmap newBmp = new Bitmap(originalImage.Width, originalImage.Height))
                    {
                        // The copy keeps the original DPI unless that resolution is zero.
                        if (!CellsHelper.IsBitmapResolutionZero(originalImage))
                        {
                            newBmp.SetResolution(originalImage.HorizontalResolution, originalImage.VerticalResolution);
                        }
                        using (Graphics g = Graphics.FromImage(newBmp))
                        {
                            g.DrawImage(originalImage, new Point(0, 0));
                            for (int w = 0; w < newBmp.Width; w++)
                            {
                                for (int h = 0; h < newBmp.Height; h++)
                                {
                                    var c = newBmp.GetPixel(w, h);
                                    // Each of A, R, G and B may differ by at most 15. Against
                                    // white (255,255,255,255), a pixel with B 242 is replaced,
                                    // while B 238 is not.
                                    if (CompareColorWithTolerance(c, colorFrom, 15))
                                    {
                                        newBmp.SetPixel(w, h, colorTo);
                                    }
                                }
                            }
                            // PNG keeps the alpha channel set by colorTo. The returned stream is
                            // left at its end, and the caller rewinds it.
                            newBmp.Save(mCurrentStream, ImageFormat.Png);
                        }
                    }
                }
                return mCurrentStream;
            }
            catch
            {
                return srcStream;
            }
        }

        /// <summary>
        /// Converts each pixel to gray while keeping its alpha, and returns PNG data. On any
        /// exception the source stream is returned unchanged.
        /// </summary>
        private Stream ReDrawBmpImageToBlackWhite(Stream srcStream)
        {
            try
            {
                var mCurrentStream = new MemoryStream();
                using (Bitmap originalImage = new Bitmap(srcStream))
                {
                    using (Bitmap newBmp = new Bitmap(originalImage.Width, originalImage.Height))
                    {
                        if (!CellsHelper.IsBitmapResolutionZero(originalImage))
                        {
                            newBmp.SetResolution(originalImage.HorizontalResolution, originalImage.VerticalResolution);
                        }
                        using (Graphics g = Graphics.FromImage(newBmp))
                        {
                            g.DrawImage(originalImage, new Point(0, 0));
                            for (int w = 0; w < newBmp.Width; w++)
                            {
                                for (int h = 0; h < newBmp.Height; h++)
                                {
                                    var c = newBmp.GetPixel(w, h);
                                    // Uses the Rec. 709 luma weights, truncated toward zero: pure
                                    // red (255, 0, 0) gives 54.
                                    int grayLevel = (int)(0.2126 * c.R + 0.7152 * c.G + 0.0722 * c.B);
                                    var grayColor = Color.FromArgb((int)c.A, grayLevel, grayLevel, grayLevel);
                                    newBmp.SetPixel(w, h, grayColor);
                                }
                            }
                            newBmp.Save(mCurrentStream, ImageFormat.Png);
                        }
                    }
                }
                return mCurrentStream;
            }
            catch
            {
                return srcStream;
            }
        }

        /// <summary>
        /// Builds a bitmap expandHeight rows tall by copying row 0 of the source down every column.
        /// The height is truncated, so 90.7 gives 90 rows.
        /// </summary>
        private static Stream ExpandOnePixelHeightImage(ShapeInfo shapeInfo , Stream srcStream, float expandHeight)
        {
            using (var original = (Bitmap)Image.FromStream(srcStream))
            {
                using (Bitmap newBmp = new Bitmap(original.Width, (int)expandHeight))
                {
                    for (int w = 0; w < newBmp.Width; w++)
                    {
                        var c = original.GetPixel(w, 0);
                        for (int h = 0; h < newBmp.Height; h++)
                        {
                            newBmp.SetPixel(w, h, c);
                        }
                    }
                    // The cached size is updated so that the caller's later reads of picWidth and
                    // picHeight see the expanded bitmap.
                    shapeInfo.SetPicWidthHeight(newBmp.Width, newBmp.Height);
                    MemoryStream mCurrentStream = new MemoryStream();
                    newBmp.Save(mCurrentStream, ImageFormat.Png);
                    mCurrentStream.Position = 0;
                    return mCurrentStream;
                }
            }
        }

        /// <summary>
        /// True only for raster pictures whose FormatPicture has a color change with an alpha
        /// attribute on its "to" color; only then does ReDrawBmpImage run.
        /// </summary>
        public static bool IsPicTransparent(Shape shape, ImageType imageType)
        {
            if (imageType == ImageType.Emf)
            {
                return false;
            }
            if (imageType == ImageType.Wmf)
            {
                return false;
            }
            if (imageType == ImageType.Unknown)
            {
                return false;
            }
            if (shape.FormatPicture == null)
            {
                return false;
            }
            if (shape.FormatPicture._colorChange == null)
            {
                return false;
            }
            if (!shape.FormatPicture._colorChange._colorTo.ContainsAttr(StyleObject.ColorParamType.Alpha))
            {//默认颜色EmptyColor不含ColorParamType.Alpha.
                return false;
            }
            if (shape.FormatPicture._colorChange._colorTo == null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Gray conversion applies only to raster pictures, and only when the sheet's page setup
        /// asks for black-and-white printing.
        /// </summary>
        private bool IsPicNeedConvertToBlackWhite(ImageType imageType)
        {
            if (imageType == ImageType.Emf)
            {
                return false;
            }
            if (imageType == ImageType.Wmf)
            {
                return false;
            }
            if (imageType == ImageType.Unknown)
            {
                return false;
            }
            if (this.Worksheet.InnerPageSetup.BlackAndWhite)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// All four channels must lie within the tolerance; the first channel outside it returns
        /// false.
        /// </summary>
        private static bool CompareColorWithTolerance(Color color1, Color color2, int tolerance)
        {
            if (!CompareIntWithTolerance(color1.A, color2.A, tolerance))
            {
                return false;
            }
            if (!CompareIntWithTolerance(color1.R, color2.R, tolerance))
            {
                return false;
            }
            if (!CompareIntWithTolerance(color1.G, color2.G, tolerance))
            {
                return false;
            }
            if (!CompareIntWithTolerance(color1.B, color2.B, tolerance))
            {
                return false;
            }
            return true;
        }

        private static bool CompareIntWithTolerance(int a, int b, int tolerance)
        {
           // The bounds are inclusive: with tolerance 15, 200 and 215 match but 200 and 216 do
           // not.
           return Math.Abs(a-b)<=tolerance;
        }


        /// <summary>
        /// Cuts the crop margins out of the pixels and saves the result in the picture's original
        /// format, updating the cached size.
        /// </summary>
        private Stream ClipCorpImage(ShapeInfo shapeInfo,  Stream srcStream, double leftCorp, double rightCorp, double topCorp, double bottomCorp)
        {
            using (Image original = Image.FromStream(srcStream))
            {
                // Despite their names, newBmpWidth and newBmpHeight are the left and top pixel
                // offsets of the kept area. Example: width 200 with LeftCrop 0.1 gives offset 20,
                // and with RightCrop 0.25 the kept width is (int)(130 + 0.5) = 130.
                int newBmpWidth = (int)(original.Size.Width * leftCorp + 0.5);
                int newBmpHeight = (int)(original.Size.Height * topCorp + 0.5);
                int corppedBmpWidth = (int)(original.Size.Width * (1 - leftCorp - rightCorp) + 0.5);
                int corppedBmpHeight = (int)(original.Size.Height * (1 - topCorp - bottomCorp) + 0.5);
                // When the crops leave no positive width or height, the source is rewound and
                // returned uncropped.
                if (corppedBmpWidth <= 0 || corppedBmpHeight <= 0)
                {
                    srcStream.Position = 0;
                    return srcStream;
                }
                // 修改大小的图片截取区域
                var corppedRect = new RectangleF(newBmpWidth, newBmpHeight, corppedBmpWidth, corppedBmpHeight);
                //建立修剪后的数据图片
                using (Bitmap newBmp = new Bitmap(corppedBmpWidth, corppedBmpHeight))
                {
                    using (Graphics graph = Graphics.FromImage(newBmp))
                    {
                        RectangleF tRect = new RectangleF(0, 0, corppedBmpWidth, corppedBmpHeight);
                        graph.DrawImage(original, tRect, corppedRect, GraphicsUnit.Pixel);//裁剪原始图像的一部分
                        shapeInfo.SetPicWidthHeight(newBmp.Width, newBmp.Height);                        
                        MemoryStream mCurrentStream = new MemoryStream();
                        newBmp.Save(mCurrentStream, original.RawFormat);
                        mCurrentStream.Position = 0;
                        return mCurrentStream;
                    }
                }
            }
        }

        /// <summary>
        /// Shrinks the picture by half of originalScale, so it ends at about twice its displayed
        /// pixel size. It is saved in the original format, and the cached size is updated.
        /// </summary>
        private  Stream ReduceBigImage(ShapeInfo shapeInfo, Stream srcStream, float originalScale)
        {
            using (Image original = Image.FromStream(srcStream))
            {
                float radio = originalScale / 2;
                // Rounded to the nearest pixel: a 4000 x 900 picture with scale 20 becomes 400 x
                // 90.
                int width = (int)(original.Width / radio +(0.5f));
                int height = (int)(original.Height / radio + (0.5f));
                var smallRect = new RectangleF(0, 0, width, height);
                var originalRect = new RectangleF(0, 0, original.Width, original.Height);
                using (Bitmap newBmp = new Bitmap(width, height))
                {
                    using (Graphics graph = Graphics.FromImage(newBmp))
                    {
                        graph.DrawImage(original, smallRect, originalRect, GraphicsUnit.Pixel);//resize img
                        shapeInfo.SetPicWidthHeight(newBmp.Width, newBmp.Height);
                        MemoryStream mCurrentStream = new MemoryStream();
                        newBmp.Save(mCurrentStream, original.RawFormat);
                        mCurrentStream.Position = 0;
                        return mCurrentStream;
                    }
                }
            }
        }

        /// <summary>
        /// Recolors the picture with the second Duotone color through UtilDrawing.GetImageDuotone
        /// and returns it as PNG data. The temporary result image is disposed after saving.
        /// </summary>
        private Stream DuotoneEffect(Shape shape, Stream srcStream)
        {
            using (Image image = Image.FromStream(srcStream))
            {
                InternalColor displayBackColor = shape.FormatPicture.Duotone[1];
                Image resImage = UtilDrawing.GetImageDuotone(image, displayBackColor.GetDisplayColor(shape.Worksheet.Workbook));
                MemoryStream mCurrentStream = new MemoryStream();
                resImage.Save(mCurrentStream, System.Drawing.Imaging.ImageFormat.Png);
                resImage.Dispose();
                return mCurrentStream;
            }
        }

        /// <summary>
        /// Rescales an EMF header in place in a seekable, writable stream. Bounds and frame are
        /// moved to start at 0 and multiplied by the device's pixels per inch divided by dpi; the
        /// device pixel size is divided by the same factor.
        /// </summary>
        private void ModifyEmfHeader(Stream stream,int dpi)
        {
            //modify BoundingBox info & IntHrifr(not important.) inplace
            //EMF Frame Format:
            //Header:
            //1.Record Type: 4byte
            //2.Record Size: 4byte
            //3.Bounds: 16byte
            //need to modify:
            //4.Frame: 16byte
            //5.Signature: 4byte
            //6.Version: 4byte
            //7.EmfSize: 4byte
            //8.NumRecords: 4byte
            //9.NumbHandles: 2byte
            //10.Reserved: 2byte
            //11.NumDesc:4byte
            //12.DescOffset: 4byte
            //13.NumPal: 4byte
            //14.Device Width: 4byte
            //15.Device Height: 4byte
            //Header End 100byte
            //Record Data......

            //物理尺寸:
            //BoundingBox in Bounds.//可调整
            stream.Seek(8, SeekOrigin.Begin);
            // Bounds is four 32-bit little-endian integers (left, top, right, bottom) starting at
            // byte 8.
            var boundsData = new byte[16];
            stream.Read(boundsData, 0, 16);
            //in emf coordinate.? left top right bottom
            int bLeft = BitConverter.ToInt32(boundsData, 0);
            int bTop = BitConverter.ToInt32(boundsData, 4);
            int bRight = BitConverter.ToInt32(boundsData, 8);
            int bBottom = BitConverter.ToInt32(boundsData, 12);
            // Right and bottom become width and height, with left and top set to 0.
            bRight -= bLeft;
            bLeft = 0;
            bBottom -= bTop;
            bTop = 0;
            //Frame in Frame.

            stream.Seek(24, SeekOrigin.Begin);
            var fraData = new byte[16];
            stream.Read(fraData, 0, 16);
            //in emf coordinate.? in .01mm - convert to pixels
            int fLeft = BitConverter.ToInt32(fraData, 0);
            int fTop = BitConverter.ToInt32(fraData, 4);
            int fRight = BitConverter.ToInt32(fraData, 8);
            int fBottom = BitConverter.ToInt32(fraData, 12);
            fRight -= fLeft;
            fLeft = 0;
            fBottom -= fTop;
            fTop = 0;

            // Device width and height in pixels are at byte 72; the next read continues at byte 80
            // with the device size in millimeters.
            stream.Seek(72, SeekOrigin.Begin);
            var devData = new byte[8];
            stream.Read(devData, 0, 8);
            int devX = BitConverter.ToInt32(devData, 0);
            int devY = BitConverter.ToInt32(devData, 4);


            var szData = new byte[8];
            stream.Read(szData, 0, 8);
            int szX = BitConverter.ToInt32(szData, 0);
            int szY = BitConverter.ToInt32(szData, 4);

            //因为读取的是0.01mm的框是emf大小,
            float ratioPx2dev = (float)devX / ((float)szX / 25.4f);//
            float ratioPy2dev = (float)devY / ((float)szY / 25.4f);

            // Example: 96 pixels per inch with dpi 120 gives 0.8, so a bounds width of 1000 is
            // written as 800, while device width 1920 is written as 2400.
            float ratioDev2fDevX = ratioPx2dev / (float)dpi;//屏幕dpi为96 因为pdf上采用的资源
            float ratioDev2fDevY = ratioPy2dev / (float)dpi;
            //因为转的不是Pt,不需要再将Dev转Pt,仅改变大小而已
            stream.Seek(8, SeekOrigin.Begin);
            // Bounds and frame are contiguous, so eight consecutive writes from byte 8 overwrite
            // both.
            stream.Write(System.BitConverter.GetBytes((int)(bLeft * ratioDev2fDevX)), 0, 4);
            stream.Write(System.BitConverter.GetBytes((int)(bTop * ratioDev2fDevY)), 0, 4);
            stream.Write(System.BitConverter.GetBytes((int)(bRight * ratioDev2fDevX)), 0, 4);
            stream.Write(System.BitConverter.GetBytes((int)(bBottom * ratioDev2fDevY)), 0, 4);
            stream.Write(System.BitConverter.GetBytes((int)(fLeft * ratioDev2fDevX)), 0, 4);
            stream.Write(System.BitConverter.GetBytes((int)(fTop * ratioDev2fDevY)), 0, 4);
            stream.Write(System.BitConverter.GetBytes((int)(fRight * ratioDev2fDevX)), 0, 4);
            stream.Write(System.BitConverter.GetBytes((int)(fBottom * ratioDev2fDevY)), 0, 4);

            // Only the device pixel size is rewritten; the millimeter size at byte 80 keeps its
            // value.
            stream.Seek(72, SeekOrigin.Begin);
            stream.Write(System.BitConverter.GetBytes((int)(devX / ratioDev2fDevX)), 0, 4);
            stream.Write(System.BitConverter.GetBytes((int)(devY / ratioDev2fDevY)), 0, 4);
        }
        #endregion
    }
}
