/*
 * Collects everything read for one drawing anchor, from raw XML elements and anchor coordinates to
 * the Shape created from them, and then places that Shape. SetLocationToShape chooses the
 * placement call from AnchorType, so AnchorType, the coordinate fields and Shape must all be set
 * before it runs. Type returns an explicitly set drawing type first, then the Shape's own type,
 * and otherwise the default.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Xml;
using System;

namespace Aspose.Cells.OpenXML
{
    internal class DataImpOneDrawingShape
    {
        //required
        internal string Uri;
        internal int Index;
        internal string Id;
        //nv, spr opt
        internal string CompatExtSpId;

        // nv only
        internal string CreateId;
        internal bool Decorative;
        internal string LegacyDrawingSpId;
        internal string CellRange;   // = "A1:G2"
        internal bool AlternateContent;
        internal string Xml;
        //nv elements from packers
        internal XmlElement Content;
        internal XmlElement CNvPr;
        internal XmlElement CNvXPr;
        internal XmlElement GraphicData;
        internal XmlElement ClientData;
        //spr
        internal XmlElement Xfrm;
        internal Spgr _Spgr;
        /// <summary>
        /// Created on first read, so callers never get null; _Spgr stays null until then.
        /// </summary>
        internal Spgr Spgr
        {
            get
            {
                if (_Spgr == null)
                {
                    _Spgr = new Spgr();
                }
                return _Spgr;
            }
        }
        internal string AnchorType;
        internal DataImpObject ImpObject;
        internal bool IsEmptyChoice;
        internal string Placement;
        internal int FromCol;
        internal double FromColOff;
        internal int FromRow;
        internal double FromRowOff;
        internal int ToCol;
        internal double ToColOff;
        internal int ToRow;
        internal double ToRowOff;
        internal double FromX;
        internal double FromY;
        internal double ToX;
        internal double ToY;
        internal double Width;
        internal double Height;
        internal double OffX;
        internal double OffY;
        internal double ExtCx;
        internal double ExtCy;
        internal string RelId;
        internal string LinkId;
        internal bool IsInGroup = false;
        internal bool IsTypeSet = false;
        private MsoDrawingType _type = MsoDrawingType.CellsDrawing;
        internal AutoShapeType autoShapeType = AutoShapeType.Unknown;
        internal Shape Shape = null;

        /// <summary>
        /// True when neither an embedded nor a linked image relationship id is present.
        /// </summary>
        internal bool NotReadBlip
        {
            get
            {
                return string.IsNullOrEmpty(RelId) && string.IsNullOrEmpty(LinkId);
            }
        }

        internal MsoDrawingType Type
        {
            get
            {
                if (IsTypeSet)
                {
                    return _type;
                }
                else if (this.Shape == null)
                {
                    return _type;
                }
                return this.Shape.MsoDrawingType;
            }
            set
            {
                _type = value;
                // Setting any value, even the default, pins the type, so the Shape's own type no
                // longer affects what Type returns.
                IsTypeSet = true;
            }
        }
        internal AutoShapeType AutoShapeType
        {
            get
            {
                return autoShapeType;
            }
            set
            {
                autoShapeType = value;
            }
        }

        /// <summary>
        /// 必须在传入坐标前有Width,Height,创建Shape的时后.
        /// </summary>
        internal void SetLocationToShape(bool is3d)
        {
            // Absolute anchors use OffX, OffY, Width and Height directly. For a chart on a chart
            // sheet only the size is applied, truncated to whole numbers.
            if (AnchorType == "absoluteAnchor")
            {
                if (Shape is ChartShape && Shape.Worksheet.Type == SheetType.Chart)
                {
                    this.Shape.Width = (int)Width;
                    this.Shape.Height = (int)Height;
                }
                else
                {
                    Shape.SetLocation(PlacementType.FreeFloating, false, OffX,
                          OffY, Width, Height);
                }

            }
            else if (AnchorType == "oneCellAnchor")
            {
                // The row offset is rounded (3.6 becomes 4) while the column offset is truncated
                // (3.6 becomes 3). Height is passed before Width.
                Shape.SetMoveLocation(FromRow, (int)(FromRowOff + 0.5), FromCol,
                        (int)FromColOff, (int)Height, (int)Width);

            }
            else if (AnchorType == "freeFloating")
            {
                // Shapes inside a group get a child anchor from the raw offsets and extents and
                // return at once, so the Placement override at the end is skipped.
                if (IsInGroup)
                {
                    Shape.ClientAnchor.SetChildLocationInRead(OffX, OffY, ExtCx,
                            ExtCy);
                    return;
                }
                else
                {
                    // Outside a group the offsets and extents are converted from EMUs to pixels at
                    // the current DPI.
                    int dpi = UnitHelper.DPI;
                    Shape.SetLocation(PlacementType.FreeFloating, false, UnitHelper.EMUsToPixels(OffX, dpi),
                            UnitHelper.EMUsToPixels(OffY, dpi),
                            UnitHelper.EMUsToPixels(ExtCx, dpi),
                            UnitHelper.EMUsToPixels(ExtCy, dpi));
                }

            }
            else if (AnchorType == "relSizeAnchor")
            {
                //picture is in chart
                if (Shape.IsInChart)
                {
                    // Relative anchors hold fractions of the container, scaled here by 4000: FromX
                    // 0.25 and ToX 0.75 give a left of 1000 and a width of 2000.
                    this.Shape.SetLocationInChart(PlacementType.MoveAndSize, (int)(FromX * 4000), (int)(FromY * 4000),
                        (int)((ToX - FromX) * 4000), (int)((ToY - FromY) * 4000));
                }
                else
                {
                    Shape.SetLocation(PlacementType.FreeFloating, false, (int)(FromX * 4000), (int)(FromY * 4000),
                            (int)((ToX - FromX) * 4000), (int)((ToY - FromY) * 4000));
                }
            }
            else if (AnchorType == "absSizeAnchor")
            {
                //picture is in chart
                if (Shape.IsInChart)
                {
                    // The parent of the shape collection is cast to the chart. Width and Height
                    // become fractions of the chart's size scaled by 4000, so a width of 200 on a
                    // 400-wide chart gives 2000. Outside a chart this anchor type sets no
                    // location.
                    Aspose.Cells.Charts.Chart chart = (Aspose.Cells.Charts.Chart)Shape.Shapes.Parent;
                    double cw = chart.ChartObject.Width;
                    double ch = chart.ChartObject.Height;

                    Shape.SetLocationInChart(PlacementType.Move, (int)(FromX * 4000), (int)(FromY * 4000),
                        (int)(Width / cw * 4000), (int)(Height / ch * 4000));

                }

            }
            else
            {
                // Every other anchor type, including a two-cell anchor or none at all, uses cell
                // coordinates. Placement defaults to MoveAndSize, becomes Move inside a chart, and
                // an explicit Placement string overrides both.
                Aspose.Cells.Drawing.PlacementType placementType = PlacementType.MoveAndSize;
                if (this.Shape.Shapes.IsInChart)
                {
                    placementType = Aspose.Cells.Drawing.PlacementType.Move;

                }
                if (this.Placement != null)
                {
                    placementType = OpenXMLUtil.PlacementTypeFromString(this.Placement);
                }
                // Anchors at or past row 1048576 are pulled back to row 1048575, with the offset
                // set to that row's full pixel height so the anchor sits at its bottom edge.
                if (FromRow >= 1048576)
                {
                    FromRow = 1048575;
                    FromRowOff = Shape.Worksheet.Cells.GetRowHeightPixel(FromRow);
                }
                // For 3D shapes the existing top-left anchor is kept, and the bottom row and right
                // column are found by walking from it by the pixel extents ExtCy and ExtCx.
                if (is3d)
                {
                    int dpix = UnitHelper.DPI;
                    int toprow = Shape.SpContainer.ClientAnchor.TopRow;
                    double dtop = Shape.SpContainer.ClientAnchor.DTop;
                    int leftcol = Shape.SpContainer.ClientAnchor.LeftColumn;
                    double dleft = Shape.SpContainer.ClientAnchor.DLeft;
                    double cx = UnitHelper.EMUsToPixels(this.ExtCx, dpix);
                    double cy = UnitHelper.EMUsToPixels(this.ExtCy, dpix);
                    double[] ret = Aspose.Cells.Drawing.ClientAnchorHelper.GetClientRow(this.Shape,
                                toprow, dtop, cy);
                    Shape.SpContainer.ClientAnchor.BottomRow = (int)ret[0];
                    Shape.SpContainer.ClientAnchor.DBottom = ret[1];
                    ret = Aspose.Cells.Drawing.ClientAnchorHelper.GetClientColumn(this.Shape,
                        leftcol, dleft, cx);
                    Shape.SpContainer.ClientAnchor.RightColumn = (int)ret[0];
                    Shape.SpContainer.ClientAnchor.DRight = ret[1];
                }
                else
                {
                    Shape.SetLocation2007(placementType, FromRow, FromRowOff,
                           FromCol, FromColOff, ToRow, ToRowOff,
                           ToCol, ToColOff);
                }

                // Returning here keeps Placement0 from being overwritten below, since the
                // placement was already passed to SetLocation2007.
                return;
            }


            // Reached by the absolute, one-cell, ungrouped free-floating, relative and
            // absolute-size anchors, which then take an explicit non-empty Placement.
            if (this.Placement != null && this.Placement.Length != 0)
            {
                this.Shape.Placement0 = OpenXMLUtil.PlacementTypeFromString(this.Placement);
            }

        }
    }
}
