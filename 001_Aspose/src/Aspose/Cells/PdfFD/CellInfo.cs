/*
 * Holds the layout state of one worksheet cell while it is rendered to a page: position, row and
 * column span, alignment, style, merge flags, formatted text runs and neighbouring cells. The
 * column span is kept as an offset added to ColumnIndex for the first covered column plus a right
 * extent, and StartColumnIndex, EndColumnIndex and ColumnSpan are all derived from those two
 * values. The pixel width and height of the span are measured lazily and cached in two fields that
 * hold -1 until measured. The span setters reset the cache, so changing a span after a measurement
 * forces a fresh one. GetContainerLimitPixel builds on these cached sizes to give the room
 * available to the cell's text.
 */
using System;
using System.Collections;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Converter;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.StyleObject;

namespace Aspose.Cells.PdfFD
{
    #region "CellInfo"
    internal class CellInfo
    {
        internal bool SheetDisplayRightToLeft = false;//For sheet R2L change style 
        private float m_IndentValue;
        private bool m_isCenterCross = false;
        private Style m_cellStyle;
        internal bool Asterisk = false;
        internal Hashtable ConditionFormatStyle;
        [CXXRawPointerMember]
        internal Border DiagonalUpBorder;
        [CXXRawPointerMember]
        internal Border DiagonalDownBorder;

        /// <summary>
        /// Both constructors set this to -1, which stays the value until a caller assigns an index.
        /// </summary>
        private int m_CellSSTIndex;

        // Horizontal align and Vertical align of current string 
        private TextAlignmentType m_alingment;
        private TextAlignmentType m_VAlignment;

        private Cell m_Cell;
        private CellValueType m_type;
        private int m_RowIndex;
        private int m_ColumnIndex;
        private int m_RowSpan;

        /// <summary>
        /// Extent to the right that counts the cell itself, so 1 means the cell alone and
        /// EndColumnIndex is ColumnIndex + this - 1.
        /// </summary>
        private int mRightColumnSpan = 1;
        /// <summary>
        /// Offset added to ColumnIndex to get the first covered column; 0 means the span starts at
        /// the cell itself.
        /// </summary>
        private int mLeftColumnSpan = 0;
        internal int CenterCrossSpan = 1;

        /// <summary>
        /// Cached pixel width of the column span; -1 means not yet measured, and the LeftColumnSpan
        /// and RightColumnSpan setters put it back to -1.
        /// </summary>
        private int _spanWidthPixel = -1;
        /// <summary>
        /// Cached pixel height of the row span; -1 means not yet measured, and the RowSpan setter
        /// puts it back to -1.
        /// </summary>
        private int _spanHeightPixel = -1;

        [CXXRawPointerMember]
        private CellAreas m_MergedArea;

        [CXXRawPointerMember]
        private Hyperlink m_Hyperlink;

        private ArrayList m_textInfos;
        private float m_cellValueWidth;

        private bool m_isRTL = false;
        internal bool IsContainArabicChars = false;
        internal Style RightBottomCellStyle = null;

        internal bool IsOriginalStyle = true;

        [CXXRawPointerMember]
        internal Style ConditionalStyle = null;
        [CXXRawPointerMember]
        internal CellInfo LeftCell, RightCell;

        internal bool LineLimit = false;

        internal CellMergeType MergeType = CellMergeType.None;

        internal CellInfo(int rowIdx, int colIdx)
        {
            m_RowIndex = rowIdx;
            m_ColumnIndex = colIdx;
            m_RowSpan = 1;
            mRightColumnSpan = 1;
            mLeftColumnSpan = 0;
            m_CellSSTIndex = -1;
        }

        /// <summary>
        /// Leaves RowIndex and ColumnIndex at 0, so callers set them through the properties.
        /// </summary>
        internal CellInfo()
        {
            m_RowSpan = 1;
            mRightColumnSpan = 1;
            mLeftColumnSpan = 0;
            m_CellSSTIndex = -1;
        }

        /// <summary>
        /// False both when no Cell is attached and when the cell's raw value type is Null.
        /// </summary>
        internal bool HasValue
        {
            get
            {
                if (this.Cell == null || this.Cell.CellData.RawType == RawCellValueType.Null)
                {
                    return false;
                }
                return true;
            }
        }

        public float IndentValue
        {
            get { return m_IndentValue; }
            set { m_IndentValue = value; }
        }

        internal bool IsCenterCross
        {
            get { return m_isCenterCross; }
            set { m_isCenterCross = value; }
        }

        public Style CellStyle
        {
            get { return m_cellStyle; }
            set { m_cellStyle = value; }
        }

        /// <summary>
        /// Only the left, top, right and bottom sides count, so a style with just diagonal lines
        /// reports no border. The early return avoids reading Borders when there is no style or no
        /// internal border collection.
        /// </summary>
        internal bool HasBorder
        {
            get
            {
                if (CellStyle == null || CellStyle.GetInternalBorders() == null)
                    return false;

                BorderCollection borders = CellStyle.Borders;
                return ((borders[BorderType.LeftBorder].LineStyle != CellBorderType.None) ||
                     (borders[BorderType.TopBorder].LineStyle != CellBorderType.None) ||
                     (borders[BorderType.RightBorder].LineStyle != CellBorderType.None) ||
                     (borders[BorderType.BottomBorder].LineStyle != CellBorderType.None));
            }
        }

        public int CellSSTIndex
        {
            get { return m_CellSSTIndex; }
            set { m_CellSSTIndex = value; }
        }

        /// <summary>
        /// Tests the MergedAndWrited bit of MergeType, so other flags set alongside it do not
        /// affect the result.
        /// </summary>
        public bool IsMergedAndWrited
        {
            get { return (MergeType & CellMergeType.MergedAndWrited) == CellMergeType.MergedAndWrited; }
        }

        public TextAlignmentType HAlignment
        {
            get { return m_alingment; }
            set { m_alingment = value; }
        }

        public TextAlignmentType VAlignment
        {
            get { return m_VAlignment; }
            set { m_VAlignment = value; }
        }

        public Cell Cell
        {
            get { return m_Cell; }
            set { m_Cell = value; }
        }

        public CellValueType ValueType
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public int RowIndex
        {
            get { return m_RowIndex; }
            set { m_RowIndex = value; }
        }

        public int ColumnIndex
        {
            get { return m_ColumnIndex; }
            set { m_ColumnIndex = value; }
        }

        public int RowSpan
        {
            get { return m_RowSpan; }
            set
            {
                m_RowSpan = value;
                _spanHeightPixel = -1;
            }
        }

        public int RightColumnSpan
        {
            get { return mRightColumnSpan; }
            set
            {
                mRightColumnSpan = value;
                _spanWidthPixel = -1;
            }
        }

        public int LeftColumnSpan
        {
            get { return mLeftColumnSpan; }
            set
            {
                mLeftColumnSpan = value;
                _spanWidthPixel = -1;
            }
        }

        /// <summary>
        /// Example: ColumnIndex 5, LeftColumnSpan -2, RightColumnSpan 3 gives StartColumnIndex 3,
        /// EndColumnIndex 7 and ColumnSpan 3 - (-2) = 5.
        /// </summary>
        public int ColumnSpan
        {
            get { return mRightColumnSpan - mLeftColumnSpan; }
        }

        public int StartColumnIndex
        {
            get { return m_ColumnIndex + mLeftColumnSpan; }
        }

        public int EndColumnIndex
        {
            get { return m_ColumnIndex + mRightColumnSpan - 1; }
        }


        public bool IsMerged
        {
            get { return (MergeType & CellMergeType.Merged) == CellMergeType.Merged; }
        }

        public CellAreas MergedArea
        {
            get { return m_MergedArea; }
            set { m_MergedArea = value; }
        }

        public Hyperlink Hyperlink
        {
            get { return m_Hyperlink; }
            set { m_Hyperlink = value; }
        }

        /// <summary>
        /// The last row is clamped to endRow: startRow 10, rowSpan 3 and endRow 11 measure rows 10
        /// to 11 only.
        /// </summary>
        internal double GetSpanHeight(Worksheet ws, int startRow, int endRow, int rowSpan)
        {
            double startHeight = PdfHelper.GetRowHeightPoint(ws.Cells, startRow, System.Math.Min(startRow + rowSpan - 1, endRow));
            return startHeight;
        }

        /// <summary>
        /// Pixel counterpart of GetSpanHeight with the same clamp of the last row to endRow.
        /// </summary>
        internal int GetSpanHeightPixel(Worksheet ws, int startRow, int endRow, int rowSpan)
        {
            RowCollection rows = ws.Cells.Rows;
            int startHeight = PdfHelper.GetRowHeightPixel(ws.Cells, startRow, System.Math.Min(startRow + rowSpan - 1, endRow));
            return startHeight;
        }

        /// <summary>
        /// Returns the cached width when present. Otherwise it measures from StartColumnIndex,
        /// raised to 0 if negative, to EndColumnIndex, capped at 16383, and stores the result.
        /// </summary>
        private int GetSpanWidthPixel(Cells cells)
        {
            if (_spanWidthPixel > -1)
            {
                return _spanWidthPixel;
            }
            _spanWidthPixel = 0;
            int start = StartColumnIndex;
            if (start < 0)
            {
                start = 0;
            }
            _spanWidthPixel += PdfHelper.GetColumnWidthPixel(cells, start, System.Math.Min(EndColumnIndex, 16383));
            return _spanWidthPixel;
        }
        

        /// <summary>
        /// Measures rows RowIndex to RowIndex + RowSpan - 1 once and caches the total until RowSpan
        /// changes.
        /// </summary>
        private int GetSpanHeightPixel(Cells cells)
        {
            if (_spanHeightPixel > -1)
            {
                return _spanHeightPixel;
            }

            _spanHeightPixel = 0;
            _spanHeightPixel += PdfHelper.GetRowHeightPixel(cells, RowIndex, RowIndex + RowSpan - 1);
            return _spanHeightPixel;
        }

        /// <summary>
        /// For text rotated by 90 or -90 degrees, or vertical text (angle 255), the limit is the
        /// span height. Otherwise it is the span width minus the indent, computed from the default
        /// style's font. The width is reduced again when an icon set applies to a formula cell.
        /// CellStyle must be set, since its rotation angle is read first.
        /// </summary>
        internal int GetContainerLimitPixel(Cells cells, Style defaultStyle)
        {
            int rotationAngle = CellStyle.RotationAngle;
            int result = 0;
            if (rotationAngle == 90 || rotationAngle == -90 || rotationAngle == 255)
            {
                result = GetSpanHeightPixel(cells);
            }
            else
            {
                result = GetSpanWidthPixel(cells);
                result -= (int)PdfHelper.CalIndentLevel(m_cellStyle.IndentLevel, defaultStyle.Font, 1);
                if (ConditionFormatStyle != null)
                {
                    // The conditional-format table is looked up by the key "IconSetStyle"; a
                    // missing entry gives null and leaves the width unchanged.
                    IconSetStyle pk = (IconSetStyle)ConditionFormatStyle["IconSetStyle"];
                    if (pk != null && Cell != null && Cell.IsFormula)
                    {
                        // The icon width scales with font size: size 11 takes 16 pixels and size
                        // 22 takes 32.
                        result -= (int)(16 * CellStyle.Font.Size / 11.0f);
                    }
                }
            }
            return result;
        }

        internal ArrayList DataFormatRuns
        {
            get { return m_textInfos; }
            set { m_textInfos = value; }
        }

        internal float CellValueWidth
        {
            get { return m_cellValueWidth; }
            set { m_cellValueWidth = value; }
        }

        internal bool IsRTL
        {
            get { return m_isRTL; }
            set { m_isRTL = value; }
        }
        /// <summary>
        /// Vertical means the style's rotation angle is 255; a cell with no style is not vertical.
        /// </summary>
        internal bool IsVertical
        {
            get
            {
                if (CellStyle != null && CellStyle.RotationAngle == 255)
                    return true;
                return false;
            }
        }
    }
    #endregion

}
