/*
 * Renders worksheet cells and drawing shapes into the page's node tree. Cell text overflow is
 * handled first: FillTextToRightCell and FitTextToLeftCells widen a cell's column span into
 * neighbouring cells, depending on the text-cross mode and on whether those neighbours hold
 * content. WriteCell then either draws the whole cell or only one border edge. Every cell path
 * goes through the shared pdfCell field: WriteCellFormat fills it, and the later steps read and
 * overwrite its offsets, size, colour, rotation and cellInfo, so the order of calls matters.
 * Shapes are drawn under ChartDrawingLock into nested canvases with scale transforms, links,
 * attachments and a clip before being handed to pdfCell, and WriteShapeToStream produces image
 * streams for charts and pictures.
 */
using System;
using System.Collections;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Graphics;
using Aspose.Cells.Metafile;
using Aspose.Cells.PdfFD;
using Aspose.Cells.Rendering;
using Aspose.Cells.Utility;
using Aspose.Cells.Internal.Hifo;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Svg;
using Aspose.Cells.Internal.Zbox;
using Aspose.Cells.Internal.Zebra;
using Aspose.Cells.MsoDrawing;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Diagnostics;

namespace Aspose.Cells.Rendering
{
    internal partial class GarmenixExcelPage : GarmenixCompositeNode
    {
        #region FillText
        /// <summary>
        /// Called once per right neighbour: returns true to stop the overflow and false when the
        /// neighbour was absorbed. leftLength is the remaining overflow width in scaled points and
        /// shrinks by each absorbed column; colIndx advances so the caller moves past the absorbed
        /// column. Example at scale 1: leftLength 30 and a 20-point neighbour give span+1 and
        /// leftLength 10 (false); another 20-point neighbour gives leftLength -10, still absorbed
        /// (false); the next call returns true.
        /// </summary>
        internal bool FillTextToRightCell(CellInfo cellInfo, CellInfo rightCell, ref float leftLength, ref int colIndx, ArrayList cellInfos)
        {
            if (ImageOptions.TextCrossType == TextCrossType.StrictInCell)
            {
                return true;
            }
            //Here, if the value is empty or the spaces are null, we should also keep cross the next column.
            if (!PdfHelper.IsCross(ImageOptions.TextCrossType) && GetColumnWidthPixel(rightCell.ColumnIndex) != 0) {
                // In the non-cross modes, a visible neighbour blocks overflow when it has a value,
                // is merged, or has a non-null value type with format runs; a zero-width (hidden)
                // column never blocks.
                if ((rightCell.HasValue || rightCell.IsMerged) || (rightCell.ValueType != CellValueType.IsNull && rightCell.DataFormatRuns != null)) {
                    return true;
                }
            }

            // The test comes before the subtraction, so the column that drives leftLength below
            // zero is still absorbed and only the following call stops.
            if (leftLength >= 0) {
                cellInfo.RightColumnSpan++;
                colIndx += 1;
                leftLength -= (float)(GetColumnWidthPoint(rightCell.ColumnIndex) * scaling[0]);
                // In CrossOverride the neighbour loses its format runs so its own text is not
                // drawn under the overflowing text.
                if (ImageOptions.TextCrossType == TextCrossType.CrossOverride)
                    rightCell.DataFormatRuns = null;

                // Absorbed neighbours are collected here; FitTextToLeftCells later walks the same
                // list backwards.
                cellInfos.Add(rightCell);
                return false;
            } else return true;

        }

        /// <summary>
        /// Left-side counterpart of FillTextToRightCell: it walks back through cellInfos and counts
        /// how far the text may spill left. Strict mode, an empty list, a numeric cell value or a
        /// non-positive leftLength leave LeftColumnSpan unchanged.
        /// </summary>
        private void FitTextToLeftCells(ArrayList cellInfos, CellInfo cellInfo, float leftLength)
        {
            if (ImageOptions.TextCrossType == TextCrossType.StrictInCell)
            {
                return;
            }
            if (cellInfos.Count == 0 || (cellInfo.Cell != null && cellInfo.Cell.CellData.IsNumericValue()))
                return;

            double leftWidth = leftLength;
            if (leftWidth <= 0) return;

            bool cross = PdfHelper.IsCross(ImageOptions.TextCrossType);

            int count = 0;

            int i = 0;
            // The scan starts at the second-to-last entry, so the last entry is never examined,
            // and it keeps going while leftWidth is still non-negative, so, as on the right side,
            // the column that makes it negative is still counted.
            for (i = cellInfos.Count - 2; i >= 0 && leftWidth >= 0; i--)
            {
                CellInfo info = (PdfFD.CellInfo)cellInfos[i];

                // Entries at or right of the cell's own column are skipped, so only columns to its
                // left can be counted.
                if (info.ColumnIndex >= cellInfo.ColumnIndex)
                    continue;

                // Outside the cross modes, a left neighbour with text runs or a merge ends the
                // spill at that point.
                if (!cross && ((info.DataFormatRuns != null) || info.IsMerged))
                    break;

                leftWidth -= GetColumnWidthPoint(info.ColumnIndex) * scaling[0];
                // count is overwritten on each pass and holds the column distance of the farthest
                // column reached; the distance is negative, for example column 3 seen from column
                // 5 gives -2.
                count = info.ColumnIndex - cellInfo.ColumnIndex;
                //if we don't use this code,the procedure will change the text alignment to left
                if (ImageOptions.TextCrossType == TextCrossType.CrossOverride) {
                    info.DataFormatRuns = null;
                }
            }

            cellInfo.LeftColumnSpan = count;
        }

        /// <summary>
        /// Picks what to draw for a cell part; any value other than the two border parts falls back
        /// to drawing the whole cell.
        /// </summary>
        private void WriteCell(CellInfo cellInfo, CellPart cellPart)
        {
            switch (cellPart)
            {
                case CellPart.TopBorder:
                    WriteCellTopBorder(cellInfo);
                    break;
                case CellPart.BottomBorder:
                    WriteCellBottomBorder(cellInfo);
                    break;
                case CellPart.Whole:
                    WriteWholeCell(cellInfo);
                    break;
                default:
                    WriteWholeCell(cellInfo);
                    break;
            }
        }

        /// <summary>
        /// Layers are drawn in a fixed order (fill, bounds, conditional formatting, embedded
        /// picture, checkbox, text, rotated-background patches), so each later layer paints over
        /// the earlier ones. A zero cellHeight after WriteCellFormat ends the method before
        /// anything is drawn.
        /// </summary>
        private void WriteWholeCell(CellInfo cellInfo)
        {
            // The visitor must be set before WriteCellFormat so the formatted cell draws to the
            // current output.
            pdfCell.Visitor = GarmenixDocumentVisitor;

            WriteCellFormat(cellInfo);

            pdfCell.cellInfo = cellInfo;

            if (pdfCell.cellHeight == 0)
                return;

            pdfCell.DrawBackground();
            pdfCell.AddBound(rowHeightPointCache);
            pdfCell.DrawConditionFormatting();

            // Deal with pictures on the background of each cell first.
            if (cellInfo.Cell != null && cellInfo.Cell.EmbeddedImage != null)
            {
                WritePicInCellToGarmenix(cellInfo);
            }

            // A checkbox is drawn only for boolean values whose style asks for it, and it is drawn
            // in addition to any text.
            if (cellInfo.ValueType == CellValueType.IsBool && cellInfo.CellStyle.IsCheckBox)
            {
                WriteCellCheckbox(cellInfo);
            }

            if (cellInfo.HasValue && cellInfo.DataFormatRuns != null)
            {
                pdfCell.cellInfo = cellInfo;
                // The draw-object handler sees pdfCell before DrawCell paints the text, with
                // cellInfo already set to this cell.
                if (ImageOptions.DrawObjectEventHandler != null)
                {
                    ImageOptions.DrawObjectEventHandler.Draw(pdfCell);
                }
                pdfCell.DrawCell(ImageOptions.IsOptimized);
            }
            pdfCell.boundLine = null;    //critical：avoid draw gridline when create Dataformatrun

            // Runs last because it overwrites pdfCell's rotation, offset, width, colour and
            // cellInfo while it fills the slanted areas next to rotated text.
            DrawCellBackgroundWithRotation(cellInfo);
        }

        /// <summary>
        /// Fills the areas that rotated text leaves next to a cell, choosing one of three cases by
        /// the angle held in pdfCell: unrotated or vertical, rising (0 to 90), or falling (below
        /// 0). Each polygon is drawn with pdfCell's rotation set to 0, so the fill itself is not
        /// rotated.
        /// </summary>
        private void DrawCellBackgroundWithRotation(CellInfo cellInfo)
        {
            System.Drawing.PointF[] points = null;
            float curAngle = pdfCell.RotationAngle; //First, we keep the value of Cell Rotation
            float curAngleRad = (float)Internal.Rendering.MathUtil.DegreesToRadians(curAngle);

            CellInfo leftCell = cellInfo.LeftCell;
            CellInfo rightCell = cellInfo.RightCell;


            float width = (float)GetColumnWidthPoint(cellInfo.ColumnIndex) * (float)scaling[0];
            float height = pdfCell.cellHeight;

            // Together with the cell's own scaled width this gives the geometry the polygons are
            // built on: xOffset + width is treated as the cell's right edge.
            float xOffset = (float)GetColumnWidthPoint(0, cellInfo.ColumnIndex) * (float)scaling[0] - width;
            float yOffset = pdfCell.yOffset;

            float leftBorderWidth = BounderHelper.LineThick(cellInfo.CellStyle.Borders[BorderType.LeftBorder]);
            float rightBorderWidth = BounderHelper.LineThick(cellInfo.CellStyle.Borders[BorderType.RightBorder]);


            // Cells with no rotation, vertical text or no right to rotate only extend their
            // right-border strip across following neighbours whose text rises at 0 to 90 degrees
            // and that have a fill.
            if ((curAngle == 0 || curAngle == 90) || !IsCellCanRotate(cellInfo))
            {
                // Nothing is drawn when this cell has no background colour.
                if (this.pdfCell.backGroundColor != System.Drawing.Color.Empty)
                {
                    if (rightCell != null)
                    {
                        System.Drawing.PointF topLeft = new PointF(xOffset + width - rightBorderWidth, yOffset);
                        System.Drawing.PointF bottomLeft = new PointF(topLeft.X, topLeft.Y + height);
                        System.Drawing.PointF bottomRight = new PointF(bottomLeft.X + rightBorderWidth, bottomLeft.Y);
                        System.Drawing.PointF topRight = new PointF(bottomRight.X, topLeft.Y);
                        int rAngle = rightCell.CellStyle.RotationAngle;
                        float rAngleRad = (float)Internal.Rendering.MathUtil.DegreesToRadians(rAngle);

                        pdfCell.RotationAngle = 0;
                        
                        while (rightCell != null && 
                            rightCell.Cell != null && 
                            IsCellCanRotate(rightCell) &&
                            rightCell.CellStyle.RotationAngle > 0 && rightCell.CellStyle.RotationAngle < 90 &&
                            rightCell.CellStyle.Pattern != BackgroundType.None &&
                            PdfHelper.GetBackGroundColor(rightCell.CellStyle) != System.Drawing.Color.Empty)
                        {
                            // Each neighbour widens the polygon by its scaled column width plus
                            // one right-border width.
                            bottomRight.X += (float)GetColumnWidthPoint(rightCell.ColumnIndex) * (float)scaling[0] + rightBorderWidth;
                            topRight.X = bottomRight.X;
                            rAngleRad = (float)Internal.Rendering.MathUtil.DegreesToRadians(rightCell.CellStyle.RotationAngle);
                            // a is the rise of the neighbour's slant over the polygon's run.
                            // Example: run 20 at 45 degrees gives a = 20; with a height of 15 the
                            // rise reaches the top, so bottomRight collapses onto topRight and the
                            // quadrilateral becomes a triangle.
                            float a = (float)((bottomRight.X - topLeft.X) * System.Math.Tan(rAngleRad));
                            if (a >= height)
                            {
                                bottomRight = topRight;
                            }
                            points = new PointF[] { topLeft, bottomLeft, bottomRight, topRight };

                            // pdfCell's offset and width are moved to the polygon's bounds before
                            // it is filled.
                            pdfCell.xOffset = topLeft.X;
                            pdfCell.cellWidth = bottomRight.X - topLeft.X;
                            pdfCell.DrawBackground(GarmenixPath.FromPolyLine(points, true));

                            // The next polygon starts one point plus a border width left of this
                            // one's right edge, so the neighbouring fills overlap.
                            topLeft.X = bottomRight.X - rightBorderWidth - 1;
                            bottomLeft.X = topLeft.X;
                            bottomLeft.Y = bottomRight.Y;
                            rightCell = rightCell.RightCell;
                        }
                    }
                }
            }
            else if (curAngle > 0 && curAngle < 90)
            {
                // width_v is the horizontal run of the slant over the full cell height; for
                // example, a height of 20 at 45 degrees gives a run of 20.
                float height_h = (float)(width * System.Math.Tan(curAngleRad));
                float width_v = (float)(height / System.Math.Tan(curAngleRad));

                // The triangle is anchored at the cell's right edge: bottomLeft sits at its bottom
                // and topLeft moves right by the slant's run.
                System.Drawing.PointF topLeft = new PointF(xOffset + width, yOffset);
                System.Drawing.PointF bottomLeft = new PointF(topLeft.X, topLeft.Y + height);
                System.Drawing.PointF topRight = new PointF(topLeft.X, topLeft.Y);

                topLeft.X += width_v;

                // When the right neighbour can rotate, its own angle sets the far corner. If its
                // rise at 0 to 90 degrees falls short of this cell's slant, the method returns
                // without drawing. A rotatable neighbour outside that range leaves topRight on the
                // edge.
                if (rightCell != null && IsCellCanRotate(rightCell))
                {
                    int dAngle = rightCell.CellStyle.RotationAngle;
                    float drRad = (float)Internal.Rendering.MathUtil.DegreesToRadians(dAngle);

                    if (dAngle > 0 && dAngle < 90)
                    {                        
                        float f = (float)(height / System.Math.Tan(drRad));
                        if (topLeft.X + f < xOffset + width_v)
                            return;
                        else topRight.X += f;
                    }
                }
                else topRight.X += width_v;

                points = new PointF[] { topLeft, bottomLeft, topRight };

                pdfCell.RotationAngle = 0;
                pdfCell.DrawBackground(GarmenixPath.FromPolyLine(points, true));
            }
            else if (curAngle < 0)
            {
                if (rightCell == null || rightCell.Cell == null)
                {
                    return;
                }
                int rAngle = rightCell.CellStyle.RotationAngle;
                float rAngleRad = (float)Internal.Rendering.MathUtil.DegreesToRadians(rAngle);

                while (rightCell != null && rightCell.Cell != null &&
                    rightCell.RightCell != null && rightCell.CellStyle.RotationAngle < 0 &&
                    IsCellCanRotate(rightCell) &&
                    rightCell.CellStyle.Pattern != BackgroundType.None &&
                    PdfHelper.GetBackGroundColor(rightCell.CellStyle) != System.Drawing.Color.Empty)
                {
                    rightCell = rightCell.RightCell;
                }
                rAngle = rightCell.CellStyle.RotationAngle;
                // The cell where the walk stopped is painted only if it is unrotated, vertical or
                // not rotatable, and only when it has its own fill colour.
                if (rAngle == 0 || rAngle == 90 || !IsCellCanRotate(rightCell))
                {
                    System.Drawing.Color rColoro = PdfHelper.GetBackGroundColor(rightCell.CellStyle);
                    if (rColoro != System.Drawing.Color.Empty)
                    {
                        
                        float height_hr = (float)(width * System.Math.Tan(curAngleRad));
                        float width_vr = (float)(height / System.Math.Tan(curAngleRad));

                        System.Drawing.PointF topLeft = new PointF(xOffset, yOffset);
                        System.Drawing.PointF bottomLeft = new PointF(topLeft.X, topLeft.Y + height);
                        // topRight sits at the bottom and bottomRight at the top, spanning the
                        // cell width plus both border widths.
                        System.Drawing.PointF topRight = new PointF(bottomLeft.X + width + rightBorderWidth + leftBorderWidth, bottomLeft.Y);
                        System.Drawing.PointF bottomRight = new PointF(topRight.X, topLeft.Y);

                        //Triangle size issue: when the length of the rotated column is greater than the actual width of the cell, the height needs to be recalculated.
                        if (System.Math.Abs(height_hr) < height)
                            bottomLeft.Y += height_hr;
                        else if (System.Math.Abs(width_vr) < width)
                        {
                            //when the height_hr indeed bigger than height ,the length of  removal of arc triangle is left sideline of cell minus arc triangle.
                            topLeft.X += width - (float)System.Math.Abs(width_vr);
                            // The slant is too long for the cell height, so the lower-left corner
                            // collapses onto topLeft and the shape becomes a triangle.
                            bottomLeft = topLeft;
                        }
                           

                        // Example: a width of 40 at -30 degrees gives height_hr of about -23.1;
                        // with a height of 30 its size is under 30, so bottomLeft moves up by
                        // 23.1.
                        points = new PointF[] { topLeft, bottomLeft, topRight, bottomRight };

                        pdfCell.RotationAngle = 0;
                        // This polygon is painted as the neighbour, using its cellInfo and colour,
                        // not this cell's.
                        pdfCell.cellInfo = rightCell;
                        pdfCell.xOffset = topLeft.X;
                        pdfCell.cellWidth = topRight.X - topLeft.X;
                        pdfCell.backGroundColor = rColoro;
                        pdfCell.DrawBackground(GarmenixPath.FromPolyLine(points, true));
                    }                        
                }

                // The second triangle uses the immediate neighbour again, which the early return
                // proved non-null. It is drawn in this cell's colour only when the neighbour falls
                // more steeply or rises. Example: at -30 degrees, a neighbour at -45 draws and one
                // at -15 does not.
                rightCell = cellInfo.RightCell;
                rAngle = rightCell.CellStyle.RotationAngle;
                if ((rAngle < 0 && rAngle < curAngle) ||  (rAngle > 0))
                {
                    rAngleRad = (float)Internal.Rendering.MathUtil.DegreesToRadians(rAngle);
                    // For negative angles the tangents are negative, so topLeft moves left; for a
                    // rising neighbour width_vrR is positive and topRight moves right.
                    float width_vr = (float)(height / System.Math.Tan(curAngleRad));
                    float width_vrR = (float)(height / System.Math.Tan(rAngleRad));

                    System.Drawing.PointF topLeft = new PointF(xOffset + width - rightBorderWidth - leftBorderWidth - 1, yOffset);
                    System.Drawing.PointF bottomLeft = new PointF(topLeft.X + rightBorderWidth + 1, topLeft.Y + height);
                    System.Drawing.PointF topRight = new PointF(bottomLeft.X, topLeft.Y);

                    topLeft.X += width_vr;
                    topRight.X += width_vrR;

                    points = new PointF[] { topLeft, bottomLeft, topRight };

                    pdfCell.RotationAngle = 0;
                    pdfCell.cellInfo = cellInfo;
                    pdfCell.backGroundColor = PdfHelper.GetBackGroundColor(cellInfo.CellStyle);
                    pdfCell.DrawBackground(GarmenixPath.FromPolyLine(points, true));
                }
            }
        }

        /// <summary>
        /// Variant that works from pdfCell's current offset and size instead of recomputing column
        /// positions. It acts only when the cell itself can rotate, and it looks at the left
        /// neighbour for rising angles and at the right neighbour for angles between -90 and 0.
        /// </summary>
        private void DrawCellBackgroundWithRotation_Old(CellInfo cellInfo)
        {
            if (this.IsCellCanRotate(cellInfo))
            {         
                float curAngle = pdfCell.RotationAngle; //First, we keep the value of Cell Rotation
                float curAngleRad = (float)Internal.Rendering.MathUtil.DegreesToRadians(curAngle);

                CellInfo leftCell = cellInfo.LeftCell;
                CellInfo rightCell = cellInfo.RightCell;

                float width = pdfCell.cellWidth;
                float height = pdfCell.cellHeight;

                if (curAngle > 0 && curAngle < 90)
                {
                    System.Drawing.PointF[] points = null;

                    System.Drawing.PointF topLeft = new PointF(pdfCell.xOffset, pdfCell.yOffset);
                    System.Drawing.PointF bottomLeft = new PointF(topLeft.X, topLeft.Y + height);
                    System.Drawing.PointF topRight = new PointF(topLeft.X + width + BounderHelper.LineThick(cellInfo.CellStyle.Borders[BorderType.LeftBorder]), topLeft.Y);

                    float width_h = (float)(width * System.Math.Tan(curAngleRad)); 

                    if (leftCell != null && IsCellCanRotate(leftCell))
                    {
                        int lAngle = leftCell.CellStyle.RotationAngle;
                        float lRAngle = (float)Internal.Rendering.MathUtil.DegreesToRadians(lAngle);
                        bool hasStartPointOnLeft = true;

                        if (lAngle > 0 && lAngle < 90)
                        {
                            // A left neighbour that rises more steeply leaves a triangle between
                            // the two slants, whose corners come from each angle's run over the
                            // cell height.
                            if (lAngle > curAngle)
                            {
                                topRight.X = topLeft.X + (float)(height / System.Math.Tan(curAngleRad));
                                topLeft.X += (float)(height / System.Math.Tan(lRAngle));
                                points = new PointF[] { topLeft, bottomLeft, topRight };
                            }
                            else
                            {
                                // The neighbour's value width is projected onto its slant; if the
                                // rise exceeds the cell height the method returns with nothing
                                // drawn, otherwise nothing is painted on the left.
                                float columnValueWidth = (float)(leftCell.CellValueWidth * System.Math.Tan(lRAngle));
                                if (columnValueWidth > height)//value overlapped, don't handle case which has max over 2 cell
                                    return;
                                else
                                {
                                    hasStartPointOnLeft = false;
                                }
                            }
                        }
                        else
                        {
                            // An unrotated left neighbour gets a quadrilateral when the slant's
                            // rise over the width stays below the height, and a triangle over the
                            // slant's run when it does not.
                            if (width_h < pdfCell.cellHeight)
                            {
                                System.Drawing.PointF bottomRight = new PointF(topRight.X, bottomLeft.Y - width_h);
                                points = new PointF[] { topLeft, bottomLeft, bottomRight, topRight };
                            }
                            else 
                            {
                                float width_v = (float)(pdfCell.cellHeight / System.Math.Tan(curAngleRad));
                                System.Drawing.PointF rightPoint = new PointF(topLeft.X + width_v, topLeft.Y);
                                points = new PointF[] { topLeft, bottomLeft, rightPoint };
                            }
                        }

                        // The fill is painted as the left neighbour, using its cellInfo and
                        // colour.
                        if (hasStartPointOnLeft)
                        {
                            pdfCell.cellInfo = leftCell;
                            pdfCell.backGroundColor = PdfHelper.GetBackGroundColor(leftCell.CellStyle);
                            pdfCell.RotationAngle = 0;                       
                            pdfCell.DrawBackground(GarmenixPath.FromPolyLine(points, true));
                        }
                        curAngle = lAngle;
                        curAngleRad = (float)Internal.Rendering.MathUtil.DegreesToRadians(curAngle);
                        width += leftCell.CellValueWidth;
                        leftCell = leftCell.LeftCell;
                    }
                }
                else if (curAngle > -90 && curAngle < 0)
                {
                    // The right neighbour is used only if it is in the same row and has a style;
                    // its colour becomes pdfCell's background.
                    if (rightCell != null && rightCell.RowIndex == cellInfo.RowIndex && rightCell.CellStyle != null)
                    {
                        pdfCell.cellInfo = rightCell;
                         pdfCell.backGroundColor = PdfHelper.GetBackGroundColor(rightCell.CellStyle);

                        System.Drawing.PointF[] points = null;
                        System.Drawing.PointF topLeft = new PointF(pdfCell.xOffset + pdfCell.cellWidth + BounderHelper.LineThick(cellInfo.CellStyle.Borders[BorderType.RightBorder]), pdfCell.yOffset);
                        System.Drawing.PointF bottomLeft = new PointF(topLeft.X, topLeft.Y + pdfCell.cellHeight);
                        System.Drawing.PointF bottomRight = new PointF(topLeft.X - pdfCell.cellWidth, topLeft.Y);

                        // The tangent of a negative angle is negative, so the sign flip turns the
                        // rise into a positive length.
                        float width_h = -(float)(pdfCell.cellWidth * System.Math.Tan(curAngleRad));

                        if (width_h < pdfCell.cellHeight)
                        {
                            System.Drawing.PointF topRight = new PointF(bottomRight.X, bottomLeft.Y - width_h);
                            points = new PointF[] { topLeft, bottomLeft,topRight, bottomRight };
                        }
                        else
                        {
                            float height_v = (float)(pdfCell.cellHeight / System.Math.Tan(curAngleRad)); 
                            System.Drawing.PointF rightPoint = new PointF(topLeft.X + height_v, topLeft.Y);
                            points = new PointF[] { topLeft, bottomLeft, rightPoint };
                        }

                        pdfCell.RotationAngle = 0;
                        pdfCell.DrawBackground(GarmenixPath.FromPolyLine(points, true));
                    }
                }
            }
        }

        /// <summary>
        /// Cells that fail this test are treated as unrotated by the background routines.
        /// </summary>
        private bool IsCellCanRotate(CellInfo cellInfo)
        {
            //Text rotation is only for cells with values
            return (cellInfo.HasBorder && !cellInfo.IsMerged && cellInfo.HasValue);
        }

        /// <summary>
        /// Draws only the top border line of a cell. Cell and Hyperlink are cleared on the passed
        /// CellInfo before formatting, so no value or link is rendered, and these fields stay
        /// cleared afterwards.
        /// </summary>
        private void WriteCellTopBorder(CellInfo cellInfo)
        {
            pdfCell.Visitor = GarmenixDocumentVisitor;
            
            cellInfo.Cell = null;
            cellInfo.Hyperlink = null;
            WriteCellFormat(cellInfo);
            pdfCell.cellInfo = cellInfo;

            if (pdfCell.cellHeight == 0)
            {
                return;
            }

            if (cellInfo.CellStyle != null) {
                if (cellInfo.CellStyle.Borders != null) {
                    Border border = cellInfo.CellStyle.Borders[BorderType.TopBorder];
                    if (border != null && border.LineStyle != CellBorderType.None) {
                        // A fresh Style carrying only the top border's line style and colour
                        // replaces the cell's style, so AddBound outlines just that edge. Without
                        // a top border, AddBound is not called at all.
                        Style newStyle = new Style();
                        Border newBorder = newStyle.Borders[BorderType.TopBorder];
                        newBorder.LineStyle = border.LineStyle;
                        newBorder.Color = border.Color;
                        cellInfo.CellStyle = newStyle;
                        pdfCell.AddBound(rowHeightPointCache);
                    }
                }
            }
            pdfCell.boundLine = null;   //critical：avoid draw gridline
        }

        /// <summary>
        /// Mirror of WriteCellTopBorder for the bottom edge: it clears the value and link, then
        /// draws only a bottom line when the style has one.
        /// </summary>
        private void WriteCellBottomBorder(CellInfo cellInfo)
        {
            pdfCell.Visitor = GarmenixDocumentVisitor;

            cellInfo.Cell = null;
            cellInfo.Hyperlink = null;
            WriteCellFormat(cellInfo);
            pdfCell.cellInfo = cellInfo;

            if (pdfCell.cellHeight == 0)
            {
                return;
            }

            if (cellInfo.CellStyle != null) {
                if (cellInfo.CellStyle.Borders != null) {
                    Border border = cellInfo.CellStyle.Borders[BorderType.BottomBorder];
                    if (border != null && border.LineStyle != CellBorderType.None) {
                        Style newStyle = new Style();
                        Border newBorder = newStyle.Borders[BorderType.BottomBorder];
                        newBorder.LineStyle = border.LineStyle;
                        newBorder.Color = border.Color;
                        cellInfo.CellStyle = newStyle;
                        pdfCell.AddBound(rowHeightPointCache);
                    }
                }
            }
            pdfCell.boundLine = null;
        }
        #endregion

        #region PrepareShape

        /// <summary>
        /// All shape drawing is serialised on ChartDrawingLock. Pictures and charts without an
        /// ActiveX control take the chart/picture path; every other shape takes the generic shape
        /// path. A CellsException is rethrown unchanged, and any other exception is wrapped with
        /// type Chart or Shape. With IgnoreError set, the error is only logged and the shape is
        /// skipped.
        /// </summary>
        private void WriteShape(ShapeInfo shapeInfo, bool isInTitle)
        {
            lock (ChartDrawingLock)
            {
                MsoDrawingType msoDrawingType = shapeInfo.MsoDrawingType;
                if ((msoDrawingType == MsoDrawingType.Picture || msoDrawingType == MsoDrawingType.Chart) && shapeInfo.Shape.ActiveXControl == null)
                {
                    try
                    {
                        WritePicOrChartToGarmenix(shapeInfo, isInTitle);
                    }
                    catch (CellsException e)
                    {
                        PalDebugUtil.Debug(e);
                        if (!ImageOptions.IgnoreError) throw;
                    }
                    catch (Exception e)
                    {
                        PalDebugUtil.Debug(e);
                        if (!ImageOptions.IgnoreError) throw new CellsException(ExceptionType.Chart, "Chart/Picture to image Error!");
                    }
                }
                else
                {
                    try
                    {
                        WriteShapeToGarmenix(shapeInfo, isInTitle);
                    }
                    catch (CellsException e)
                    {
                        PalDebugUtil.Debug(e);
                        if (!ImageOptions.IgnoreError) throw;
                    }
                    catch (Exception e)
                    {
                        PalDebugUtil.Debug(e);
                        if (!ImageOptions.IgnoreError) throw new CellsException(ExceptionType.Shape, "Shape to image Error!");
                    }
                }
            }
        }

        /// <summary>
        /// Shape geometry comes from ActualRect in pixels and is converted to points with 72/dpiX;
        /// for example, 96 pixels at 96 dpi become 72 points. Width and height are floored at 1
        /// before the conversion.
        /// </summary>
        private void WriteShapeToGarmenix(ShapeInfo shapeInfo, bool isInTitle)
        {
            double[] shapeScale = getShapeScale(shapeInfo);
            RectangleF actualRect = shapeInfo.Shape.ActualRect;

            pdfCell.imageXOffset = (float)(actualRect.Left * scaling[0]) * 72 / dpiX;
            pdfCell.imageYOffset = (float)(actualRect.Top * scaling[1]) * 72 / dpiX;
            pdfCell.cellWidth = Math.Max((float)(actualRect.Width * shapeScale[0]), 1) * 72 / dpiX;
            pdfCell.cellHeight = Math.Max((float)(actualRect.Height * shapeScale[1]), 1) * 72 / dpiX;

            // The shape's BackClientAnchor is captured here and written back at the end, so the
            // shape leaves this method with the anchor it came in with, including when nothing is
            // drawn.
            ClientAnchor backCA = shapeInfo.Shape.BackClientAnchor;
            shapeInfo.Shape.IsExportShapeByRender = true;
            // IsCallByPdf is set for every visitor other than GdiRenderer.
            if (!(GarmenixDocumentVisitor is GdiRenderer))
            {
                shapeInfo.Shape.IsCallByPdf = true;
            }

            // A zero size either in pdfCell or in ActualRect skips drawing, but the anchor is
            // still restored.
            if (pdfCell.cellHeight * pdfCell.cellWidth != 0)
            {
                if (shapeInfo.Shape.ActualRect.Height * shapeInfo.Shape.ActualRect.Width > 0)
                {
                    RectangleF destRect;
                    // Zoom is applied with source canvas here
                    if (this.Worksheet.DisplayRightToLeft)
                    {
                        // Right-to-left sheets mirror x: the shape's right edge is measured from
                        // the page clip width, plus one point.
                        destRect = new RectangleF(
                          (float)(PageArea.BoundClip.Width - (pdfCell.xOffset + pdfCell.imageXOffset) - pdfCell.cellWidth + 1),
                          (float)(pdfCell.yOffset + pdfCell.imageYOffset),
                          (float)(actualRect.Width * shapeScale[0] * 72 / dpiX), (float)(actualRect.Height * shapeScale[1] * 72 / dpiX));
                    }
                    else
                    {
                        destRect = new RectangleF(
                          (float)(pdfCell.xOffset + pdfCell.imageXOffset), (float)(pdfCell.yOffset + pdfCell.imageYOffset),
                          (float)(actualRect.Width * shapeScale[0] * 72 / dpiX), (float)(actualRect.Height * shapeScale[1] * 72 / dpiX));
                    }

                    // The outer canvas carries structure info, the link, the attachment and the
                    // clip; the inner scaleCanvas carries the drawing and its transform.
                    GarmenixCanvas canvas = new GarmenixCanvas();
                    if (ImageOptions.ExportDocumentStructure)
                    {
                        canvas.ElementInfo = new PageElementInfo(PageElementRoleType.Shape, sheetIndex);
                        canvas.ElementInfo.AltText = shapeInfo.Shape.AlternativeText;
                    }

                    GarmenixCanvas scaleCanvas = new GarmenixCanvas();

                    // Getting Image for the Shape
                    GarmenixCanvas sourceCanvas = ShapeDrawingUtil.ToGarmenixCanvas(shapeInfo.Shape, sheetLayoutData.FontScale, ImageOptions);

                    if (sourceCanvas != null)
                        scaleCanvas.Add(sourceCanvas);

                    // Matrix.Translate and then Scale use the default prepend order, so source
                    // coordinates are scaled first and then moved, which leaves destRect's
                    // position unscaled.
                    scaleCanvas.RenderTransform = new System.Drawing.Drawing2D.Matrix();
                    scaleCanvas.RenderTransform.Translate(destRect.X, destRect.Y);
                    scaleCanvas.RenderTransform.Scale((float)shapeScale[0], (float)shapeScale[1]);

                    canvas.Add(scaleCanvas);

                    if (!shapeInfo.Shape.IsSmartArt)  // not support hyperlink in smartart
                    {
                        AddHyperlink(canvas, shapeInfo, destRect);
                    }

                    //Adding Attachments? Add it
                    if (ImageOptions.EmbedAttachments && shapeInfo.Shape.IsOLE)
                    {
                        AddFileAttachment(canvas, shapeInfo, destRect);
                    }

                    if (ImageOptions.DrawObjectEventHandler != null)
                    {
                        // For the draw-object handler, the unscaled source drawing is rendered to
                        // an EMF stream on a page the size of ActualRect in points, and the stream
                        // is rewound before being passed on.
                        MemoryStream ms = new MemoryStream();
                        GarmenixPage page = new GarmenixPage((float)actualRect.Width * 72f / dpiX, (float)actualRect.Height * 72f / dpiX);
                        page.Add(sourceCanvas);
                        GarmenixEmfRender render = new GarmenixEmfRender(this.GarmenixDocumentVisitor.TextHandler);
                        render.Render(page, ms);
                        render.EndDocument();
                        ms.Seek(0, SeekOrigin.Begin);

                        ImageOptions.DrawObjectEventHandler.DrawChartOrShape(shapeInfo.Shape, ms, destRect);
                    }
                   
                    if (!isInTitle)
                    {
                        // Shapes in a title get no clip. Otherwise the clip is in page coordinates
                        // (destRect plus PageOrigin) and is half a point larger on each side.
                        ExcelClip clip = new ExcelClip(
                                          destRect.X + pdfCell.PageOrigin.X - 0.5f,
                                          destRect.Y + pdfCell.PageOrigin.Y - 0.5f,
                                          destRect.Width + 1,    //prevent the shape splitted by the clip of img node
                                          destRect.Height + 1,
                                          cells.sheet.DisplayRightToLeft, pdfCell.PageOrigin);


                        clip.OwnerType = PageElementRoleType.Shape;
                        // The shape's index is used as the clip's z-order.
                        clip.OwnerZOrder = shapeInfo.Index;

                        canvas.ExcelClip = clip;
                    }

                    pdfCell.AddImageCanvas(canvas);
                }
            }

            shapeInfo.Shape.BackClientAnchor = backCA;
        }

        /// <summary>
        /// Returns an image stream for a chart, picture or OLE object, or null for any other shape
        /// type.
        /// </summary>
        private MemoryStream WriteShapeToStream(ShapeInfo shapeInfo)
        {
            int id;
            MemoryStream ms = new MemoryStream();
            switch (shapeInfo.Shape.MsoDrawingType)
            {
                case MsoDrawingType.Chart:

                    Chart chart = ((Aspose.Cells.Drawing.ChartShape)shapeInfo.Shape).Embedded;
                    float tempScale = 0;
                    // Chart size is scaled relative to tempScale, which is the sheet zoom if it
                    // lies strictly between scaling[1] and scaling[0], and otherwise their
                    // average. Example: with scaling 1.2 and 0.8 and zoom 100, tempScale is 1.0,
                    // so the chart is drawn 1.2 times as wide and 0.8 times as tall.
                    float globalZoom = this.Worksheet.InnerPageSetup.Zoom / 100f;
                    if (globalZoom > scaling[1] && globalZoom < scaling[0])
                    {
                        tempScale = globalZoom;
                    }
                    else
                    {
                        tempScale = (float)(scaling[0] + scaling[1]) / 2;
                    }
                    int width = chart.ChartObject.Width;
                    int height = chart.ChartObject.Height;
                    chart.ChartObject.Width = (int)(width * (scaling[0] / tempScale));
                    chart.ChartObject.Height = (int)(height * (scaling[1] / tempScale));

                    if (!(GarmenixDocumentVisitor is GdiRenderer))
                    {
                        chart.IsCallByPdf = true;
                    }

                    // whe should generated the right image size
                    ms = new MemoryStream();
                    // Hosted environments use the overload with a quality of 90; elsewhere the
                    // chart is rendered as EMF.
                    if (PdfOptions.IsInHosting)
                    {
                        chart.ToImage(ms, 90L);
                    }
                    else {
                        ImageOrPrintOptions imageOption = new ImageOrPrintOptions();
                        imageOption.ImageType = ImageType.Emf;
                        chart.ToImage(ms, imageOption);
                    }
                    ms.Seek(0, SeekOrigin.Begin);

                    // The chart object's size is set back to its original values after rendering.
                    chart.ChartObject.Width = width;
                    chart.ChartObject.Height = height;
                    break;
                case MsoDrawingType.Picture:
                    // BlipId is 1-based, while the image pool index is 0-based.
                    id = ((Picture)shapeInfo.Shape).BlipId - 1;
                    ms = PdfHelper.WritePictureToStream(this.sheets.DggContainer.ImagePool, shapeInfo.Shape, id, shapeInfo, null);
                    break;
                case MsoDrawingType.OleObject:
                    id = ((OleObject)shapeInfo.Shape).BlipId - 1;
                    ms = PdfHelper.WritePictureToStream(this.sheets.DggContainer.ImagePool, shapeInfo.Shape, id, shapeInfo, null);
                    break;
                default:
                    return null;
            }
            return ms;
        }

        private GarmenixPath CreatePathWithShapeType(AutoShapeType type, RectangleF rect)
        {
            // Only ovals get an elliptical path; every other type gets a rectangle.
            if (type == AutoShapeType.Oval)
            {
                return MetafileFigureFactory.CreateEllipse(rect);
            }
            else return new GarmenixPath(rect); ;
        }

        /// <summary>
        /// Why we should convert the Line shapes. 
        /// 1. In PDF, there are no lines with a width less than 1 and the line drawing length should also align with the actual length.
        /// This is causing the lines not to fill the entire cell during Pdf drawing, so we need to adjust their dimensions.
        /// </summary>
        private GarmenixCanvas ConvertLineToGarmenixCanvas(ShapeInfo shape, Stream ms, RectangleF destRectangle)
        {
            // The stream is read twice: first with the shape's point size to learn the image's own
            // size, then rewound (so it must be seekable) and reloaded at that size.
            GarmenixImage image = GarmenixImage.FromStream(new PointF(0,0), new SizeF((float)shape.Shape.WidthPt, (float)shape.Shape.HeightPt), ms);
            SizeF size = new SizeF((float)image.ImageSize.WidthPoints, (float)image.ImageSize.HeightPoints);
            ms.Position = 0;
            image = GarmenixImage.FromStream(new PointF(0f, 0f), size, ms);

            GarmenixCanvas cnvas = new GarmenixCanvas();
            cnvas.Add(image);

            cnvas.RenderTransform = new System.Drawing.Drawing2D.Matrix();
            float scaleX = 1;
            float scaleY = 1;

            // The image is stretched to the destination rectangle; for example, an image of 100 by
            // 2 points drawn into 200 by 1 scales by 2 and 0.5.
            scaleX = (float)(destRectangle.Width / image.ImageSize.WidthPoints);
            scaleY = (float)(destRectangle.Height / image.ImageSize.HeightPoints);

            cnvas.RenderTransform.Translate(destRectangle.X, destRectangle.Y);
            cnvas.RenderTransform.Scale(scaleX, scaleY);

            return cnvas;
        }
        #endregion
    }
}
