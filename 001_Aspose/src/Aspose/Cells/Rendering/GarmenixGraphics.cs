/*
 * Records GDI+-style drawing calls as a tree of canvases, paths, images and text paragraphs,
 * converting page-unit coordinates to points, and later renders that tree into a raster image or
 * an EMF stream. Each drawing method appends a node to mCurrentGarmenixCanvas that carries a clone
 * of the current device transform. The clip setters push a new clip canvas and make it current, so
 * later drawing nests under the clip. SaveImage picks the EMF or raster path; both build a page
 * through DrawToGarmenixPage, which detaches the recorded root tree, and both render it with
 * GdiRenderer onto a graphics object scaled by the requested output resolution.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Collections;
using StringFormat = System.Drawing.StringFormat;
using RectangleF = System.Drawing.RectangleF;
using Rectangle = System.Drawing.Rectangle;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;
using GraphicsUnit = System.Drawing.GraphicsUnit;
using Brush = System.Drawing.Brush;
using Bitmap = System.Drawing.Bitmap;
using Graphics = System.Drawing.Graphics;
using Point = System.Drawing.Point;
using PointF = System.Drawing.PointF;
using SizeF = System.Drawing.SizeF;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Rendering.TrueType;
using Aspose.Cells.PdfFD;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Rendering.Emf;
using Aspose.Cells.Internal;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Implements the base class's drawing, clipping, conversion and saving hooks by building the
    /// canvas tree instead of painting pixels directly.
    /// </summary>
    internal class GarmenixGraphics : AbstractGarmenixGraphcis
    {
        /// <summary>
        /// Taken from the options and used only in PrepareTextparagraph to report font
        /// substitution; when it is null, no warning is sent.
        /// </summary>
        IWarningCallback warningCallback;
        /// <summary>
        /// Smoothing mode and text hint are copied only when the options mark them as set,
        /// otherwise the base defaults remain. The overriding setters also write to
        /// mCurrentGarmenixCanvas, so these assignments need that canvas to exist already.
        /// </summary>
        public GarmenixGraphics(int width, int height, ImageFormat format, ImageOrPrintOptions imageOption,
            Stream SaveStream, ShapeDrawing shapeDrawing, TextHandler textHandler)
            : base(width, height, format, imageOption, SaveStream, shapeDrawing, textHandler)
        {

            if (imageOption != null)
            {
                if (imageOption.IsSmoothingModeBeSet)
                {
                    this.SmoothingMode = imageOption.SmoothingMode;
                }
                if (imageOption.IsTextRenderingHintBeSet)
                {
                    this.TextRenderingHint = imageOption.TextRenderingHint;
                }
                warningCallback = imageOption.WarningCallback;
            }
        }

        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        public override Bitmap GetBitmap()
        {
            Bitmap bitmap = null;
            Graphics newGraphics = null;
            try
            {
                int width = this.mWidth;
                int height = this.mHeight;
                float scaleX = 1f, scaleY = 1f;
                // Output pixels are scaled by the requested resolution over the device DPI,
                // rounded to nearest: mWidth 800, DpiX 96 and HorizontalResolution 192 give scaleX
                // 2 and width 1600. The graphics is scaled by the same factors, so the page drawn
                // in original coordinates fills the larger bitmap.
                if (mImageOption != null && mImageOption.ResolutionBeSet)
                {
                    scaleX = mImageOption.HorizontalResolution / DpiX;
                    scaleY = mImageOption.VerticalResolution / DpiY;
                    width = (int)(width * scaleX + 0.5f);
                    height = (int)(height * scaleY + 0.5f);
                }
                bitmap = new Bitmap(width, height);
                newGraphics = Graphics.FromImage(bitmap);
                // Color.Empty has ARGB 0, so the background starts fully transparent.
                newGraphics.Clear(Color.Empty);
                newGraphics.ScaleTransform(scaleX, scaleY);
                // Consumes the recorded tree; see ToGarmenixCanvas for why this can be done only
                // once.
                GarmenixPage garmenixPage = DrawToGarmenixPage();
                GdiRenderer renderer = new GdiRenderer(this.mTextHandler);
                // EMF+ preference is on only when options exist and ask for it; with no options it
                // is false.
                renderer.IsEmfPlusPrefer = this.mImageOption != null && this.mImageOption.EmfRenderSetting == EmfRenderSetting.EmfPlusPrefer;
                renderer.Render(garmenixPage, newGraphics);
                renderer.EndDocument();
                return bitmap;
            }
            catch
            {
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
                throw;
            }
            finally
            {
                if (newGraphics != null)
                {
                    newGraphics.Dispose();
                }
            }
        }

        /// <summary>
        /// Places encoded image bytes into the tree. The outer canvas carries the device transform,
        /// clip1 moves to the destination origin, and clip2 holds a rectangle clip built from the
        /// source rectangle plus a matrix that maps source points onto the destination size.
        /// </summary>
        public void DrawImage(byte[] imageBytes, RectangleF destRect, RectangleF srcRect,
            GraphicsUnit srcUnit)
        {
            RectangleF srcRectF = new RectangleF(ToPoint(srcRect.X), ToPoint(srcRect.Y), ToPoint(srcRect.Width),
                ToPoint(srcRect.Height));
            RectangleF destRectF = new RectangleF(ToPoint(destRect.X), ToPoint(destRect.Y), ToPoint(destRect.Width),
                ToPoint(destRect.Height));

            // The image is decoded only to read its pixel size. The GarmenixImage keeps the original
            // bytes.
            using (Image myimage = Image.FromStream(new MemoryStream(imageBytes)))
            {
                SizeF pointImageSize = new SizeF(ToPoint(myimage.Width), ToPoint(myimage.Height));
                GarmenixImage garmenixImage = new GarmenixImage(new PointF(0, 0), pointImageSize, imageBytes);

                GarmenixCanvas garmenixCanvas = new GarmenixCanvas();
                garmenixCanvas.RenderTransform = this.mGraphicsDC.Transform.Clone();

                GarmenixCanvas clip1 = new GarmenixCanvas();
                clip1.RenderTransform = new Matrix(1, 0, 0, 1, destRectF.X, destRectF.Y);

                GarmenixCanvas clip2 = new GarmenixCanvas();
                clip2.Clip = GarmenixPath.CreateRectanglePath(srcRectF);
                Matrix m = new Matrix();
                // Scale then Translate use the default prepend order, so points are first shifted
                // by the source origin and then scaled. With source (10,10,20,20) and destination
                // (100,50,40,40), the scale is 2 and image point (30,30) becomes (20,20), then
                // (40,40), then (140,90) after clip1. A zero source width or height gives an
                // infinite factor.
                m.Scale(destRectF.Width / srcRectF.Width, destRectF.Height / srcRectF.Height);
                m.Translate(-srcRectF.X, -srcRectF.Y);
                clip2.RenderTransform = m;

                clip2.Add(garmenixImage);
                clip1.Add(clip2);

                garmenixCanvas.Add(clip1);
                this.mCurrentGarmenixCanvas.Add(garmenixCanvas);
            }
        }


        public override void DrawImage(System.Drawing.Image image, System.Drawing.Rectangle destRect,
                    int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit srcUnit)
        {
            if (image == null) return;
            // Metafiles keep their own data and are cropped through the canvas clip. Raster images
            // are cropped right away into a new bitmap by ReDrawBitmap and then placed over the
            // whole destination rectangle.
            if (image is Metafile)
            {
                RectangleF srcRectF = new RectangleF(ToPoint(srcX), ToPoint(srcY), ToPoint(srcWidth),
                        ToPoint(srcHeight));
                RectangleF destRectF = new RectangleF(ToPoint(destRect.X), ToPoint(destRect.Y), ToPoint(destRect.Width),
                ToPoint(destRect.Height));

                Stream bitmapStream = DumpImage(image);
                SizeF pointImageSize = new SizeF(ToPoint(image.Width), ToPoint(image.Height));
                // ReDrawBitmap leaves its stream positioned at the end after saving, so the
                // position is reset before reading.
                bitmapStream.Position = 0;
                GarmenixImage garmenixImage = GarmenixImage.FromStream(new PointF(0, 0), pointImageSize, bitmapStream);
                bitmapStream.Close();

                GarmenixCanvas p = new GarmenixCanvas();
                p.RenderTransform = this.mGraphicsDC.Transform.Clone();

                GarmenixCanvas clip1 = new GarmenixCanvas();
                clip1.RenderTransform = new Matrix(1, 0, 0, 1, destRectF.X, destRectF.Y);

                GarmenixCanvas clip2 = new GarmenixCanvas();
                clip2.Clip = GarmenixPath.CreateRectanglePath(srcRectF);

                Matrix m = new Matrix();
                m.Scale(destRectF.Width / srcRectF.Width, destRectF.Height / srcRectF.Height);
                m.Translate(-srcRectF.X, -srcRectF.Y);
                clip2.RenderTransform = m;


                clip2.Add(garmenixImage);
                clip1.Add(clip2);

                p.Add(clip1);
                this.mCurrentGarmenixCanvas.Add(p);
            }
            else
            {
                // The crop rectangles stay in source pixels and are not converted to points,
                // because they address the source bitmap directly.
                Stream bitmapStream = ReDrawBitmap(image, new RectangleF(0, 0, srcWidth, srcHeight),
                    new RectangleF(srcX, srcY, srcWidth, srcHeight));
                GarmenixImage garmenixImage = GarmenixImage.FromStream(new PointF(ToPoint(destRect.X), ToPoint(destRect.Y)),
                    new SizeF(ToPoint(destRect.Width), ToPoint(destRect.Height)), bitmapStream);
                bitmapStream.Close();

                GarmenixCanvas p = new GarmenixCanvas();
                p.RenderTransform = this.mGraphicsDC.Transform.Clone();
                p.Add(garmenixImage);
                this.mCurrentGarmenixCanvas.Add(p);
            }
        }


        /// <summary>
        /// Converts the region into a path that carries the current transform. With a null brush
        /// the path is still added, only without a brush.
        /// </summary>
        public override void FillRegion(System.Drawing.Brush brush, System.Drawing.Region region)
        {
            GarmenixPath path = GraphicsPathConverter.ToGarmenixPath(region, this);
            path.RenderTransform = this.mGraphicsDC.Transform.Clone();
            if (brush != null)
            {
                path.Brush = GetBrushClone(brush);
            }
            this.mCurrentGarmenixCanvas.Add(path);
        }

        /// <summary>
        /// Stores the region on the device context, then pushes a clip canvas and makes it current.
        /// Everything drawn afterwards becomes its child, so the clip stays in force until
        /// mCurrentGarmenixCanvas is changed again.
        /// </summary>
        protected override void SetGarmenixClip(System.Drawing.Region region, System.Drawing.Drawing2D.CombineMode combineMode)
        {
            Region r1 = region;
            this.mGraphicsDC.Clip = region;

            GarmenixPath path = GraphicsPathConverter.ToGarmenixPath(r1, this);
            path.RenderTransform = this.mGraphicsDC.Transform.Clone();
            GarmenixCanvas p = new GarmenixCanvas();
            p.Clip = path;
            mCurrentGarmenixCanvas.Add(p);
            mCurrentGarmenixCanvas = p;
        }

        /// <summary>
        /// Works the same way as SetGarmenixClip but takes a path: the device context gets a Region
        /// built from it and the tree gets the converted path as the clip.
        /// </summary>
        public override void SetClip(System.Drawing.Drawing2D.GraphicsPath path, System.Drawing.Drawing2D.CombineMode combineMode)
        {
            this.mGraphicsDC.Clip = new Region(path);
            GarmenixPath apsp = GraphicsPathConverter.ToGarmenixPath(path, this);
            apsp.RenderTransform = this.mGraphicsDC.Transform.Clone();
            GarmenixCanvas p = new GarmenixCanvas();
            p.Clip = apsp;
            this.mCurrentGarmenixCanvas.Add(p);
            this.mCurrentGarmenixCanvas = p;
        }

        /// <summary>
        /// Passes infinite width and height, so there is no layout box: the box counts as zero in
        /// size, no text clip is made, and alignment offsets are measured against a zero-sized box.
        /// isTopLeft chooses how y is anchored.
        /// </summary>
        public void DrawString(string s, System.Drawing.Font font, System.Drawing.Brush brush, PointF point,
            bool isTopLeft)
        {
            this.DrawString(s, font, brush, point.X, point.Y, float.PositiveInfinity, float.PositiveInfinity, null, isTopLeft);
        }

        /// <summary>
        /// The base-class entry point always anchors the text at its top-left.
        /// </summary>
        protected override void DrawString(string s, System.Drawing.Font font, System.Drawing.Brush brush,
            float x, float y, float width, float height, StringFormat format)
        {
            this.DrawString(s, font, brush, x, y, width, height, format, true);
        }

        void DrawString(string s, System.Drawing.Font font, System.Drawing.Brush brush,
            float x, float y, float width, float height, StringFormat format, bool isTopLeft)
        {
            // Empty or null text returns before the null checks, so a null brush or font is
            // accepted when there is nothing to draw.
            if (s == null || s.Length == 0) return;
            if (brush == null)
            {
                throw new ArgumentNullException("brush");
            }
            if (font == null)
            {
                throw new ArgumentNullException("font");
            }

            // Vertical text direction is rejected before any layout is done.
            bool verticalDisplay = (format != null ) && ((format.FormatFlags & StringFormatFlags.DirectionVertical) != 0);
           if (verticalDisplay)
           {
               throw new ArgumentNullException("DrawString in Vertical not supported.");
           }
            
            #region text cell style
            // PrepareTextparagraph fills cellInfo with the alignments that the offset code below
            // reads.
            CellInfo cellInfo = new CellInfo();
            ShapeCellTextParagraphPrintView textParagraph = this.PrepareTextparagraph(cellInfo, s, font, brush, x, y,
                width, height, format);

            #endregion

            #region Move point to actual location
            float displayWidth;
            float displayHeight;
            // Only width is tested for infinity; when it is infinite, height is also treated as
            // zero.
            if (float.IsPositiveInfinity(width)) 
            {
                displayWidth = 0;
                displayHeight = 0;
            }
            else
            {
                displayWidth = ToPoint(width);
                displayHeight = ToPoint(height);
            }         

            float xOffset = 0;
            float yOffset = 0;
            // The offsets place the paragraph inside the box. With displayHeight 100 pt and
            // content height 40, Center gives 30 and Bottom gives 60. When the content is larger
            // than the box, the offsets go negative. With no box, Center shifts the text left by
            // half its width, so it is centred on x.
            if (cellInfo.VAlignment == TextAlignmentType.Center)
            {             
                yOffset = (displayHeight - textParagraph.ContentHeightPt) / 2;
            }
            else if (cellInfo.VAlignment == TextAlignmentType.Bottom)
            {              
                yOffset = displayHeight - textParagraph.ContentHeightPt;
            }
            else if (cellInfo.VAlignment == TextAlignmentType.Top)
            {
                yOffset = 0;
            }

            if (cellInfo.HAlignment == TextAlignmentType.Center)
            {            
                xOffset = (displayWidth - textParagraph.ContentWidthPt) / 2;
            }
            else if (cellInfo.HAlignment == TextAlignmentType.Right)
            {               
                xOffset = displayWidth - textParagraph.ContentWidthPt;
            }
            else if (cellInfo.HAlignment == TextAlignmentType.Left)
            {
                xOffset = 0;
            }
            // x and y are in page units, so they are converted to points before the offsets are
            // added.
            float pointX = ToPoint(x) + xOffset;
            float pointY = ToPoint(y) + yOffset;
            #endregion

            // clipCanvas carries the device transform. drawCanvas holds the paragraph in local
            // coordinates, translated to pointX and baseOffset.
            GarmenixCanvas clipCanvas = new GarmenixCanvas();
            clipCanvas.RenderTransform = this.mGraphicsDC.Transform.Clone();
          
            GarmenixCanvas drawCanvas = new GarmenixCanvas();
            textParagraph.Draw(drawCanvas);
            float baseOffset;
            // With isTopLeft, the vertical translation is pointY plus the whole content height;
            // otherwise it is pointY plus the first line's BaseLine, or just pointY when there are
            // no lines. For example, with pointY 10, content 24 and baseline 18, the result is 34
            // or 28.
            if (isTopLeft)
            {
                baseOffset = pointY + textParagraph.ContentHeightPt;
            }
            else
            {
                baseOffset = pointY;
                if (textParagraph.Lines.Count > 0)
                {
                    baseOffset += ((LineInParagraph)textParagraph.Lines[0]).BaseLine;
                }
            }
            drawCanvas.RenderTransform = new Matrix(1, 0, 0, 1, pointX, baseOffset);

            GarmenixCanvas textClipCanvas = new GarmenixCanvas();
            // Text is clipped to the layout box only when the box has a positive size and NoClip
            // is not set.
            if (displayWidth > 0 && displayHeight > 0 && ((format == null) || ((format.FormatFlags & StringFormatFlags.NoClip) == 0)))
            {
                GarmenixPath textClip = new GarmenixPath(new RectangleF(ToPoint(x), ToPoint(y), displayWidth, displayHeight));
                textClipCanvas.Clip = textClip;
            }
            textClipCanvas.Add(drawCanvas);
            clipCanvas.Add(textClipCanvas);
            this.mCurrentGarmenixCanvas.Add(clipCanvas);

        }
        /// <summary>
        /// Turns a GDI string call into a single-run cell paragraph: it picks a font that can show
        /// the text, builds a cells font from the GDI font and brush, maps StringFormat flags and
        /// alignments onto cellInfo, and asks the factory for a print view.
        /// </summary>
        internal ShapeCellTextParagraphPrintView PrepareTextparagraph(CellInfo cellInfo, string s, System.Drawing.Font font, Brush brush,
 float x, float y, float width, float height, StringFormat format)
        {
            #region font processing
            string fontFaceName = font.Name;


            // The fallback chain is: keep the requested face if the font cache can show the text;
            // otherwise use the text handler's substitute; otherwise take any cached font with
            // this style that covers the text. If none is found, the original name is kept.
            bool isSupport = FontConfigsHelper.GetFontCache().IsFontCanShowText(fontFaceName, font.Style, s);
            //不存在，尝试查找别的字体
            if (!isSupport)
            {
                string subFontName = mTextHandler.GetSubstituteFontName(fontFaceName, font.Style, s);
                if (subFontName == null)
                {
                    TTFont findFont = FontConfigsHelper.GetFontCache().FindFont(font.Style, s);
                    if (findFont != null)
                        fontFaceName = findFont.FamilyName;
                }
                else
                    fontFaceName = subFontName;

                // The warning is raised whenever the first check fails, even if no replacement
                // font was found.
                if (warningCallback != null)
                    warningCallback.Warning(new WarningInfo(ExceptionType.FontSubstitution, RenderingHelper.GetWarningDescription(font)));
            }
            #endregion
            #region text cell style

            // The list starts with one run that holds all of the text with one font, and
            // SeperateFormatRunsBySpace then works on that list.
            ArrayList dataRunList = new ArrayList();
            DataFormatRun drt = new DataFormatRun();
            dataRunList.Add(drt);

            string stxt = s;
            // Removes one space before each newline per match: "a  \n" becomes "a \n".
            stxt = stxt.Replace(" \n", "\n");
            drt.Text = RenderingHelper.ConvertText(stxt);

            

            Aspose.Cells.Font cellsFont = new Aspose.Cells.Font(null, null, true);
            //Set FontName
            cellsFont.SetInternalName(fontFaceName, true, FontSchemeType.None);

            // The size is in points multiplied by SCALE_RATIO; see GetFontSizeInPoint.
            cellsFont.SetOriginSize(GetFontSizeInPoint(font));

            // Only solid brushes give colour; gradient or texture brushes and null fall back to
            // black. Transparency is 1 − A/255, so A 255 gives 0 and A 128 gives about 0.498.
            if (brush != null && brush is SolidBrush)
            {
                Color color = ((SolidBrush)brush).Color;
                cellsFont.Color = Color.FromArgb(color.ToArgb());
                cellsFont.Transparency = 1.0 - color.A / 255.0;

            }
            else
            {
                cellsFont.Color = Color.Black;
            }

            // Each GDI style flag is mapped on its own, so any combination carries over.
            if ((font.Style & System.Drawing.FontStyle.Bold) != 0)
            {
                cellsFont.IsBold = true;
            }
            if ((font.Style & System.Drawing.FontStyle.Italic) != 0)
            {
                cellsFont.IsItalic = true;
            }
            if ((font.Style & System.Drawing.FontStyle.Underline) != 0)
            {

                cellsFont.Underline = FontUnderlineType.Single;
            }
            if ((font.Style & System.Drawing.FontStyle.Strikeout) != 0)
            {
                cellsFont.IsStrikeout = true;
                cellsFont.StrikeType = TextStrikeType.Single;
            }


            drt.Font = cellsFont;

            CellTextParagraph.SeperateFormatRunsBySpace(dataRunList, false);

            #endregion

            #region Cell Style info
            cellInfo.CellStyle = new Aspose.Cells.Style();
            // Wrapping is on only when a format is given and NoWrap is clear; a null format means
            // no wrapping.
            cellInfo.CellStyle.IsTextWrapped = format != null &&
                ((format.FormatFlags & StringFormatFlags.NoWrap) == 0);
            //wrap text
            cellInfo.LineLimit = (format != null) && ((format.FormatFlags & StringFormatFlags.LineLimit) != 0);

            // Right-to-left only swaps the Near/Far mapping below. cellInfo.IsRTL is later set to
            // false, so the paragraph is laid out left-to-right with the alignment already
            // mirrored.
            bool isRTL = (format != null) && ((format.FormatFlags & StringFormatFlags.DirectionRightToLeft) != 0);

            if (format != null)
            {
                //除datarown 中的文本对齐方式
                if (format.Alignment == StringAlignment.Center)
                    cellInfo.HAlignment = TextAlignmentType.Center;
                else if (format.Alignment == StringAlignment.Far)
                {
                    if (isRTL)
                        cellInfo.HAlignment = TextAlignmentType.Left;
                    else
                        cellInfo.HAlignment = TextAlignmentType.Right;
                }
                else if (format.Alignment == StringAlignment.Near)
                {
                    if (isRTL)
                        cellInfo.HAlignment = TextAlignmentType.Right;
                    else
                        cellInfo.HAlignment = TextAlignmentType.Left;
                }

                // Vertical mapping is Center to Center, Far to Bottom and Near to Top.
                if (format.LineAlignment == StringAlignment.Center)
                    cellInfo.VAlignment = TextAlignmentType.Center;
                else
                {
                    if (format.LineAlignment == StringAlignment.Far)
                        cellInfo.VAlignment = TextAlignmentType.Bottom;
                    else if (format.LineAlignment == StringAlignment.Near)
                        cellInfo.VAlignment = TextAlignmentType.Top;

                }
            }
            else
            {
                // With no format, text is aligned to the top-left.
                cellInfo.HAlignment = TextAlignmentType.Left;
                cellInfo.VAlignment = TextAlignmentType.Top;
            }

            cellInfo.DataFormatRuns = dataRunList;
            cellInfo.IsRTL = false;
            #endregion

            double[] scale = new double[2] { 1d, 1d };
            ShapeCellTextParagraphPrintView textParagraph =
                CellTextParagraphFactory.CreateShapePrintView(cellInfo, width, height, 1, scale);
            return textParagraph;

        }

        /// <summary>
        /// Point sizes pass through unchanged. Pixel, Display and World sizes are converted with
        /// DpiX, so 16 px at 96 dpi becomes 12 pt. Any other unit throws, so the starting value of
        /// 10 is never returned. The result is always multiplied by SCALE_RATIO.
        /// </summary>
        float GetFontSizeInPoint(System.Drawing.Font font)
        {
            var fontSize = 10f;
            if (font.Unit == System.Drawing.GraphicsUnit.Point)
                fontSize = font.Size;
            else if (font.Unit == System.Drawing.GraphicsUnit.Display || font.Unit == System.Drawing.GraphicsUnit.Pixel 
                || font.Unit == System.Drawing.GraphicsUnit.World)
            {
                var dpi = DpiX;
                fontSize = (float)ConvertUtilCore.PixelToPoint(font.Size, dpi);
            }
            else
                throw new System.NotSupportedException();

            return fontSize * SCALE_RATIO;
        }

        /// <summary>
        /// Chooses how to encode the image. Metafiles and in-memory bitmaps, which cannot be saved
        /// in their own raw format, go through DumpImage. 32/24-bit images are re-saved in their
        /// own raw format. Other pixel formats, or a Save that throws, fall back to DumpImage.
        /// </summary>
        protected override void AddGarmenixImage(float x, float y, float width, float height, Image image)
        {

            if (image == null) return;
            Stream bitmapStream = null;
            if (image is Metafile)
            {
                bitmapStream = DumpImage(image);
            }
            else
            {
                if (ImageFormat.MemoryBmp.Equals(image.RawFormat))
                    bitmapStream = DumpImage(image);
                else
                {
                    try
                    {
                        if (image.PixelFormat == PixelFormat.Format32bppArgb || image.PixelFormat == PixelFormat.Format32bppRgb ||
                            image.PixelFormat == PixelFormat.Format24bppRgb)
                        {
                            bitmapStream = new MemoryStream();
                            image.Save(bitmapStream, image.RawFormat);
                        }
                        else
                            bitmapStream = DumpImage(image);
                    }
                    catch
                    {
                        bitmapStream = DumpImage(image);
                    }
                }
            }

            GarmenixImage garmenixImage = GarmenixImage.FromStream(new PointF(ToPoint(x), ToPoint(y)),
                new SizeF(ToPoint(width), ToPoint(height)), bitmapStream);
            // This method owns the stream and disposes it as soon as FromStream returns.
            bitmapStream.Dispose();

            GarmenixCanvas p = new GarmenixCanvas();
            p.RenderTransform = this.mGraphicsDC.Transform.Clone();
            p.Add(garmenixImage);
            this.mCurrentGarmenixCanvas.Add(p);
        }
        /// <summary>
        /// Builds a glyph-run node. Origin y is moved from the top down to the baseline by the
        /// ascent plus half of the extra line spacing: with size 10, line spacing 12 and ascent 9,
        /// y grows by 10.
        /// </summary>
        void AddGarmenixGlyphs(String s, System.Drawing.Font font, Brush brush, float x, float y)
        {
            GarmenixGlyphs t = new GarmenixGlyphs();
            t.RenderTransform = this.mGraphicsDC.Transform.Clone();
            t.Text = s;
            t.GlyphsFont = GlyphsFont.FetchFont(font.Name, GetFontSizeInPoint(font), font.Style);
            if (brush is SolidBrush)
            {
                t.Color = Color.FromArgb(((SolidBrush)brush).Color.ToArgb());
            }
            else
            {
                t.Color = Color.Black;
            }

            t.Origin = new PointF(ToPoint(x), ToPoint(y) + (t.GlyphsFont.Ascent + (t.GlyphsFont.LineSpacing - t.GlyphsFont.Size) / 2f));
            mCurrentGarmenixCanvas.Add(t);
        }

        /// <summary>
        /// Converts using PageUnit, not a unit passed in. Document units are 1/300 inch, so 300
        /// becomes 72 pt. Pixel-like units use the given dpi, and unknown units throw.
        /// </summary>
        internal override float ToPoint(float value, float dpi)
        {
            switch (PageUnit)
            {
                case GraphicsUnit.World:
                case GraphicsUnit.Display:
                case GraphicsUnit.Pixel:
                    return (float)ConvertUtilCore.PixelToPoint(value, dpi);
                case GraphicsUnit.Point:
                    return value;
                case GraphicsUnit.Inch:
                    return (float)ConvertUtilCore.InchToPoint(value);
                case GraphicsUnit.Document:
                    return value * 72f / 300f; //document unit = 1/300inch
                case GraphicsUnit.Millimeter:
                    return (float)ConvertUtilCore.MillimeterToPoint(value);
                default:
                    throw new NotSupportedException("Not supported GraphicsUnit: " + PageUnit);
            }
        }

        /// <summary>
        /// Ignores PageUnit and always treats the input as points, so ToPixel(ToPoint(v)) gives
        /// back v only for pixel-like page units.
        /// </summary>
        internal override float ToPixel(float value, float dpi)
        {
            return (float)ConvertUtilCore.PointToPixel(value, dpi);
        }

        /// <summary>
        /// DpiX is used for every value, vertical ones included.
        /// </summary>
        internal override float ToPoint(float value)
        {
            return ToPoint(value, DpiX);
        }

        internal override float ToPixel(float value)
        {
            return ToPixel(value, DpiX);
        }

        #region conversion
        /// <summary>
        /// When a shape drawing is attached, it is rendered into the tree first. The scale is
        /// UnitHelper.DPI over a probe bitmap's resolution: if that constant were 96 and the bitmap
        /// reported 120 dpi, the scale would be 0.8. A zero resolution leaves the scale at 1.
        /// </summary>
        public override GarmenixCanvas ToGarmenixCanvas()
        {
            if (this.mShapeDrawing != null)
            {
                Bitmap bmpForResolution = new Bitmap(1, 1);
                int d = UnitHelper.DPI;
                float scaleX = 1, scaleY = 1;

                if (!CellsHelper.IsBitmapResolutionZero(bmpForResolution))
                {
                    scaleX = d / bmpForResolution.HorizontalResolution;
                    scaleY = d / bmpForResolution.VerticalResolution;
                }

                this.ScaleTransform(scaleX, scaleY);
                bmpForResolution.Dispose();

                // The scaled transform is saved as the root before rendering, so the shape drawing
                // starts from it.
                this.SaveRootTransorm(this.mGraphicsDC.Transform);
                this.mShapeDrawing.Render();
            }
            // The caller takes the whole tree, and both fields are cleared. After this, drawing
            // calls and the SmoothingMode and TextRenderingHint setters have no current canvas.
            GarmenixCanvas apsc = this.mRootGarmenixCanvas;
            this.mCurrentGarmenixCanvas = null;
            this.mRootGarmenixCanvas = null;

            return apsc;
        }

        /// <summary>
        /// The page size is the unscaled pixel size in points, with width from DpiX and height from
        /// DpiY: 960×480 px at 96 dpi gives 720×360 pt. Output resolution is applied later by the
        /// target graphics transform.
        /// </summary>
        GarmenixPage DrawToGarmenixPage()
        {
            float dotWidth = (float)(ConvertUtilCore.PixelToPoint(mWidth, DpiX));
            float dotHeight = (float)(ConvertUtilCore.PixelToPoint(mHeight, DpiY));
            GarmenixPage page = new GarmenixPage(new SizeF(dotWidth, dotHeight));
            page.Add(ToGarmenixCanvas());
            return page;
        }
        #endregion
        #region Save
        /// <summary>
        /// EMF is written as vector records; every other format is rasterised through GetBitmap.
        /// </summary>
        public override void SaveImage()
        {
            if (this.mImageFormat.Equals(ImageFormat.Emf))
            {
                this.SaveToEmfStream();
            }
            else
            {
                this.SaveToBmpStream();
            }
        }

        /// <summary>
        /// JPEG uses the quality option, TIFF goes through the TIFF writer, and every other format
        /// uses Bitmap.Save with the stored format.
        /// </summary>
        void SaveToBmpStream()
        {
            Bitmap myBmp = GetBitmap();

            if (mImageFormat == ImageFormat.Jpeg)
            {
                SaveJpeg(myBmp, mSaveStream);
                myBmp.Dispose();
            }
            else if (mImageFormat == ImageFormat.Tiff)
            {
                SaveTiff(myBmp, mSaveStream);
            }
            else
            {
                myBmp.Save(mSaveStream, mImageFormat);
                myBmp.Dispose();
            }
        }

        /// <summary>
        /// Quality must lie in 0..100 inclusive and is checked before encoding. The options must be
        /// non-null here.
        /// </summary>
        void SaveJpeg(Bitmap bitmap, Stream stream)
        {
            ImageOrPrintOptions options = mImageOption;
            if (options.Quality < 0 || options.Quality > 100)
            {
                throw new ArgumentOutOfRangeException("Quality must be between 0 and 100");
            }
            bitmap.SaveJpeg(stream, options.Quality);
        }

        /// <summary>
        /// Adds the bitmap as one frame through the writer and then disposes the writer.
        /// </summary>
        void SaveTiff(Bitmap bitmap, Stream stream)
        {
            CellsTiffWirter transferTiffWriter = CellsTiffWirter.GetWriter(mImageOption, 0, false, stream);
            transferTiffWriter.AddFrame(bitmap);
            transferTiffWriter.Dispose();
        }

        /// <summary>
        /// Searches the installed GDI+ encoders in order for an exact, case-sensitive MIME match,
        /// and returns null when there is none.
        /// </summary>
        ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            for (int i = 0; i < encoders.Length; i++)
            {
                if (encoders[i].MimeType == mimeType) return encoders[i];
            }
            return null;
        }

        internal static EmfImage InitEmfImage(int widthPixel, int heightPixel,
            int horizontalResolution, int verticalResolution)
        {
            // initialize an MS EMF image using the provided image dimensions (in pixel).
            // take into account the display's DPI resolution.
            Size szLogicalUnits = new Size(271, 203);
            // Each logical dimension is divided by 25.4 and multiplied by the resolution, then
            // rounded: 271 at 96 dpi gives 1024.25, which rounds to 1024.
            Size szMetresPattern = new Size((int)Math.Round(szLogicalUnits.Width / 25.4 * horizontalResolution),
                (int)Math.Round(szLogicalUnits.Height / 25.4 * verticalResolution));

            Rectangle r = new Rectangle(0, 0, widthPixel, heightPixel);

            EmfImage result = new EmfImage(r, szMetresPattern, szLogicalUnits,
                new EmfImageOptions());

            result.setTextAlign(0);

            result.setICMMode(1); // off by default

            result.setROP2(13); // copy pen default (source colour)

            result.setPolyFillMode(1); // alternate default

            result.setStretchBltMode(3);
            return result;
        }
        /// <summary>
        /// Unlike GetBitmap, this path reads the options without a null check and rounds the size
        /// up: mWidth 101 with scale 1.5 gives 152.
        /// </summary>
        private void SaveToEmfStream()
        {
            float scaleX = mImageOption.HorizontalResolution / DpiX;
            float scaleY = mImageOption.VerticalResolution / DpiY;
            int emfWidth = (int)Math.Ceiling(mWidth * scaleX);
            int emfHeight = (int)Math.Ceiling(mHeight * scaleY);
            Rectangle newSize = new Rectangle(0, 0, emfWidth, emfHeight);
            EmfImage emfImage = InitEmfImage(emfWidth, emfHeight, mImageOption.HorizontalResolution,
                mImageOption.VerticalResolution);
            IRendererGraphics emfGraphics = RendererEmfGraphics.FromImage(emfImage, newSize);
            emfGraphics.SmoothingMode = mImageOption.SmoothingMode;
            emfGraphics.TextRenderingHint = mImageOption.TextRenderingHint;
            // Fills the frame with a transparent brush before any scaling, so the whole surface is
            // covered.
            using (SolidBrush clearBrush = new SolidBrush(Color.Empty))
                emfGraphics.FillRectangle(clearBrush, newSize);
            emfGraphics.ScaleTransform(scaleX, scaleY);
            GarmenixPage garmenixPage = DrawToGarmenixPage();
            GdiRenderer renderer = new GdiRenderer(this.mTextHandler);
            renderer.IsEmfPlusPrefer = this.mImageOption.EmfRenderSetting == EmfRenderSetting.EmfPlusPrefer;
            renderer.Render(garmenixPage, emfGraphics);

            emfImage.save(mSaveStream);
            // Rewinds after writing so the caller can read from the start; this needs a seekable
            // stream.
            mSaveStream.Seek(0, SeekOrigin.Begin);
        }



        /// <summary>
        /// For a metafile, first tries its raw data. If that throws, or for any other image, the
        /// image is re-rendered at full size. A raw-data stream starts at position 0, while a
        /// re-rendered one is left at its end.
        /// </summary>
        internal static Stream DumpImage(Image image)
        {
            Stream bitmapStream = null;
            if (image is System.Drawing.Imaging.Metafile)
            {
                try
                {
                    bitmapStream = new MemoryStream(image.ImageData);
                }
                catch
                {
                    bitmapStream = null;
                }
            }
            if (bitmapStream == null)
            {
                bitmapStream = ReDrawBitmap(image, new RectangleF(0, 0, image.Width, image.Height), RectangleF.Empty);
            }
            return bitmapStream;
        }
        /// <summary>
        /// The bitmap size is the truncated destination size, and a zero size makes the Bitmap
        /// constructor throw. An empty source rectangle draws the whole image scaled into the
        /// destination; otherwise only that pixel rectangle is drawn. The caller owns the returned
        /// stream.
        /// </summary>
        internal static Stream ReDrawBitmap(Image image, RectangleF dstRectF, RectangleF srcRectF)
        {
            MemoryStream bitmapStream = new System.IO.MemoryStream();
            Bitmap myBitmap = new Bitmap((int)dstRectF.Width, (int)dstRectF.Height);
            // Copies the source resolution so the new bitmap keeps its physical size, unless that
            // resolution is zero.
            if (!CellsHelper.IsBitmapResolutionZero(image))
            {
                myBitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);
            }

            using (Graphics g = Graphics.FromImage(myBitmap))
            {
                // JPEG has no alpha, so JPEG sources get a white background and are re-encoded as
                // JPEG. Other sources are saved as PNG, which keeps transparency.
                if (image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
                {
                    g.Clear(System.Drawing.Color.White);
                }
                if (srcRectF.IsEmpty)
                {
                    g.DrawImage(image, dstRectF);
                }
                else
                    g.DrawImage(image, dstRectF, srcRectF, System.Drawing.GraphicsUnit.Pixel);
            }
            if (image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
            {
                myBitmap.Save(bitmapStream, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            else
            {
                myBitmap.Save(bitmapStream, System.Drawing.Imaging.ImageFormat.Png);
            }
            myBitmap.Dispose();
            return bitmapStream;
        }
        #endregion
        #region DrawingOption
        /// <summary>
        /// A forced value always applies; otherwise a mode set explicitly in the options wins. The
        /// options must be non-null.
        /// </summary>
        public override void SetSmoothingMode(SmoothingMode smoothingMode, bool force)
        {
            if (force || !mImageOption.IsSmoothingModeBeSet)
            {
                this.SmoothingMode = smoothingMode;
            }

        }

        public override void SetTextRenderingHint(TextRenderingHint textRenderingHint, bool force)
        {
            if (force || !mImageOption.IsTextRenderingHintBeSet)
            {
                this.TextRenderingHint = textRenderingHint;
            }
        }

        /// <summary>
        /// The setter also writes the value onto the current canvas, so the recorded tree carries
        /// it from that node down. It throws if there is no current canvas.
        /// </summary>
        public override SmoothingMode SmoothingMode
        {
            get
            {
                return base.SmoothingMode;
            }
            set
            {
                base.SmoothingMode = value;
                this.mCurrentGarmenixCanvas.SmoothingMode = value;
            }
        }

        /// <summary>
        /// Like SmoothingMode, this mirrors the hint onto the current canvas node.
        /// </summary>
        public override TextRenderingHint TextRenderingHint
        {
            get
            {
                return base.TextRenderingHint;
            }
            set
            {
                base.TextRenderingHint = value;
                this.mCurrentGarmenixCanvas.TextRenderingHint = value;

            }
        }
        #endregion
    }
}
