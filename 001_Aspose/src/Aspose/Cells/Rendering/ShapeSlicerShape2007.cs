/*
 * Renders a slicer as a framed box. It fills and outlines the frame, optionally draws a caption
 * shortened with an ellipsis and a separator line under it, then lays the slicer items out as a
 * grid of small rounded buttons, each with its own fill, optional border and fitted caption. When
 * the rows don't fit below the caption, a scroll bar is painted at the right, with its thumb
 * placed from the slicer's starting item, and the items are narrowed to leave room for it.
 * Graphics state is saved before any drawing and restored on both returns that follow, so
 * smoothing changes made by CreatPen stay local.
 */
using System;
using Aspose.Cells.Drawing;
using System.Drawing.Drawing2D;
using DG = System.Drawing;
using Aspose.Cells.Slicers;
using System.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.Internal.Rendering;
using System.Linq;

namespace Aspose.Cells.Rendering
{
    internal class ShapeSlicerShape2007 : BaseShape
    {
        internal ShapeSlicerShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)

        {
        }

        /// <summary>
        /// Besides building the pen, this switches the shared graphics to high-quality smoothing
        /// for weights of 2 or more. That setting lasts until DrawShapeGraph restores its saved
        /// state, so it also applies to everything drawn afterwards.
        /// </summary>
        GarmenixPen CreatPen(DG.Color color, float weight)
        {
            GarmenixPen pen = new GarmenixPen(color, weight);
            // A weight of 0.75 keeps the anti-aliasing set by DrawShapeGraph, while 2.25 replaces
            // it.
            if (weight >= 2)
            {
                _graphics.SetSmoothingMode(DG.Drawing2D.SmoothingMode.HighQuality);
            }
            return pen;
        }
        internal override void DrawShapeGraph()
        {
            // Without slicer data nothing is drawn and the graphics state is left untouched.
            var data = _shape.SourceShape.SlicerShapeData;
            if (data == null)
            {
                return;
            }

            GraphicsState gstate = _graphics.Save();
            _graphics.SetSmoothingMode(DG.Drawing2D.SmoothingMode.AntiAlias);

            // The position comes from the shape's actual rectangle, but the size comes from the
            // slicer data's pixel dimensions.
            RectangleF rect = new RectangleF(_shape.ActualRect.X, _shape.ActualRect.Y, data.RectWidthPx, data.RectHeightPx);
            // A stroke is centred on its path, so half the line weight is taken off the width to
            // keep the right edge of the border inside; a weight of 2 trims 1 pixel.
            rect.Width -= _shape.Line.Weight / 2;
            GraphicsPath path = new GraphicsPath();


            path.AddRectangle(rect);
            // The frame's left-border colour is used for both the frame outline and the caption
            // separator.
            GarmenixPen pen = CreatPen(data.RectStyle.Borders[BorderType.LeftBorder].Color, _shape.Line.Weight);
            _graphics.FillPath(new SolidBrush(data.RectStyle.BackgroundColor), path);

            _graphics.DrawPath(pen, path);

            float marginx = data.ColumnMarginPx;
            // top is the gap above the caption and again between the caption and the separator.
            // textTopMargin is the space kept free at the frame's bottom, and no item row may
            // start inside it.
            float top = 5;
            float textTopMargin = 6;

            float x = rect.X + marginx;
            float y = rect.Y + top;
            if (data.showCaption)
            {
                var font = data.CaptionStyle.Font;
                DG.Font newFont = new DG.Font(font.Name, (float)font.DoubleSize, font.GetFontStyle());
                string captionStr = data.Caption;
                // GenericTypographic measures without the default padding, so widths compare
                // directly with the space available.
                SizeF captionSize = _graphics.MeasureString(captionStr, newFont, int.MaxValue, StringFormat.GenericTypographic);
                // The caption may use the frame width less both column margins and a further 68
                // pixels.
                float captionWidth = rect.Width - marginx * 2 - 68;
                string tempStr = captionStr;
                // Drops one character per pass and appends "..." until the result fits, so
                // "Regions" becomes "Region..." and then "Regio...". Once every character is gone
                // the caption is "..." even if that still doesn't fit.
                while (captionSize.Width > captionWidth)
                {
                    if (tempStr.Length == 0)
                    {
                        break;
                    }
                    tempStr = tempStr.Substring(0, tempStr.Length - 1);
                    captionStr = tempStr + "...";
                    captionSize = _graphics.MeasureString(captionStr, newFont, int.MaxValue, StringFormat.GenericTypographic);
                }
                _graphics.DrawString(captionStr, newFont, new SolidBrush(font.Color), x, y);

                y += captionSize.Height + top;

                //绘制title下方分隔线
                _graphics.DrawLine(pen, x, y, rect.Right - marginx, y);
            }
            // Items start 5 pixels below the separator, or 5 below the top gap when there is no
            // caption.
            y += 5;
            float lx = x;
            float ly = y;
            int itemCount = data.items.Count;
            int columnCount = data.ColumnCount;
            // The row count rounds up: 7 items in 3 columns give 2 full rows plus 1 partial row,
            // so 3.
            int tableNRow = itemCount / columnCount + ((itemCount % columnCount == 0) ? 0 : 1);
            // Width left after the margins and all column widths is shared among the gaps between
            // columns. For example, width 200, margin 10 and three columns of 55 give (200 - 20 -
            // 165) / 2 = 7.5. A single column has no gap.
            float columnMarginW = columnCount > 1 ? (rect.Width - marginx * 2 - data.ColumnWidthPx * columnCount) / (columnCount - 1) : 0;

            float columnMarginH = 3.0f;
            // This is the bottom of the last row, with no gap after it: starting at 40 with rows
            // of 26 and three rows gives 40 + 29 × 3 - 3 = 124.
            float bottomy = ly + (data.ColumnHeightPx + columnMarginH) * tableNRow - columnMarginH;
            float scrollBarWidth = 18;
            bool showScrollBar = bottomy > rect.Bottom - textTopMargin;
            // Index of the first item to draw; items before it are treated as scrolled out of
            // view.
            var startItem = (_shape.SourceShape as Aspose.Cells.Drawing.SlicerShape).Slicer.StartItem;

            if (showScrollBar)
            {
                //绘制滑动条
                float sx = rect.Right - scrollBarWidth - marginx;
                // sy is the height of the scroll track, from the top of the item area down to the
                // bottom margin; it is not a coordinate.
                float sy = rect.Bottom - y - textTopMargin;
                float height = 18f;
                // Counts the rows that fit in the track, with one gap per row: a track of 84 with
                // rows of 26 gives (84 + 3) / 29 = 3.
                int rawsCountY = (int)((rect.Bottom - y - textTopMargin + columnMarginH) / (data.ColumnHeightPx + columnMarginH));
                // Two full arrow buttons plus 2 pixels must fit in the track; a track of 30
                // shrinks each button to 30 / 2 - 1 = 14.
                if (2 * height + 2 >= sy)
                {
                    height = sy / 2 - 1;
                }

                if (sy > 0 && sx > 0)
                {
                    _graphics.FillRectangle(new SolidBrush(DG.Color.LightGray), sx, y, scrollBarWidth, sy);
                    // Chevrons are drawn only when the buttons are taller than 5 pixels. Their
                    // sizes scale with height / 18, so a full 18-pixel button gives chevron arms 4
                    // pixels wide.
                    if (height > 5)
                    {
                        GraphicsPath path1 = new GraphicsPath();
                        float pointW = 4 * height / 18;
                        float pointX1 = sx + scrollBarWidth / 2 - pointW;
                        float pointY1 = y + height - 6 * height / 18;
                        float pointX2 = pointX1 + pointW;
                        float pointY2 = pointY1 - pointW;
                        float pointX3 = pointX2 + pointW;

                        path1.AddLine(pointX1, pointY1, pointX2, pointY2);
                        path1.AddLine(pointX2, pointY2, pointX3, pointY1);

                        float pointY4 = rect.Bottom - textTopMargin - 12 * height / 18;
                        float pointY5 = pointY4 + pointW;
                        // Starting a new figure keeps the up and down chevrons from being joined
                        // by a line.
                        path1.StartFigure();
                        path1.AddLine(pointX1, pointY4, pointX2, pointY5);
                        path1.AddLine(pointX2, pointY5, pointX3, pointY4);
                        // A weight of 1.5 stays under 2, so CreatPen leaves smoothing unchanged
                        // here.
                        _graphics.DrawPath(CreatPen(DG.Color.Black, 1.5f), path1);
                    }

                    float grayHeight = sy - height * 2;
                    // Thumb length follows the share of rows that are visible, with a minimum of 8
                    // pixels: a gray area of 60 showing 3 of 6 rows gives 30.
                    float scollBarHeight = (float)Math.Max(8, grayHeight * rawsCountY / tableNRow);

                    // startItem / columnCount is integer division and gives the first visible row.
                    // Item 7 with 3 columns is row 2, so with 60 pixels over 6 rows the thumb
                    // starts 20 pixels below the top button.
                    float grayY = y + height + grayHeight * (startItem / columnCount) / tableNRow;
                    // The thumb is painted only when it fits between the buttons. Otherwise, if
                    // the buttons themselves fit, a 2-pixel white strip is painted under the top
                    // button instead.
                    if (scollBarHeight + 2 * height < sy)
                    {

                        _graphics.FillRectangle(new SolidBrush(DG.Color.DarkGray), sx, grayY, scrollBarWidth, scollBarHeight);
                    }
                    else if (2 * height < sy)
                    {
                        _graphics.FillRectangle(new SolidBrush(DG.Color.White), sx, y + height, scrollBarWidth, 2);

                    }
                }

                // When the scroll bar starts left of the first item column there is no room for
                // items, so the state is restored and drawing stops.
                if (sx < lx)
                {
                    //说明没有空间绘制切片器了。
                    _graphics.Restore(gstate);
                    return;
                }
            }
            // Row breaks use the absolute index i, so a startItem that isn't a multiple of
            // columnCount ends the first drawn row early.
            for (var i = startItem; i < itemCount; i++)
            {
                if (ly >= rect.Bottom - textTopMargin)
                {
                    break;
                }
                var itemWidth = data.ColumnWidthPx;
                var itemHeight = data.ColumnHeightPx;

                // Items with no width or height are not drawn, but the layout still moves past
                // them.
                if (itemWidth > 0 && itemHeight > 0)
                {
                    var item = (SlicerShapeDataItem)data.items[i];
                    GraphicsPath path2 = new GraphicsPath();
                    bool specialCase = false;
                    if (showScrollBar)
                    {
                        // Each item gives up an equal share of the scroll bar width plus 6, so a
                        // row loses 24 pixels in total, or 8 per item with 3 columns.
                        itemWidth -= (scrollBarWidth + 6) / data.ColumnCount;
                        // An item that would run into the bottom margin is cut to end there and
                        // drawn as an open outline.
                        if (ly + itemHeight + textTopMargin > rect.Bottom)
                        {
                            itemHeight = rect.Bottom - ly - textTopMargin;
                            specialCase = true;
                        }
                    }

                    float minW = 4;
                    if (specialCase)
                    {
                        // The cut item's outline runs up the left side, rounds the two top corners
                        // and runs down the right side, leaving the bottom edge open.
                        RectangleF rectf = new RectangleF(lx, ly, minW, minW);
                        path2.AddLine(lx, ly + itemHeight, lx, ly + minW);
                        path2.AddArc(rectf, 180, 90);
                        //添加线
                        path2.AddLine(lx + minW, ly, lx + itemWidth - minW, rectf.Y);
                        rectf.X = lx + itemWidth - minW;
                        path2.AddArc(rectf, 270, 90);
                        path2.AddLine(lx + itemWidth, ly + minW, lx + itemWidth, ly + itemHeight);
                    }
                    else
                    {
                        // Uncut items are rounded rectangles made of four 90-degree arcs in 4 × 4
                        // boxes, one per corner, which the path joins and closes.
                        RectangleF rectf1 = new RectangleF(lx, ly, minW, minW);
                        path2.AddArc(rectf1, 180, 90);
                        rectf1.X = lx + itemWidth - minW;
                        path2.AddArc(rectf1, 270, 90);
                        rectf1.Y = ly + itemHeight - minW;
                        path2.AddArc(rectf1, 0, 90);
                        rectf1.X = lx;
                        path2.AddArc(rectf1, 90, 90);
                        path2.CloseFigure();
                    }

                    var brush = UtilShape2007.GetFillBrush(_shape.Fill, path);
                    using (SolidBrush itemBrush = new SolidBrush(item.ItemStyle.BackgroundColor))
                    {
                        _graphics.FillPath(itemBrush, path2);
                    }
                    // Borders are drawn only for styles that have them, using the left-border
                    // colour and the shape's line weight.
                    if (item.ItemStyle.HasBorders)
                    {
                        _graphics.DrawPath(CreatPen(item.ItemStyle.Borders[BorderType.LeftBorder].Color, (float)_shape.Line.Weight), path2);
                    }
                    path2.Dispose();
                    brush.Dispose();
                    float boundW = 1;
                    var font1 = item.ItemStyle.Font;
                    if (!string.IsNullOrEmpty(item.ItemCaption))
                    {
                        DG.Font itemFont = new DG.Font(font1.Name, (float)font1.DoubleSize, font1.GetFontStyle());
                        StringFormat fmt = new StringFormat(StringFormat.GenericTypographic);
                        int distance = 0;
                        int position = 0;
                        string strX = "";
                        string strPosition = "";
                        //每次显示的长度
                        float sizeW = 0;
                        float sizeWall = 0;
                        // The width of "H" serves as an average character width, used to guess how
                        // many characters to take per step.
                        SizeF sizeF = _graphics.MeasureString("H", itemFont, int.MaxValue, fmt);
                        // Builds strX chunk by chunk. Each pass guesses how many more characters
                        // fit in the remaining width, measures that chunk, and commits it on the
                        // next pass. The loop ends when the guess allows no whole character, the
                        // text runs out, or a measured chunk overflows; an overflowing chunk is
                        // still committed, and the trim loop below shortens it. With width 60, an
                        // "H" 8 wide and the caption "Category A", the guesses are 7, then 1, then
                        // 0, leaving "Category".
                        while (true)
                        {
                            if (sizeWall + sizeW < itemWidth)
                            {
                                if (distance + position < item.ItemCaption.Length)
                                {
                                    distance += position;
                                    position = 0;
                                    strX += strPosition;
                                    strPosition = "";
                                    sizeWall += sizeW;
                                    sizeW = 0;
                                    position = (int)((itemWidth - sizeWall) / sizeF.Width);
                                    if (position == 0)
                                        break;
                                    //最后一个字符了，不能再增加了
                                    if (distance + position > item.ItemCaption.Length)
                                    {
                                        // If even the first guess runs past the end of the
                                        // caption, the whole caption is taken and measured; a
                                        // later overrun keeps only the chunks already committed.
                                        if (distance == 0)//如果是从头至尾，1个字符都不显示，则显示完整的字串
                                        {
                                            distance = item.ItemCaption.Length;
                                            strX = item.ItemCaption;
                                            sizeWall = _graphics.MeasureString(strX, itemFont, int.MaxValue, fmt).Width;
                                        }
                                        break;
                                    }
                                    strPosition = item.ItemCaption.Substring(distance, position);
                                    sizeW = _graphics.MeasureString(strPosition, itemFont, int.MaxValue, fmt).Width;
                                }
                                else
                                {
                                    // A chunk that ends exactly at the end of the caption means
                                    // the whole caption is taken.
                                    distance = item.ItemCaption.Length;
                                    strX = item.ItemCaption;
                                    sizeWall += sizeW;
                                    break;
                                }
                            }
                            else
                            {
                                //最后一个字符显示半截了。
                                if (distance + position < item.ItemCaption.Length)
                                {
                                    distance += position;
                                    strX += strPosition;
                                    sizeWall += sizeW;
                                }
                                else
                                {
                                    distance = item.ItemCaption.Length;
                                    strX = item.ItemCaption;
                                    sizeWall += sizeW;
                                }
                                break;
                            }
                        }
                        string str = strX;
                        string str2 = strX;
                        boundW = 1;
                        // The width starts from the measured sum of the chunks and the height from
                        // "H".
                        SizeF temp = new SizeF(sizeWall, sizeF.Height);
                        // Removes one character at a time from str2 while the text, plus boundW on
                        // each side, is wider than the item minus both margins, and shows str2
                        // followed by "...". Once str2 is empty the ellipsis itself shrinks
                        // through "..", "." to nothing.
                        while (str2.Length > 0 && temp.Width + boundW * 2 > itemWidth - marginx * 2)
                        {
                            str2 = str2.Substring(0, str2.Length - 1);

                            if (str.Length > 0 && str != "." && str != ".." && str != "...")//截短了
                            {
                                str = str2 + "...";
                            }
                            else
                                str = str2;
                            if (str == "...")
                            {
                                str2 = "...";
                            }
                            temp = _graphics.MeasureString(str, itemFont, int.MaxValue, fmt);
                        }

                        // The text is centred in the full row height, not the clipped one: a row
                        // of 26 with text 14 high places the text 6 pixels below the item top.
                        float fy = ly + Math.Max(0, (data.ColumnHeightPx - temp.Height) / 2f);
                        // The text rectangle's width and height never fall below the measured text
                        // size.
                        RectangleF strRect = new RectangleF(lx + marginx, fy, Math.Max(temp.Width, itemWidth), Math.Max(itemHeight - (fy - ly), temp.Height));
                        if (str.Length > 0 && strRect.Y < rect.Bottom - textTopMargin)
                        {
                            using (SolidBrush textBrush = new SolidBrush(font1.Color))
                            {
                                _graphics.DrawString(str, itemFont, textBrush, strRect);
                            }
                        }
                        itemFont.Dispose();
                        fmt.Dispose();
                    }
                }

                //到最后一个了，换行
                if ((i + 1) % data.ColumnCount == 0)
                {
                    // After the last column of a row, x returns to the first column and y drops by
                    // the item height (the clipped height when the item was cut) plus the 3-pixel
                    // row gap.
                    lx = x;
                    ly += itemHeight + columnMarginH;
                }
                else
                {
                    // Otherwise the next column starts after this item's width (narrowed when the
                    // scroll bar is shown) plus the shared column gap.
                    lx += itemWidth + columnMarginW;
                }
            }
            _graphics.Restore(gstate);
        }
    }
}
