/*
 * Records where a shape sits: a cell range of columns and rows with offsets stored as doubles, the
 * placement behaviour, and a ClientAnchorData describing the anchor as read. Group and chart state
 * come from the owning SpContainer's Parent, which also decides Length. The integer offset
 * properties round the stored doubles. For shapes inside a group, the four doubles hold left, top,
 * width and height instead.
 */
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Drawing;
namespace Aspose.Cells.MsoDrawing
{
    internal class ClientAnchor
    {
        /// <summary>
        /// Not owned by this object. IsInGroup, IsInChart and Length read through parent.Parent, so
        /// both must be set before those members are used.
        /// </summary>
        [CXXRawPointerMember]
        private SpContainer parent;
        private PlacementType m_PlacementType;
        /// <summary>
        /// Null until the ReadPlacementType setter or Copy creates it; while null,
        /// ReadPlacementType reports MoveAndSize.
        /// </summary>
        private ClientAnchorData _ReadAnchor;

        /// <summary>
        /// These hold offsets, except after SetChildLocationInRead, when m_right and m_bottom hold
        /// width and height.
        /// </summary>
        internal double m_left;
        internal double m_top;
        internal double m_bottom;
        internal double m_right;

        private int m_leftColumn;
        private int m_rightColumn;
        private int m_topRow;
        private int m_bottomRow;
        private bool m_movedWithOther = false;


        internal PlacementType ReadPlacementType
        {
            get
            {
                if (ReadAnchor == null)
                {
                    return PlacementType.MoveAndSize;
                }
                return ReadAnchor.PlacementType;

            }
            set
            {
                if (ReadAnchor == null)
                {
                    ReadAnchor = new ClientAnchorData();
                }
                ReadAnchor.PlacementType = value;
            }
        }
        internal ClientAnchorData ReadAnchor
        {
            get { return _ReadAnchor; }
            set { _ReadAnchor = value; }
        }
        internal static double MaxDeltaX = 1024;
        internal static double MaxDeltaY = 256;
        internal ClientAnchor(SpContainer parent)
        {
            this.parent = parent;
            m_PlacementType = PlacementType.MoveAndSize;
        }
        /// <summary>
        /// Copies every field by value. ReadAnchor gets its own copy when the source has one;
        /// otherwise this instance keeps its current ReadAnchor.
        /// </summary>
        internal void Copy(ClientAnchor source)
        {
            m_PlacementType = source.m_PlacementType;
            m_movedWithOther = source.m_movedWithOther;
            m_left = source.m_left;
            m_top = source.m_top;
            m_right = source.m_right;
            m_bottom = source.m_bottom;

            m_leftColumn = source.m_leftColumn;
            m_rightColumn = source.m_rightColumn;
            m_topRow = source.m_topRow;
            m_bottomRow = source.m_bottomRow;
            if (source.ReadAnchor != null)
            {
                this.ReadAnchor = new ClientAnchorData();
                this.ReadAnchor.Copy(source.ReadAnchor);
            }

        }
        /// <summary>
        /// Compares placement, MovedWithOther, the four doubles by exact equality, and the four
        /// cell indices; ReadAnchor and parent are not compared.
        /// </summary>
        internal bool IsSameLocation(ClientAnchor source)
        {
            return m_PlacementType == source.m_PlacementType &&
                m_movedWithOther == source.m_movedWithOther &&
                m_left == source.m_left &&
                m_top == source.m_top &&
                m_right == source.m_right &&
                m_bottom == source.m_bottom &&

                m_leftColumn == source.m_leftColumn &&
                m_rightColumn == source.m_rightColumn &&
                m_topRow == source.m_topRow &&
                m_bottomRow == source.m_bottomRow;
        }
        internal bool MovedWithOther
        {
            get
            {
                return m_movedWithOther;
            }
            set
            {
                m_movedWithOther = value;
            }
        }
        /// <summary>
        /// 26 bytes, or 24 when the shape is in a group.
        /// </summary>
        internal int Length
        {
            get
            {
                int len = 26;
                if (IsInGroup)
                {
                    len -= 2;
                }
                return len;
            }
        }
        internal bool IsInGroup
        {
            get
            {
                return parent.Parent.IsInGroup;
            }
        }
        internal bool IsInChart
        {
            get
            {
                return parent.Parent.IsInChart;
            }
        }
        internal PlacementType PlacementType
        {
            get { return m_PlacementType; }
            set
            {
                if (m_PlacementType == value)
                {
                    return;
                }

                m_PlacementType = value;
            }
        }

        internal int TopRow
        {
            get { return m_topRow; }
            set { m_topRow = value; }
        }
        internal int Top
        {
            get
            {
                // Rounds half up: DTop 3.5 gives 4, and -2.3 gives (int)(-1.8) = -1.
                return (int)(DTop + 0.5);
            }
            set
            {
                DTop = value;
            }
        }
        internal double DTop
        {
            get { return m_top; }
            set { m_top = value; }
        }
        internal int LeftColumn
        {
            get { return m_leftColumn; }
            set { m_leftColumn = value; }
        }
        internal int Left
        {
            get
            {
                return (int)(DLeft + 0.5);
            }
            set
            {
                DLeft = value;
            }
        }
        internal double DLeft
        {
            get { return m_left; }
            set { m_left = value; }
        }

        internal int BottomRow
        {
            get { return m_bottomRow; }
            set { m_bottomRow = value; }
        }
        internal int Bottom
        {
            get
            {
                // Negative values truncate toward zero instead of adding 0.5: -2.3 gives -2, where
                // Top's rounding would give -1.
                if (DBottom < 0)
                {
                    return (int)DBottom;
                }
                return (int)(DBottom + 0.5);

            }
            set
            {
                this.DBottom = value;
            }
        }
        internal double DBottom
        {
            get { return m_bottom; }
            set { m_bottom = value; }
        }
        internal int RightColumn
        {
            get { return m_rightColumn; }
            set { m_rightColumn = value; }
        }
        internal int Right
        {
            get
            {
                // Same rounding rule as Bottom.
                if (DRight < 0)
                {
                    return (int)DRight;
                }
                return (int)(DRight + 0.5);

            }
            set
            {
                DRight = value;
            }
        }
        internal double DRight
        {
            get { return m_right; }
            set { m_right = value; }
        }
        /// <summary>
        /// Marks the shape FreeFloating and stores width in m_right and height in m_bottom.
        /// GetChildLocationInRead returns the values in the same left, top, width, height order.
        /// </summary>
        internal void SetChildLocationInRead(double left, double top, double width, double height)
        {
            this.m_PlacementType = PlacementType.FreeFloating;
            m_top = top;
            m_left = left;
            m_right = width;
            m_bottom = height;
        }
        internal double[] GetChildLocationInRead()
        {
            return new double[] { m_left, m_top, m_right, m_bottom };
        }
    }
}
