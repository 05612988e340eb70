/*
 * Draws a slicer shape with GDI+: an outer box, an optional caption with a separator line, an
 * optional vertical scroll bar, and a grid of rounded item buttons, each labelled with its name
 * cut to fit. Render returns before drawing if the shape is not a slicer or yields no style
 * builder. After that it saves the canvas state and restores it on both exit paths. Layout moves
 * downward through innerY and gridy: the caption pushes the grid down, the grid starts at the view
 * state's TopItemIndex, and drawing stops once a row would begin inside the bottom margin. When
 * the rows overflow the box, a scroll bar is drawn on the right and every item is narrowed to
 * leave room for it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class SlicerItemPainter : ShapeBase
{
    internal SlicerItemPainter(RenderContext context, float x, float y, ShapeOptions2 options)
        : base(context, x, y, (ShapeObject)options)
    {
    }

    /// <summary>
    /// Pens of width 2 or more also call ApplySmoothing with HighQuality on the shared canvas, a
    /// side effect beyond creating the pen.
    /// </summary>
    private LinePen CreatePen(Color color, float size)
    {
        LinePen p = new LinePen(color, size);
        if (size >= 2)
        {
            GraphicsCanvas.ApplySmoothing(SmoothingMode.HighQuality, true);
        }
        return p;
    }

    internal override void Render()
    {
        SlicerStyleBuilder ss = null;
        // ss stays null unless the drawing type is Slicer. CreateStyleBuilder may also return
        // null. Either case ends Render before the canvas state is saved.
        if (RenderContext2.shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Slicer)
            ss = ((Aspose.Cells.Drawing.SlicerShape)RenderContext2.shape).CreateStyleBuilder();
        if (ss == null)
            return;

        GraphicsState state = GraphicsCanvas.Save();
        GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);

        // outer-box
        float x, y, w, h;
        x = RenderContext2.GetBounds().X;
        y = RenderContext2.GetBounds().Y;
        w = ss.ShapeWidth;
        h = ss.ShapeHeight;
        RectangleF outerRectF = new RectangleF(x, y, w, h);
        // Only the width shrinks, by half the width later given to the outer pen; the left, top
        // and bottom edges keep their positions.
        outerRectF.Width -= RenderContext2.GetRightHandle().GetWidth() / 2f;
        GraphicsPath outerPath = new GraphicsPath();
        outerPath.AddRectangle(outerRectF);

        LinePen outerPen = CreatePen(ss.ShapeStyle.Borders[Aspose.Cells.BorderType.LeftBorder].Color, RenderContext2.GetRightHandle().GetWidth());
        GraphicsCanvas.DrawPath(outerPen, outerPath);
        GraphicsCanvas.FillPath(new SolidBrush(ss.ShapeStyle.BackgroundColor), outerPath);

        // dx is the horizontal padding taken from the style. dy is a fixed vertical gap. lintP is
        // a bottom margin that the grid, the scroll bar and the labels all keep clear of.
        float dx = ss.ItemPadding;
        float dy = 5;
        float lintP = 6;
        float innerX = outerRectF.X + dx;
        float innerY = outerRectF.Y + dy;
        // title
        if (!string.IsNullOrEmpty(ss.Caption)) {
            Aspose.Cells.Font cel = ss.HeaderStyle.Font;
            Font font = new System.Drawing.Font(cel.Name, (float)cel.DoubleSize, cel.GetFontStyle());
            string title = ss.Caption;
            SizeF lastSize = GraphicsCanvas.MeasureString3(title, font, 0x7FFFFFFF, StringFormat.GenericTypographic);
            // Caption width budget is the box width minus padding on both sides minus a fixed 68.
            // For example, width 200 with padding 5 leaves 122.
            float tW = outerRectF.Width - 2 * dx - 68;
            string trimmed = title;
            // The caption loses one character per pass and gets the StringTable suffix appended,
            // then is measured again until it fits. If every character goes, the loop stops with
            // the suffix alone, as set on the last pass.
            while (lastSize.Width > tW)
            {
                if (trimmed.Length == 0)
                    break;
                trimmed = trimmed.Substring(0, trimmed.Length - 1);
                title = trimmed + StringTable.GetString(-301428818);
                lastSize = GraphicsCanvas.MeasureString3(title, font, 0x7FFFFFFF, StringFormat.GenericTypographic);
            }
            GraphicsCanvas.DrawString(title, font, new SolidBrush(cel.Color), innerX, innerY);

            // innerY moves below the caption height plus the gap dy. The separator is then drawn
            // at that height with the outer pen across the padded width.
            innerY += lastSize.Height + dy;
            GraphicsCanvas.DrawLine(outerPen, innerX, innerY, outerRectF.Right - dx, innerY);
        }
        // This extra 5 is added whether or not a caption was drawn.
        innerY += 5;

        // items
        float gridx = innerX;
        float gridy = innerY;
        int cc = ss.Items.Count;
        int col = ss.ColumnCount;
        // Row count is the ceiling of items over columns: 10 items in 3 columns gives 3 + 1 = 4
        // rows. A ColumnCount of 0 throws DivideByZeroException here.
        int maxRow = cc / col + (cc % col != 0 ? 1 : 0);
        // corner space
        float spacew = col > 1 ? (outerRectF.Width - dx * 2 - ss.ItemWidth * col) / (col - 1) : 0;
        float step = 3;
        // endy is the bottom of the last row, with rows stacked 3 apart and no gap after the last.
        // scrb becomes true when endy passes the bottom margin.
        float endy = gridy + (ss.ItemHeight + step) * maxRow - step;
        float barW = 18;
        bool scrb = (endy > outerRectF.Bottom - lintP);
        int firstItemIndex = ((Aspose.Cells.Drawing.SlicerShape)RenderContext2.shape).GetViewState().TopItemIndex;
        if (scrb)
        {
            // scroll-bar
            float scrX = outerRectF.Right - barW - dx;
            float innerScrvH = outerRectF.Bottom - innerY - lintP;
            float scrW = 18;
            // Counts whole rows that fit. One step is added to the available height because the
            // last row needs no trailing gap: 100 available with ItemHeight 22 gives 103 / 25 = 4.
            int visibleRows = (int)((outerRectF.Bottom - innerY - lintP + step) / (ss.ItemHeight + step));

            // The arrow area shrinks when two arrow areas plus 2 would not fit in the track: a
            // 30-high track gives 30 / 2 − 1 = 14.
            if (2f * scrW + 2 >= innerScrvH)
            {
                scrW = innerScrvH / 2 - 1;
            }
            if (innerScrvH > 0 && scrX > 0) {
                // box
                GraphicsCanvas.FillRectangle(new System.Drawing.SolidBrush(Color.LightGray), scrX, innerY, barW, innerScrvH);
                // arrow up
                if (scrW > 5)
                {
                    GraphicsPath scrPath = new GraphicsPath();
                    // Chevron size scales with scrW / 18, so a full 18-high arrow area gives arms
                    // of 4. Arrows are skipped when scrW is 5 or less.
                    float rbs = 4 * scrW / 18;
                    float x1 = scrX + barW / 2 - rbs;
                    float y1 = innerY + scrW - 6 * scrW / 18;

                    float x2 = x1 + rbs;
                    float y2 = y1 - rbs;

                    float x3 = x2 + rbs;
                    float y3 = y1;

                    scrPath.AddLine(x1, y1, x2, y2);
                    scrPath.AddLine(x2, y2, x3, y3);

                    // arrow down
                    float arrowY2 = outerRectF.Bottom - lintP - 12 * scrW / 18;
                    y1 = arrowY2;
                    y2 = arrowY2 + rbs;
                    y3 = arrowY2;

                    // StartFigure keeps the down chevron separate, so the path does not draw a
                    // line joining it to the up chevron.
                    scrPath.StartFigure();
                    scrPath.AddLine(x1, y1, x2, y2);
                    scrPath.AddLine(x2, y2, x3, y3);
                    GraphicsCanvas.DrawPath(CreatePen(Color.Black, 1.5f), scrPath);
                }
                // scRatio is the track length between the arrows. The thumb length is scRatio ×
                // visibleRows / maxRow, at least 8. The thumb top follows the first visible row,
                // firstItemIndex / col by integer division. For example, a track of 100 with scrW
                // 18 gives 64; 4 of 8 rows gives a length of 32; item 6 in 3 columns is row 2, so
                // the thumb starts 16 below the up arrow.
                float scRatio = innerScrvH - 2 * scrW;
                float scrlBHLen = (float)Math.Max(8f, scRatio * visibleRows / maxRow);
                float barY = innerY + scrW + scRatio * (firstItemIndex / col) / maxRow;
                // The thumb is drawn only if it fits with both arrows. Otherwise, if the arrows
                // alone fit, a 2-high white strip is drawn just below the up arrow.
                if (scrlBHLen + 2 * scrW < innerScrvH)
                {
                    GraphicsCanvas.FillRectangle(new System.Drawing.SolidBrush(Color.DarkGray), scrX, barY, barW, scrlBHLen);
                }
                else if (2 * scrW < innerScrvH)
                {
                    GraphicsCanvas.FillRectangle(new System.Drawing.SolidBrush(Color.White), scrX, innerY + scrW, barW, 2);
                }
            }
            // A bar whose left edge falls left of the grid start leaves no room for items, so the
            // state is restored and nothing more is drawn.
            if (scrX < gridx)
            {
                GraphicsCanvas.RestoreState(state);
                return;
            }
        }
        // grid
        for (int j = firstItemIndex; j < cc; j++)
        {
            // The loop stops once a row would start at or below the bottom margin.
            if (gridy >= outerRectF.Bottom - lintP)
                break;

            float dw = ss.ItemWidth;
            float dh = ss.ItemHeight;

            // An item with non-positive size is not drawn, but the grid position still advances by
            // its size below.
            if (dw > 0 && dh > 0)
            {
                StyleEntry3 item = (StyleEntry3)ss.Items[j];
                GraphicsPath gpath = new GraphicsPath();
                float cr = 4;
                bool cross = false;
                if (scrb)
                {
                    // Each item gives up an equal share of the bar width plus 6: with 3 columns,
                    // (18 + 6) / 3 = 8. A row that would cross the bottom margin is cut to the
                    // height left, and cross is set.
                    dw = ss.ItemWidth - (barW + 6) / col;
                    if (gridy + dh + lintP > outerRectF.Bottom)
                    {
                        dh = outerRectF.Bottom - gridy - lintP;
                        cross = true;
                    }
                }

                // A cut item is drawn as an open outline: two rounded top corners with sides
                // running down to the cut and no bottom edge. Uncut items get four 4-unit corner
                // arcs and a closed figure.
                if (cross)
                {
                    RectangleF corner = new RectangleF(gridx, gridy, cr, cr);
                    gpath.AddLine(gridx, gridy + dh, gridx, gridy + cr);
                    gpath.AddArc(corner, 180, 90);
                    gpath.AddLine(gridx + cr, gridy, gridx + dw - cr, corner.Y);
                    corner.X = gridx + dw - cr;
                    gpath.AddArc(corner, 270, 90);
                    gpath.AddLine(gridx + dw, gridy + cr, gridx + dw, gridy + dh);
                }
                else
                {
                    RectangleF corner = new RectangleF(gridx, gridy, cr, cr);
                    gpath.AddArc(corner, 180, 90);

                    corner.X = gridx + dw - cr;
                    gpath.AddArc(corner, 270, 90);

                    corner.Y = gridy + dh - cr;
                    gpath.AddArc(corner, 0, 90);

                    corner.X = gridx;
                    gpath.AddArc(corner, 90, 90);
                    gpath.CloseFigure();
                }
                ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), outerPath);
                GraphicsCanvas.FillPath(new System.Drawing.SolidBrush(item.Style.BackgroundColor), gpath);
                if (item.Style.HasBorders)
                {
                    GraphicsCanvas.DrawPath(CreatePen(item.Style.Borders[Aspose.Cells.BorderType.LeftBorder].Color, (float)RenderContext2.GetRightHandle().GetWidth()), gpath);
                }

                Aspose.Cells.Font font = item.Style.Font;
                if (!string.IsNullOrEmpty(item.Name))
                {
                    Font gdiFont = new System.Drawing.Font(font.Name, (float)font.DoubleSize, font.GetFontStyle());
                    StringFormat sf = new StringFormat(StringFormat.GenericTypographic);

                    int prevChars = 0;
                    int allowChars = 0;
                    string prevString = string.Empty;
                    string allowString = string.Empty;
                    float prevWidth = 0;
                    float allowWidth = 0;

                    // The width of this measured StringTable string serves as the per-character
                    // estimate for the label, and its height as the label's line height.
                    SizeF charSize = GraphicsCanvas.MeasureString3(StringTable.GetString(-301457173), gdiFont, 0x7FFFFFFF, sf);

                    //do the loop, end when the string is too long to fit.
                    while (true)
                    {
                        if (!(prevWidth + allowWidth < dw))
                        {
                            if (prevChars + allowChars < item.Name.Length)
                            {
                                prevChars += allowChars;
                                prevString += allowString;
                                prevWidth += allowWidth;
                            }
                            else
                            {
                                prevChars = item.Name.Length;
                                prevString = item.Name;
                                prevWidth += allowWidth;
                            }
                            break;
                        }

                        if (prevChars + allowChars >= item.Name.Length)
                        {
                            prevChars = item.Name.Length;
                            prevString = item.Name;
                            prevWidth += allowWidth;
                            break;
                        }

                        //update the prev chars which are not too long.
                        prevChars += allowChars;
                        allowChars = 0;
                        prevString += allowString;
                        allowString = string.Empty;
                        prevWidth += allowWidth;
                        allowWidth = 0;

                        //find the eligible allow char count, and calculate the new allowString
                        allowChars = (int)((dw - prevWidth) / charSize.Width);
                        if (allowChars == 0)
                            break;

                        // If the estimate covers the rest of the name on the first pass, the whole
                        // name is taken and measured at once. On later passes the chunk is cut to
                        // the characters that remain.
                        if (prevChars != 0 && prevChars + allowChars > item.Name.Length)
                            allowChars = item.Name.Length - prevChars;
                        if (prevChars + allowChars > item.Name.Length)
                        {
                            if (prevChars != 0)
                            {
                                break;
                            }

                            prevChars = item.Name.Length;
                            prevString = item.Name;

                            SizeF sizef = GraphicsCanvas.MeasureString3(prevString, gdiFont, 0x7FFFFFFF, sf);
                            prevWidth = sizef.Width;
                            break;
                        }

                        allowString = item.Name.Substring(prevChars, allowChars);
                        SizeF allowSize = GraphicsCanvas.MeasureString3(allowString, gdiFont, 0x7FFFFFFF, sf);
                        allowWidth = allowSize.Width;
                    }

                    string sFill = prevString;
                    string cc5b = prevString;
                    SizeF fontSize = new SizeF(prevWidth, charSize.Height);
                    // Trims the label one character at a time until its width plus 2 fits inside
                    // dw less both paddings. Each pass appends the StringTable suffix unless sFill
                    // equals one of the three listed strings. Once only the suffix is left, cc5b
                    // becomes the suffix so that later passes shorten it.
                    while (cc5b.Length > 0 && fontSize.Width + 2 > dw - dx * 2)
                    {
                        cc5b = cc5b.Substring(0, cc5b.Length - 1);
                        if (sFill.Length > 0 && sFill != StringTable.GetString(-301356944) && sFill != StringTable.GetString(-301426468) && sFill != StringTable.GetString(-301428818))
                        {
                            sFill = cc5b + StringTable.GetString(-301428818);
                        }
                        else
                        {
                            sFill = cc5b;
                        }
                        if (sFill == StringTable.GetString(-301428818))
                        {
                            cc5b = StringTable.GetString(-301428818);
                        }
                        fontSize = GraphicsCanvas.MeasureString3(sFill, gdiFont, 0x7FFFFFFF, sf);
                    }

                    // The label is centred within the full ItemHeight rather than the cut height
                    // dh, and never placed above the item top. It is drawn only if its top lies
                    // above the bottom margin.
                    float itemY = gridy + Math.Max(0, (ss.ItemHeight - fontSize.Height) / 2);
                    var rest = new RectangleF(gridx + dx, itemY, Math.Max(fontSize.Width, dw), Math.Max(dh - (itemY - gridy), fontSize.Height));
                    if (sFill.Length > 0 && rest.Y < outerRectF.Bottom - lintP)
                        GraphicsCanvas.DrawString(sFill, gdiFont, new System.Drawing.SolidBrush(font.Color), rest);
                    sf.Dispose();
                    gdiFont.Dispose();
                }
            }

            // Rows wrap after every ColumnCount-th item by absolute index j. gridy advances by dh,
            // which is the cut height on a cut row.
            if ((j + 1) % ss.ColumnCount == 0)
            {
                gridx = innerX;
                gridy += dh + step;
            }
            else
                gridx += dw + spacew;
        }
        GraphicsCanvas.RestoreState(state);
    }
}
