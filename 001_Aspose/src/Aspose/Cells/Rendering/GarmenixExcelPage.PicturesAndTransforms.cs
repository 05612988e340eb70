/*
 * Places pictures, charts, in-cell images and cell checkboxes on a page canvas, and supplies the
 * pen, colour and rotation geometry these need. GetPageCanvas picks the print-area or whole-sheet
 * entry point. Both copy the page area's bounds into shared fields and then either draw a chart
 * sheet or call WriteSection. The per-item writers all share pdfCell: each sets
 * imageXOffset/imageYOffset and overwrites cellWidth/cellHeight before building its bounds
 * rectangle, so those fields hold the last item's values afterwards. Right-to-left sheets mirror
 * every rectangle against the page clip width.
 */
using System;
using Aspose.Cells;
using System.Collections;
using System.IO;
using Aspose.Cells.Drawing;
using System.Drawing;
using Font = System.Drawing.Font;
using Rectangle = System.Drawing.RectangleF;
using Aspose.Cells.PdfFD;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Converter;
using Aspose.Cells.Charts;
using Aspose.Cells.MsoDrawing;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Rendering
{
	internal partial class GarmenixExcelPage :GarmenixCompositeNode 
	{
		/// <summary>
		/// 设置线条风格
		/// </summary>
		private void SetPen(LineFormat lineFormat,AsposePen pen) {
			// DashLongDash, DashLongDashDot and DashDotDot all become plain dots here, and any
			// style not listed leaves the pen's dash settings unchanged.
			switch (lineFormat.DashStyle) {
				case MsoLineDashStyle.Solid:
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
					break;
				case MsoLineDashStyle.RoundDot:
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					pen.DashCap = System.Drawing.Drawing2D.DashCap.Round;
					break;
				case MsoLineDashStyle.SquareDot:
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					break;
				case MsoLineDashStyle.Dash:
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
					// A GDI+ dash pattern is measured in multiples of the pen width, so this is 4
					// widths drawn and 4 widths blank.
					pen.DashPattern = new float[] { 4f, 4 };
					break;
				case MsoLineDashStyle.DashDot:
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
					// 4 widths drawn, 3 blank, 1 drawn, 3 blank, then repeated.
					pen.DashPattern = new float[] { 4, 3, 1f, 3 };
					break;
				case MsoLineDashStyle.DashLongDash:
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					break;
				case MsoLineDashStyle.DashLongDashDot:
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					break;
				case MsoLineDashStyle.DashDotDot:
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					break;
			}


			// CompoundArray entries are start/end fractions of the pen width, in pairs. ThinThin
			// gives bands 0–1/3 and 2/3–1, and ThinThick gives a thin 0–0.2 band and a thick 0.4–1
			// band. Any other compound type keeps the pen's current array.
			switch (lineFormat.CompoundType) {
				case MsoLineStyle.ThinThin:
					pen.CompoundArray = new float[] { 0f, 0.333333343f, 0.6666667f, 1f };
					break;
				case MsoLineStyle.ThinThick:
					pen.CompoundArray = new float[] { 0f, 0.2f, 0.4f, 1f };
					break;
				case MsoLineStyle.ThickThin:
					pen.CompoundArray = new float[] { 0f, 0.6f, 0.8f, 1f };
					break;
				case MsoLineStyle.ThickBetweenThin:
					pen.CompoundArray = new float[] { 0f, 0.16666667f, 0.33333334f, 0.6666667f, 0.8333333f, 1f };
					break;
			}
		}

		/// <summary>
		/// Alpha is (1 - transparency) * 255 truncated to an int. For example, 0.25 gives 191 (from
		/// 191.25). A transparency outside 0..1 gives an alpha outside 0..255, which Color.FromArgb
		/// rejects with an ArgumentException.
		/// </summary>
		private Color ToColor(double transparency,Color color) {
			return System.Drawing.Color.FromArgb((int)((1 -transparency)* 255),color );
		}

		


		/// <summary>
		/// The angle is rounded half away from zero, so 44.6 becomes 45 and -44.6 becomes -45. That
		/// rounded value decides both the quarter-turn band and the rotation applied.
		/// </summary>
		private System.Drawing.Drawing2D.Matrix CalcPicTransform(Shape shape, RectangleF rectShape) {
			int rotation = 0;

			if (shape.RotationAngle >= 0d) {
				rotation = (int)(shape.RotationAngle + 0.5);
			}
			else {
				rotation = (int)(shape.RotationAngle - 0.5);
			}

			bool isRotation45To135 = this.IsRotation45To135(rotation);

			PointF center = this.GetShapeCenter(shape, rectShape);

			bool hFlip = shape.SpContainer.Sp.IsHorizonalFlipped;
			bool vFlip = shape.SpContainer.Sp.IsVerticalFlipped;

			// A flip scales the axis by -1 and translates by twice the centre, so a point mirrors
			// about the centre: with center.X = 50, x = 30 maps to 70.
			System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(hFlip ? -1 : 1, 0f, 0f, vFlip ? -1 : 1, hFlip ? center.X * 2f : 0f, vFlip ? center.Y * 2f : 0f);
			// When exactly one axis is mirrored, the rotation direction reverses, so the angle is
			// negated to keep the visual turn the same. With two flips the mirrors cancel.
			matrix.RotateAt((hFlip ^ vFlip) ? -rotation : rotation, new PointF(center.X, center.Y));
			if (isRotation45To135) {
				// GetShapeCenter swapped X and Y for this band, and this translation compensates
				// by (h/2 - w/2, w/2 - h/2). For example, a 100 x 40 shape gives Translate(-30,
				// 30). Translate prepends by default, so the offset applies before the rotation.
				matrix.Translate(rectShape.Height / 2f - rectShape.Width / 2f, rectShape.Width / 2f - rectShape.Height / 2f);
			}

			ThreeDFormat threeD = shape.InnerThreeDFormat;
			if (threeD != null) {
				// The 3D X/Y/Z rotations are flattened into a 2D matrix about the same centre.
				// Multiply prepends by default, so that matrix is applied first.
				System.Drawing.Drawing2D.Matrix threeMatrix = CommonMathFunction.Convert3DTransformsTo2D(threeD.RotationX, threeD.RotationY, threeD.RotationZ, center);
				matrix.Multiply(threeMatrix);
			}

			return matrix;
		}

		/// <summary>
		/// For quarter-turn bands the centre's coordinates are taken with the axes swapped. For
		/// example, rect (10, 20, 100, 40) at 90° gives center (40, 60) rather than (60, 40). The
		/// rounding must match CalcPicTransform so that both pick the same band.
		/// </summary>
		private PointF GetShapeCenter(Shape shape, RectangleF rectShape) {
			PointF center = new PointF();
			int rotation = 0;

			if (shape.RotationAngle >= 0d) {
				rotation = (int)(shape.RotationAngle + 0.5);
			}
			else {
				rotation = (int)(shape.RotationAngle - 0.5);
			}

			bool isRotation45To135 = this.IsRotation45To135(rotation);

			if (isRotation45To135) {
				center.X = rectShape.Y + rectShape.Height / 2f;
				center.Y = rectShape.X + rectShape.Width / 2f;
			}
			else {
				center.X = rectShape.X + rectShape.Width / 2f;
				center.Y = rectShape.Y + rectShape.Height / 2f;
			}

			return center;
		}

		/// <summary>
		/// The angle is normalised to 0..359, so -90 becomes 270. The result is true only for [45,
		/// 135) and [225, 315), the bands nearer 90° or 270°. For example, 135 gives false.
		/// </summary>
		private bool IsRotation45To135(int rotation) {
			rotation = rotation % 360;
			if (rotation < 0) {
				rotation = rotation + 360;
			}

			if (rotation >= 45 && rotation < 135 || rotation >= 225 && rotation < 315) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// The angle is not rounded here, so 44.9 gives no swap, whereas the int-based helpers
		/// would round it to 45.
		/// </summary>
		private RectangleF TranlateRectByRotion(double rotation, RectangleF srcRect) {
			RectangleF dstRect = new RectangleF(srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height);
			rotation %= 360;
			if (rotation < 0)
				rotation += 360;
			float diff = Math.Abs(srcRect.Width - srcRect.Height);
			// In a quarter-turn band, width and height are swapped about the same centre. For
			// example, 100 x 40 at (0, 0) rotated 90 has diff 60 and becomes (30, -30, 40, 100),
			// still centred on (50, 20).
			if (srcRect.Width > srcRect.Height) {
				if ((rotation >= 45 && rotation < 135) || (rotation >= 225 && rotation < 315)) {
					dstRect.X += diff / 2;
					dstRect.Y -= diff / 2;
					dstRect.Width = srcRect.Height;
					dstRect.Height = srcRect.Width;
				}
			}
			else {
				if ((rotation >= 45 && rotation < 135) || (rotation >= 225 && rotation < 315)) {
					dstRect.X -= diff / 2;
					dstRect.Y += diff / 2;
					dstRect.Width = srcRect.Height;
					dstRect.Height = srcRect.Width;
				}
			}
			return dstRect;
		}

		/// <summary>
		/// 根据一系列的点集计算能容纳这些点集的最小矩形
		/// </summary>
		/// <param name="points">点集</param>
		/// <returns>能容纳这些点集的最小矩形</returns>
		private RectangleF GetRectFromPoints(PointF[] points) {
			// An empty array yields (0, 0, 1, 1).
			float left = 0f, top = 0f, right = 0f, bottom = 0f;
			if (points.Length > 0) {
				left = points[0].X;
				top = points[0].Y;
				right = points[0].X;
				bottom = points[0].Y;
			}
			// Points equal to (0, 0) after the first are skipped, so they never extend the bounds.
			// Only the first point can pull the box to the origin.
			for (int i = 1; i < points.Length; i++) {
				PointF point = points[i];
				if (point == PointF.Empty)
					continue;
				if (point.X < left)
					left = point.X;
				if (point.X > right)
					right = point.X;
				if (point.Y < top)
					top = point.Y;
				if (point.Y > bottom)
					bottom = point.Y;
			}
			float x = left;
			float y = top;
			// Sizes are rounded up and a zero size becomes 1. For example, points (1.2, 2) and (4,
			// 5.5) give width ceil(2.8) = 3 and height ceil(3.5) = 4.
			float width = (float)Math.Ceiling(right - x);
			if (width == 0)
				width = 1;
			float height = (float)Math.Ceiling(bottom - y);
			if (height == 0)
				height = 1;
			return new RectangleF(x, y, width, height);
		}
		/// <summary>
		/// The decoded stream is cached in picHs by embedded-image index. A metafile is converted
		/// to PNG and standardised only on the first use. It is stored only when the index lies
		/// inside the image pool, so an out-of-range index is decoded again on each call.
		/// </summary>
		private void WritePicInCellToGarmenix(CellInfo cellInfo) {
			int index = cellInfo.Cell.GetEmbeddedRefImageIndex();
			MemoryStream ms;
			if (this.picHs[index] == null) {
				byte[] imageBytes = cellInfo.Cell.EmbeddedImage;
				ImageType type = ImageHelper.GetImageType(imageBytes);
				if (ImageHelper.IfNeedToPng(type)) {
					imageBytes = ImageHelper.MetafileToPng(imageBytes, type);
				}
				ms = new MemoryStream();
				ms.Write(imageBytes, 0, imageBytes.Length);
				ms.Seek(0, SeekOrigin.Begin);
				ms = PdfHelper.StandardizeImage(ms, type, null, null);
				if (index > -1 && index < this.sheets.DggContainer.ImagePool.Count)
					this.picHs[index] = ms;
			}
			else {
				ms = (MemoryStream)picHs[index];
			}
			// The size is read from the standardised bytes, not the original ones, so any
			// conversion above is reflected in the aspect ratio.
			byte[] bytes = ms.ToArray();
			float wt, ht, imgWidth, imgHeight;
			wt = pdfCell.cellWidth;
			ht = pdfCell.cellHeight;

			//图片的大小，默认单位是点

			ImageSizeCore imageSize = ImageHelper.GetImageSize(bytes);
			imgWidth = (float)imageSize.WidthPoints;
			imgHeight = (float)imageSize.HeightPoints;
			//缩放图片到填满Cell大小
			float scale = Math.Min(wt / imgWidth, ht / imgHeight);
			float scaleImgWidth = imgWidth * scale;
			float scaleImgHeight = imgHeight * scale;

			//图片的横坐标
			float x = 0f;
			// Alignments other than Left/Center/Right fall back to the left edge. Vertically, the
			// default is the top.
			switch (cellInfo.CellStyle.HorizontalAlignment) {
				case TextAlignmentType.Left:
					x = 0f;
					break;
				case TextAlignmentType.Center:
					x = (wt - scaleImgWidth) / 2;
					break;
				case TextAlignmentType.Right:
					x = wt - scaleImgWidth;
					break;
				default:
					x = 0;
					break;
			}
			//图片的纵坐标
			float y = 0f;
			switch (cellInfo.CellStyle.VerticalAlignment) {
				case TextAlignmentType.Top:
					y = 0f;
					break;
				case TextAlignmentType.Center:
					y = (ht - scaleImgHeight) / 2;
					break;
				case TextAlignmentType.Bottom:
					y = ht - scaleImgHeight;
					break;
				default:
					y = 0;
					break;
			}

			pdfCell.imageXOffset = x;
			pdfCell.imageYOffset = y;

			// From here on, pdfCell's cell size holds the image size, and the bounds rectangle
			// below is built from it.
			pdfCell.cellWidth = scaleImgWidth;
			pdfCell.cellHeight = scaleImgHeight;
			//图片宽度或高度为0时不作处理
			if (pdfCell.cellHeight * pdfCell.cellWidth != 0) {
				RectangleF rect;
				// In right-to-left sheets, x is measured from the clip's right edge. For example,
				// clip width 500, xOffset 20, imageXOffset 10 and width 50 give 500 - 30 - 50 + 1
				// = 421.
				if (this.Worksheet.DisplayRightToLeft) {

					rect = new Rectangle(this.PageArea.BoundClip.Width - (this.pdfCell.xOffset + this.pdfCell.imageXOffset) - this.pdfCell.cellWidth + 1,
						this.pdfCell.yOffset + this.pdfCell.imageYOffset,
						this.pdfCell.cellWidth, this.pdfCell.cellHeight);
				}
				else {
					rect = new Rectangle(this.pdfCell.xOffset + this.pdfCell.imageXOffset,
						this.pdfCell.yOffset + this.pdfCell.imageYOffset,
						this.pdfCell.cellWidth, this.pdfCell.cellHeight);
				}

				GarmenixCanvas canvas = new GarmenixCanvas();
				if (this.ImageOptions.ExportDocumentStructure) {
					canvas.ElementInfo = new PageElementInfo(PageElementRoleType.Image, this.sheetIndex);
				}
				GarmenixImage img = new GarmenixImage(new PointF(rect.X, rect.Y), new SizeF(scaleImgWidth, scaleImgHeight), bytes);
				canvas.Add(img);
				this.pdfCell.AddImageCanvas(canvas);
			}
		}
		/// <summary>
		/// The box side is fontSize / 11 * FontScale * 12, so an 11 pt font at FontScale 1 gives 12
		/// x 12. Edge alignments inset it by one FontScale unit. Unknown horizontal alignment
		/// centres it and unknown vertical alignment puts it at the bottom.
		/// </summary>
		private void WriteCellCheckbox(CellInfo cellInfo) {
			float fontHeight = cellInfo.CellStyle.Font.Size / 11
				 * sheetLayoutData.FontScale * 12;

			float imgWidth = fontHeight;
			float imgHeight = fontHeight;
			float wt, ht;
			wt = pdfCell.cellWidth;
			ht = pdfCell.cellHeight;

			float x;
			switch (cellInfo.CellStyle.HorizontalAlignment) {
				case TextAlignmentType.Left:
					x = 1 * sheetLayoutData.FontScale;
					break;
				case TextAlignmentType.Center:
					x = (wt - imgWidth) / 2;
					break;
				case TextAlignmentType.Right:
					x = wt - imgWidth - 1 * sheetLayoutData.FontScale;
					break;
				default:
					x = (wt - imgWidth) / 2;
					break;
			}

			float y;
			switch (cellInfo.CellStyle.VerticalAlignment) {
				case TextAlignmentType.Top:
					y = 1 * sheetLayoutData.FontScale;
					break;
				case TextAlignmentType.Center:
					y = (ht - imgHeight) / 2;
					break;
				case TextAlignmentType.Bottom:
					y = ht - imgHeight - 1 * sheetLayoutData.FontScale;
					break;
				default:
					y = ht - imgHeight - 1 * sheetLayoutData.FontScale;
					break;
			}


			this.pdfCell.imageXOffset = x;
			this.pdfCell.imageYOffset = y;
			this.pdfCell.cellWidth = imgWidth;
			this.pdfCell.cellHeight = imgHeight;
			//图片宽度或高度为0时不作处理
			if (this.pdfCell.cellHeight * this.pdfCell.cellWidth != 0) {
				RectangleF rect;
				if (this.Worksheet.DisplayRightToLeft) {

					rect = new Rectangle(this.PageArea.BoundClip.Width - (this.pdfCell.xOffset + this.pdfCell.imageXOffset) - this.pdfCell.cellWidth + 1,
						this.pdfCell.yOffset + this.pdfCell.imageYOffset,
						this.pdfCell.cellWidth, this.pdfCell.cellHeight);
				}
				else {
					rect = new Rectangle(this.pdfCell.xOffset + this.pdfCell.imageXOffset,
						this.pdfCell.yOffset + this.pdfCell.imageYOffset,
						this.pdfCell.cellWidth, this.pdfCell.cellHeight);
				}

				GarmenixCanvas canvas = new GarmenixCanvas();
				if (this.ImageOptions.ExportDocumentStructure) {
					canvas.ElementInfo = new PageElementInfo(PageElementRoleType.Image, this.sheetIndex);
				}
				// The checkbox picture bytes are chosen by the cell's boolean value.
				GarmenixImage img = new GarmenixImage(new PointF(rect.X, rect.Y), new SizeF(imgWidth, imgHeight), CellCheckboxSimulationUtil.GetCheckboxData(cellInfo.Cell.BoolValue));
				canvas.Add(img);
				this.pdfCell.AddImageCanvas(canvas);

			}
		}

		/// <summary>
		/// The position uses the page scaling, but the size uses getShapeScale's per-axis factors
		/// (s[0] width, s[1] height). IsExportShapeByRender stays true while the shape is drawn and
		/// is reset on every normal exit, including the empty-stream return.
		/// </summary>
		private void WritePicOrChartToGarmenix(ShapeInfo shape, bool IsInTitle) {

			double[] s = this.getShapeScale(shape);

			this.pdfCell.imageXOffset = (float)shape.Left * 
				(float)this.scaling[0];
			this.pdfCell.imageYOffset = (float)shape.Top * 
				(float)this.scaling[1];

			this.pdfCell.cellHeight = (float)shape.Height * (float)s[1];
			this.pdfCell.cellWidth = (float)shape.Width * (float)s[0];

			shape.Shape.IsExportShapeByRender = true;
			//跳过高度和宽度为0的图片对象。
			if (this.pdfCell.cellHeight * this.pdfCell.cellWidth != 0) {
				RectangleF shapeBounds;//图形绘制的区域
				if (this.Worksheet.DisplayRightToLeft) {
					shapeBounds = new Rectangle(this.PageArea.BoundClip.Width - (this.pdfCell.xOffset + this.pdfCell.imageXOffset) - this.pdfCell.cellWidth + 1,
						this.pdfCell.yOffset + this.pdfCell.imageYOffset,
						this.pdfCell.cellWidth, this.pdfCell.cellHeight);
				}
				else {
					shapeBounds = new Rectangle(this.pdfCell.xOffset + this.pdfCell.imageXOffset,
						this.pdfCell.yOffset + this.pdfCell.imageYOffset,
						this.pdfCell.cellWidth, this.pdfCell.cellHeight);
				}

				GarmenixCanvas imageCanvas;
				// A chart is drawn as vector content rather than an image. Its object size is
				// changed temporarily and then restored from a saved copy of the ClientAnchor.
				if (shape.MsoDrawingType ==MsoDrawingType.Chart) {
					imageCanvas = new GarmenixCanvas();
					if (this.ImageOptions.ExportDocumentStructure) {
						imageCanvas.ElementInfo = new PageElementInfo(PageElementRoleType.Chart, this.sheetIndex);
						imageCanvas.ElementInfo.AltText = shape.Shape.AlternativeText;
					}
					GarmenixCanvas tmpCanvas = new GarmenixCanvas();
					Chart chart = ((ChartShape)shape.Shape).Embedded;
					// Zoom is used only when it lies strictly between s[1] and s[0]; otherwise the
					// mean of the two factors is used. For example, with s = (1.2, 0.6): zoom 1.0
					// gives rate 1.0, and zoom 1.5 gives 0.9.
					float rate = 0f;
					float zoom = (float)Worksheet.InnerPageSetup.Zoom / 100;
					if ((zoom > s[1]) && (zoom < s[0])) {
						rate = zoom;
					}
					else {
						rate = ((float)(s[0] + s[1])) / 2;
					}

					//临时更改图表的大小		
					int oldShapeWidth = chart.ChartObject.Width;
					int oldShapHeight = chart.ChartObject.Height;
					//保存图片尺寸发生改变前的ClientAnchor值
					ClientAnchor anchor = new ClientAnchor(chart.ChartObject.SpContainer);
					anchor.Copy(chart.ChartObject.ClientAnchor);
					chart.OriginalWidth = oldShapeWidth;
					chart.OriginalHeight = oldShapHeight;

					// The object is resized by s/rate and the canvas is later scaled by rate, so
					// the net factor per axis is s. For example, width 200, s[0] 1.2 and rate 0.9
					// give 266 * 0.9 ≈ 240.
					chart.ChartObject.Width = (int)(((float)chart.ChartObject.Width) * (s[0] / rate));
					chart.ChartObject.Height = (int)(((float)chart.ChartObject.Height) * (s[1] / rate));
					if (!(GarmenixDocumentVisitor is GdiRenderer)) {
						chart.IsCallByPdf = true;
					}
					GarmenixCanvas chartCanvas = chart.ToGarmenixCanvas(this.Worksheet.InnerPageSetup.BlackAndWhite
						,this.ImageOptions);
					//改回图表的大小
					chart.ChartObject.ClientAnchor.Copy(anchor);


					// The shift below moves shapeBounds itself, so the hyperlink area, the clip
					// and the event-handler bounds all use the shifted rectangle.
					float weight = (float)(chart.ChartArea.Border.WeightPt * rate);
					//以前的代码,如果线条有宽度,最后的画出来的图片会向左向上偏,加了下面的代码后(判断超过一个像素),这种偏差会消除.
					if (chart.ChartArea.Border.WeightPx > 1) {
						shapeBounds.X -= weight / 2;
						shapeBounds.Y -= weight / 2;
					}

					tmpCanvas.Add(chartCanvas);
					// Scale prepends after Translate, so chart coordinates are scaled by rate
					// first and then moved to the shape's top-left corner.
					tmpCanvas.RenderTransform = new System.Drawing.Drawing2D.Matrix();
					tmpCanvas.RenderTransform.Translate(shapeBounds.X,shapeBounds.Y);
					tmpCanvas.RenderTransform.Scale(rate, rate);
					imageCanvas.Add(tmpCanvas);

					//添加区域
					this.AddHyperlink(imageCanvas, shape, shapeBounds);

					// The handler receives a separate EMF rendering, made after the anchor is
					// restored, on a page of the shape's unscaled width and height.
					if (this.ImageOptions.DrawObjectEventHandler != null) {
						MemoryStream msDrawObject = new MemoryStream();
						GarmenixPage page4GdiplusDraw = new GarmenixPage((float)shape.Width, (float)shape.Height);
						page4GdiplusDraw.Add(chart.ToGarmenixCanvas(this.Worksheet.InnerPageSetup.BlackAndWhite,
							this.ImageOptions));
						GarmenixEmfRender por = new GarmenixEmfRender(this.GarmenixDocumentVisitor.TextHandler);
						por.Render(page4GdiplusDraw, msDrawObject);
						por.EndDocument();
						msDrawObject.Seek(0, SeekOrigin.Begin);


						this.ImageOptions.DrawObjectEventHandler.DrawChartOrShape
							(shape.Shape, msDrawObject, shapeBounds);
					}

				}
				else {
					// An empty stream returns early, adding no canvas. The stream is rewound
					// before conversion and around the handler call so that each reader starts at
					// byte 0.
					try {
						MemoryStream msData = this.WriteShapeToStream(shape); //得到图像数据
						if (msData.Length == 0) {
							shape.Shape.IsExportShapeByRender = false;
							return;
						}

						msData.Seek(0, SeekOrigin.Begin);
						imageCanvas = this.ConvertImageToGarmenixCanvas(shape, msData, shapeBounds, s);
						if (this.ImageOptions.ExportDocumentStructure) {
							imageCanvas.ElementInfo = new PageElementInfo(PageElementRoleType.Image, this.sheetIndex);
							imageCanvas.ElementInfo.AltText = shape.Shape.AlternativeText;
						}
						if (this.ImageOptions.DrawObjectEventHandler != null) {
							msData.Seek(0, SeekOrigin.Begin);
							this.ImageOptions.DrawObjectEventHandler.DrawChartOrShape
								(shape.Shape, msData, shapeBounds);
							msData.Seek(0, SeekOrigin.Begin);
						}
					}
					catch (Exception exe) {
						// When the picture cannot be read, only a black outline of the bounds is
						// drawn, with a line width of 0.5 * s[1].
						PalDebugUtil.Debug(exe);// 图像数据读取异常时只绘制一个矩形边框
						imageCanvas = new GarmenixCanvas();
						GarmenixPath outLinePath = GarmenixPath.CreateRectanglePath(shapeBounds);
						outLinePath.Pen = new AsposePen(Color.Black, (float)(0.5 * s[1]));
						imageCanvas.Add(outLinePath);
					}
				}
				// Title shapes get no clip. Other shapes get one in page coordinates (bounds plus
				// PageOrigin), tagged with the shape's index as its z-order.
				if (!IsInTitle) {
					ExcelClip excelClip = new ExcelClip(
					shapeBounds.X + pdfCell.PageOrigin.X,
					shapeBounds.Y + pdfCell.PageOrigin.Y,
					shapeBounds.Width,
					shapeBounds.Height,
					Worksheet.DisplayRightToLeft,
					pdfCell.PageOrigin);

					excelClip.OwnerType = PageElementRoleType.Shape;
					excelClip.OwnerZOrder = shape.Index;
					imageCanvas.ExcelClip = excelClip;
				}


				this.pdfCell.AddImageCanvas(imageCanvas);
			}
			shape.Shape.IsExportShapeByRender = false;
		}

		/// <summary>
		/// A null cell yields false. ContainsValue searches the hyperlink table by value.
		/// </summary>
		private bool IsHyperlinkedCellsContainsCell(Cell destCell) {
			if (destCell == null) {
				return false;
			}
			return this.hyperlinkedCells.ContainsValue(destCell);
		}

		/// <summary>
		/// The index counts every area in the list, including those skipped for another sheet. If
		/// no area contains the cell, 0 is returned, the same as a match in the first area.
		/// </summary>
		private static int InWhichPage(ArrayList pageList, CellInfo cellInfo) {
			int index = -1;
			foreach (PageArea area in pageList) {
				index++;
				if (area.SheetIndex != cellInfo.Cell.InCells.sheet.Index) {		//跳过与SheetName不匹配的Area
					continue;
				}
				if (cellInfo.RowIndex >= area.Area.StartRow && cellInfo.RowIndex <= area.Area.EndRow
					 && cellInfo.ColumnIndex >= area.Area.StartColumn && cellInfo.ColumnIndex <= area.Area.EndColumn)
					return index;
			}
			return 0;
		}

		/// <summary>
		/// For a single-row cell, the cached row height is used unless it is -1. Otherwise the
		/// height is summed over the span. Both values are multiplied by the vertical scaling.
		/// </summary>
		private void WriteCellFormat(CellInfo cellInfo) {

			if (cellInfo.RowSpan == 1 && rowHeightPointCache != -1) {
				pdfCell.cellHeight = rowHeightPointCache * (float)scaling[1];
			}
			else {
				pdfCell.cellHeight = (float)cellInfo.GetSpanHeight(Worksheet, cellInfo.RowIndex,
					PageArea.RowBorderMax, cellInfo.RowSpan) * (float)scaling[1];
			}

			if (cellInfo.RowSpan == 1 && rowHeightPixelCache != -1) {
				pdfCell.cellHeightPixel = rowHeightPixelCache * (float)scaling[1];
			}
			else {
				pdfCell.cellHeightPixel = (float)cellInfo.GetSpanHeightPixel(Worksheet, cellInfo.RowIndex,
					PageArea.RowBorderMax, cellInfo.RowSpan) * (float)scaling[1];
			}

			pdfCell.hAlignment = cellInfo.HAlignment;
			pdfCell.vAlignment = cellInfo.CellStyle.VerticalAlignment;

			//底色
			pdfCell.isBlackWhite = Worksheet.InnerPageSetup.BlackAndWhite || (ImageOptions != null && ImageOptions.NeedBitonal);

			// Returning here leaves the height, alignment and black-and-white flag set, but no
			// background, bookmark, hyperlink or rotation.
			Style style = cellInfo.CellStyle;
			if (style == null)//全部清除格式的单元格
				return;

			Color col = PdfHelper.GetBackGroundColor(style);

			// 填入相应的创建目录项信息到pageCell里面
			AddPdfBookmarkDestination(cellInfo);
			// 添加本地超链接 其地址形式为“sheetIndex_rowIndex_columIndex”
			if (cellInfo.Hyperlink != null) {
				// Cells whose hyperlink is already in hyperlinkedCells are linked to the first
				// cell stored for it. The link covers this cell's current offset and size and is
				// recorded in both local-link maps.
				if ((hyperlinkedCells != null) && hyperlinkedCells.ContainsKey(cellInfo.Hyperlink)) { //同一本Excel表，同一个sheet表
					Cell theFirstCell = (Cell)hyperlinkedCells[cellInfo.Hyperlink];
					if (cellInfo.Cell == null) {//强制装入如果当前的cell为空
						cellInfo.Cell = this.cells.GetCell(cellInfo.RowIndex, cellInfo.ColumnIndex, false);
					}
					mLocalHyperLinkConnect[cellInfo.Cell] = theFirstCell;
					GarmenixHyperlink garmenix = new GarmenixHyperlink(new RectangleF(this.pdfCell.xOffset, this.pdfCell.yOffset, this.pdfCell.cellWidth, this.pdfCell.cellHeight),
						"#"
						 + PalFormatter.IntToStr(cellInfo.Cell.InCells.sheet.Index)
						 + "_"
						 + PalFormatter.IntToStr(cellInfo.Cell.Row)
						 + "_"
						 + PalFormatter.IntToStr(cellInfo.Cell.Column));
					this.localHyperLink[cellInfo.Cell] = garmenix;
					this.pdfCell.page.Add(garmenix);
				}
				else {
					//判断是哪一种超链接    
					int type = cellInfo.Hyperlink.GetLinkType(this.workbook.Worksheets);
					// Link types 0 and 1 both store the address as the target. Any other type
					// leaves the cell unlinked.
					switch (type) {
						case 0: //内部超链
							this.pdfCell.isHyperLink = true;
							this.pdfCell.targetUri = cellInfo.Hyperlink.Address;
							break;
						case 1: //外部超链接
							this.pdfCell.isHyperLink = true;
							this.pdfCell.targetUri = cellInfo.Hyperlink.Address;
							break;
					}
				}

			}
			pdfCell.backGroundColor = col;
			// A RotationAngle of 255 leaves pdfCell.RotationAngle unchanged.
			if (style.RotationAngle != 255) {
				pdfCell.RotationAngle = style.RotationAngle;
			}

		}

		/// <summary>
		/// Only the first chart of the sheet is drawn. It is scaled to fit the content area with
		/// its aspect ratio kept. For example, content 500 x 400 and chart 1000 x 500 give min(0.5,
		/// 0.8) = 0.5, so 500 x 250.
		/// </summary>
		private void WriteChartSheet(Worksheet sheet) {
			this.pdfCell.page = new GarmenixCanvas();
			Chart chart = this.Worksheet.m_Charts[0];
			PageSetup ps = this.Worksheet.m_Charts[0].PageSetup;
			this.pdfCell.cells = this.Worksheet.Cells;
			// Bound and image collection must start before AddImageCanvas, because DrawBoundToPDF
			// and DrawImagesToPDF at the end emit what was collected.
			this.pdfCell.StartCollectBound();
			this.pdfCell.StartCollectImage();

			float scale = 1f;
			this.pdfCell.boundLine = null;
			this.pdfCell.xOffset = 0;//横坐标默认从0开始
			this.pdfCell.yOffset = 0;//纵坐标默认从0开始
			this.pdfCell.imageXOffset = 0;
			this.pdfCell.imageYOffset = 0;
			this.pdfCell.scale = scaling;

			float chartWidth = (float)(chart.ChartObject.WidthPt * this.scaling[0]);
			float chartHeight = (float)(chart.ChartObject.HeightPt * this.scaling[1]);

			scale = (float)Math.Min(contentWidth / chartWidth, contentHeight / chartHeight);


			pdfCell.cellWidth = chartWidth * scale;
			pdfCell.cellHeight = chartHeight * scale;

			//以下为设置PdfCell,Summary,BookMark
			try {
				// A bookmark destination is attempted for the first cell, and any failure is
				// ignored so the chart still renders.
				int rowIndex = 0;
				int columnIndex = 0;
				CellInfo ci = new CellInfo(rowIndex, columnIndex);

				Cell cell = sheet.Cells[rowIndex, columnIndex];
				ci.Cell = cell;
				this.AddPdfBookmarkDestination(ci);
			}
			catch {
			}

			if (pdfCell.cellHeight * pdfCell.cellWidth != 0) {//图片宽度或高度为0时不作处理              
				if (!(this.GarmenixDocumentVisitor is GdiRenderer)) {
					chart.IsCallByPdf = true;
				}

				GarmenixCanvas imageCanvas = new GarmenixCanvas();
				if (this.ImageOptions.ExportDocumentStructure) {
					imageCanvas.ElementInfo = new PageElementInfo(PageElementRoleType.ChartSheet, this.sheetIndex);
				}
				int oldShapeWidth = chart.ChartObject.Width;
				int oldShapHeight = chart.ChartObject.Height;
				//保存图片尺寸发生改变前的ClientAnchor值
				ClientAnchor anchor = new ClientAnchor(chart.ChartObject.SpContainer);
				anchor.Copy(chart.ChartObject.ClientAnchor);
				chart.OriginalWidth = oldShapeWidth;
				chart.OriginalHeight = oldShapHeight;

				// Unlike embedded charts, the object is resized by the full fit scale and no scale
				// transform is applied to the canvas, only a translation.
				chart.ChartObject.Width = (int)(((float)chart.ChartObject.Width) * scale);
				chart.ChartObject.Height = (int)(((float)chart.ChartObject.Height) * scale);
				if (!(this.GarmenixDocumentVisitor is GdiRenderer)) {
					chart.IsCallByPdf = true;
				}
				GarmenixCanvas tmpCanvas = chart.ToGarmenixCanvas(this.Worksheet.InnerPageSetup.BlackAndWhite,
					this.ImageOptions);
				
				//改回图表的大小
				chart.ChartObject.ClientAnchor.Copy(anchor);

				imageCanvas.Add(tmpCanvas);
				imageCanvas.RenderTransform = new System.Drawing.Drawing2D.Matrix();
				imageCanvas.RenderTransform.Translate(pdfCell.xOffset + pdfCell.imageXOffset,
					pdfCell.yOffset + pdfCell.imageYOffset);
				pdfCell.AddImageCanvas(imageCanvas);

			}
			pdfCell.DrawBoundToPDF(false);
			pdfCell.DrawImagesToPDF();
		}



		/// <summary>
		/// If the page area belongs to another sheet, the worksheet and cells are switched to it
		/// first.
		/// </summary>
		public GarmenixCanvas GetPrintAreaCanvas() {
			this.cells = this.Worksheet.Cells;
			PageArea pageArea = this.PageArea;
			if (pageArea.SheetIndex != this.sheetIndex) {
				this.sheetIndex = pageArea.SheetIndex;
				this.Worksheet = this.workbook.Worksheets[this.sheetIndex];
				this.cells = this.Worksheet.Cells;
			}
			scaling = this.sheetLayoutData.Scaling;
			rowBorderStart = pageArea.Area.StartRow;
			rowBorderEnd = pageArea.Area.EndRow;
			columnBorderMin = pageArea.Area.StartColumn;
			rowBorderMin = pageArea.Area.StartRow;

			pageWidthBase = pageArea.PageWidthBase;
			pageHeightBase = pageArea.PageHeightBase;
			shapesList = this.sheetLayoutData.ShapesList;
			mergeAreas = pageArea.MergeAreas;
			// If drawing the chart sheet throws, execution falls through and WriteSection renders
			// the area as ordinary cells.
			if (this.Worksheet.Type == SheetType.Chart) {
				try {
					WriteChartSheet(Worksheet);
					return pdfCell.page;
				}
				catch { }
			}
			CellAreas cellAreas = new CellAreas(this.rowBorderStart, this.columnBorderMin,
				this.rowBorderEnd, pageArea.Area.EndColumn);
			WriteSection(cellAreas, 0, 0);

			return pdfCell.page;
		}

		/// <summary>
		/// The worksheet is always rebound from the page area. columnBorderMin and rowBorderMin
		/// take the minimum with their previous values, so across calls they can only decrease,
		/// whereas the print-area path overwrites them.
		/// </summary>
		public GarmenixCanvas GetWorksheetCanvas() {
			this.cells = this.Worksheet.Cells;
			PageArea pageArea = this.PageArea;
			this.sheetIndex = pageArea.SheetIndex;
			this.Worksheet = this.workbook.Worksheets[this.sheetIndex];
			this.cells = this.Worksheet.Cells;

			this.scaling = this.sheetLayoutData.Scaling;
			this.rowBorderStart = pageArea.Area.StartRow; //此为复制，不是共用
			this.rowBorderEnd = pageArea.Area.EndRow;
			this.columnBorderMin = Math.Min(pageArea.Area.StartColumn, this.columnBorderMin);
			this.rowBorderMin = Math.Min(pageArea.Area.StartRow, this.rowBorderMin);

			this.pageWidthBase = pageArea.PageWidthBase;
			this.pageHeightBase = pageArea.PageHeightBase;
			this.shapesList = this.sheetLayoutData.ShapesList;
			this.mergeAreas = pageArea.MergeAreas;

			//用于当前页内容的输出。
			this.rowBorderStart = pageArea.Area.StartRow;
			this.rowBorderEnd = pageArea.Area.EndRow;
			if (this.Worksheet.Type == SheetType.Chart) {
				try {
					WriteChartSheet(Worksheet);
					return pdfCell.page;
				}
				catch { }
			}
			CellAreas cellAreas = new CellAreas(this.rowBorderStart, pageArea.Area.StartColumn,
				this.rowBorderEnd, pageArea.Area.EndColumn);
			WriteSection(cellAreas, 0, 0);

			return pdfCell.page;
		}

		/// <summary>
		/// 用于转化页面内容为APS20的格式。
		/// </summary>
		/// <returns></returns>
		public GarmenixCanvas GetPageCanvas() {
			// A null or empty print area selects the whole-sheet path.
			string printAreaString = this.Worksheet.InnerPageSetup.PrintArea;
			if (printAreaString != null && printAreaString.Length > 0) {
				return GetPrintAreaCanvas();

			}
			else {
				return this.GetWorksheetCanvas();
			}
		}
	}
}
