using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Represents a table that can be added to a page.
    /// </summary>
    public sealed class Table : BaseParagraph
    {
        #region Properties

        private DraneZo.Text.TextState defaultCellTextState;
        /// <summary>
        /// This flag ensures only one end marker is ever appended.
        /// </summary>
        private bool isNullRowAdded;
        /// <summary>
        /// This flag makes PrepareColumns run once; GetHeight clears it after measuring.
        /// </summary>
        private bool isLayoutPrepared;
        private int maxCellCount;
        private int currentRow;
        private Color backgroundColor;
        private DraneZo.Text.TextFragment breakText;
        private BorderCornerStyle cornerStyle;
        private double[] columnWidthValues;
        private DraneZo.Text.TextState repeatingRowsStyle;
        private int repeatingColumnsCount;
        private int repeatingRowsCount;
        private string columnWidths;
        private TableBroken broken;
        private BorderInfo defaultCellBorder;
        private string defaultColumnWidth;
        private BorderInfo border;
        private MarginInfo defaultCellPadding;
        private HorizontalAlignment alignment;
        private float left;
        private float top;
        private bool isBroken;
        private bool isBordersIncluded;
        private ColumnAdjustment columnAdjustment;
        private bool isContinuation;
        private DraneZo.Text.TextState[] columnTextStates;
        private Table parentTable;
        private string markedContentTag;
        private int markedContentId;

        private static System.Globalization.CultureInfo invariantCulture;

        /// <summary>
        /// Rows can hold one null entry, the end marker added by ProcessVerticalBreak, which is why
        /// layout loops skip null rows.
        /// </summary>
        private Rows rows = new Rows();


        /// <summary>
        /// Constructor for class Table
        /// </summary>
        public Table()
        {
            IsBroken = true;
            DefaultColumnWidth = StringTable5.Lookup(-844696548);
            this.Alignment = DraneZo.HorizontalAlignment.Left;
            this.SetMarkedContentTag(null);
            // int.MinValue keeps DrawRows from writing marked-content operators until a
            // non-negative id is set.
            this.SetMarkedContentId(int.MinValue);
        }

        /// <summary>
        /// Gets the maximum count of cells in a row
        /// </summary>
        /// <returns>The maximum count of cells</returns>
        internal int GetMaxCellCount()
        {
            return this.maxCellCount;
        }

        /// <summary>
        /// Sets the maximum count of cells in a row
        /// </summary>
        /// <param name="value">The count value to set</param>
        private void SetMaxCellCount(int value)
        {
            this.maxCellCount = value;
        }

        /// <summary>
        /// Gets the index of the current row
        /// </summary>
        /// <returns>The current row index</returns>
        internal int GetCurrentRow()
        {
            return this.currentRow;
        }

        /// <summary>
        /// Sets the index of the current row
        /// </summary>
        /// <param name="value">The index to set</param>
        private void SetCurrentRow(int value)
        {
            this.currentRow = value;
        }

         /// <summary>
         /// Gets a Color structure that represents the background color
         /// for entire table
         /// </summary>
        /// <returns>The background color for entire table</returns>
         public Color BackgroundColor
         { 
             get { return this.backgroundColor; } 
             set { backgroundColor = value; }
         }

        /// <summary>
        /// Gets text fragment to be written at start of page when table is broken
        /// </summary>
        /// <returns>The text fragment for break indication</returns>
        public DraneZo.Text.TextFragment BreakText
        {
            get { return this.breakText; }
            set { breakText = value; }
        }

        /// <summary>
        /// Gets corners rounding type for the border 
        /// </summary>
        /// <returns>The corner style type</returns>
        public BorderCornerStyle CornerStyle
        {
            get { return this.cornerStyle; }
            set { cornerStyle = value; }
        }


        /// <summary>
        /// Gets width for every column
        /// </summary>
        /// <returns>Array of column widths in points</returns>
        internal double[] GetColumnWidths()
        {
            return this.columnWidthValues;
        }

        /// <summary>
        /// Sets width for every column
        /// </summary>
        /// <param name="value">The column width array to set</param>
        internal void SetColumnWidths(double[] value)
        {
            this.columnWidthValues = value;
        }

        /// <summary>
        /// Gets an instance of the class TextState that represents the default text formatting attributes for repeating rows.
        /// </summary>
        /// <returns>The repeating rows text state</returns>
        public DraneZo.Text.TextState RepeatingRowsStyle
        {
            get { return this.repeatingRowsStyle; }
            set { repeatingRowsStyle = value; }
        }

        /// <summary>
        /// Try to get columns count
        /// </summary>
        /// <returns>The number of columns in table</returns>
        internal int CalculateColumnCount()
        {
             // Resolving with the largest float as the limit means fit clipping never cuts
             // entries, so the count reflects every width entry.
             this.ResolveColumnWidths(3.4028234663852886E+38, null);
             return this.GetColumnWidths().Length;
        }

        /// <summary>
        /// Gets the count of repeating columns 
        /// </summary>
        /// <returns>The count of repeating columns</returns>
        public int RepeatingColumnsCount
        {
            get { return this.repeatingColumnsCount; }
            set { repeatingColumnsCount = value; }
        }

        /// <summary>
        /// Gets the count of rows in header (for repited header)
        /// </summary>
        /// <returns>The number of header rows</returns>
        public int RepeatingRowsCount
        {
            get { return this.repeatingRowsCount; }
            set { repeatingRowsCount = value; }
        }

        /// <summary>
        /// Gets columns widths of table as a space separated list
        /// </summary>
        /// <returns>The column widths specification string</returns>
        public string ColumnWidths
        {
            get { return this.columnWidths; }
            set { columnWidths = value; }
        }

        /// <summary>
        /// Sets vertical division mode of table.
        /// </summary>
        /// <returns>The table division mode</returns>
        public TableBroken Broken
        {
            get { return this.broken; }
            set { broken = value; }
        }

        /// <summary>
        /// Gets a structure that represents cell borders
        /// </summary>
        /// <returns>The default cell border information</returns>
        public BorderInfo DefaultCellBorder
        {
            get { return this.defaultCellBorder; }
            set { defaultCellBorder = value; }
        }

         /// <summary>
         /// Gets default width for all columns
         /// </summary>
        public string DefaultColumnWidth
         {
             get { return this.defaultColumnWidth; }
             set { defaultColumnWidth = value; }
         }

        /// <summary>
        /// Gets a collection of rows
        /// </summary>
         public Rows Rows
         {
             get
             {
                 return this.rows;
             }
         }

        /// <summary>
        /// Gets a structure that represents borders of the <see cref="Table"/>
        /// </summary>
        public BorderInfo Border
         {
             get { return this.border; }
             set { border = value; }
         }

        /// <summary>
        /// Gets the default padding of the cells
        /// </summary>
         public MarginInfo DefaultCellPadding
         {
             get { return this.defaultCellPadding; }
             set { defaultCellPadding = value; }
         }

        /// <summary>
        /// Gets an instance of the class TextState that represents the default text formatting attributes for all cells
        /// </summary>
        public DraneZo.Text.TextState DefaultCellTextState
        {
            get
            {
                // The getter creates a text state on first use, so it never returns null.
                if (defaultCellTextState == null)
                {
                    this.defaultCellTextState = new DraneZo.Text.TextState();
                }
                return this.defaultCellTextState;
            }
            set { defaultCellTextState = value; }
        }

        /// <summary>
        /// Gets the table alignment
        /// </summary>
        public HorizontalAlignment Alignment
        {
            get { return this.alignment; }
            set { alignment = value; }
        }

        /// <summary>
        /// Gets left offset for table
        /// </summary>
        public float Left
        {
            get { return this.left; }
            set { left = value; }
        }

        /// <summary>
        /// Gets top offset for table
        /// </summary>
        public float Top
        {
            get { return this.top; }
            set { top = value; }
        }

        /// <summary>
        /// Gets a value indicating if rows can be broken to diffrent pages.
        /// </summary>
        /// <returns>The value indicating if rows can be broken</returns>
        public bool IsBroken
        {
            get { return this.isBroken; }
            set { isBroken = value; }
        }


        /// <summary>
        /// Gets a value indicating if borders are included in the column widths
        /// </summary>
        /// <returns>The value indicating if borders are included in table layout</returns>
        public bool IsBordersIncluded
        {
            get { return this.isBordersIncluded; }
            set { isBordersIncluded = value; }
        }

        /// <summary>
        /// Gets or sets the behavior of the column widths
        /// </summary>
        /// <returns>The column adjustment mode</returns>
        public ColumnAdjustment ColumnAdjustment
        {
            get { return this.columnAdjustment; }
            set { columnAdjustment = value; }
        }


        /// <summary>
        /// Gets the flag passed to the last layout call
        /// </summary>
        /// <returns>The stored flag</returns>
        internal bool GetIsContinuation()
        {
            return this.isContinuation;
        }

        /// <summary>
        /// Sets the flag passed to the last layout call
        /// </summary>
        /// <param name="value">The boolean value to set</param>
        private void SetIsContinuation(bool value)
        {
            this.isContinuation = value;
        }


        /// <summary>
        /// Gets array of styles with is different from base style
        /// </summary>
        /// <returns>The array of text states, or null if not set</returns>
        internal DraneZo.Text.TextState[] GetColumnTextStates()
        {
            return this.columnTextStates;
        }

        /// <summary>
        /// Sets array of styles with is different from base style
        /// </summary>
        /// <param name="value">The text state array to set</param>
        private void SetColumnTextStates(DraneZo.Text.TextState[] value)
        {
            this.columnTextStates = value;
        }

        /// <summary>
        /// Gets the top offset summed over the chain of parent tables.
        /// </summary>
        /// <returns>The summed top offset</returns>
        internal double GetAbsoluteTop()
        {
            // Sums this table's Top with the Top of every table up the parent chain.
            Table nextTable = this;
            double top = nextTable.Top;
            while (nextTable.GetParentTable() != null)
            {
                top = top + nextTable.GetParentTable().Top;
                nextTable = nextTable.GetParentTable();
            }

            return top;
        }

        /// <summary>
        /// Gets reference to previos table in chasing sequence
        /// </summary>
        /// <returns>The previous table in the sequence, or null if not applicable</returns>
        internal Table GetParentTable()
        {
            return this.parentTable;
        }

        /// <summary>
        /// Sets reference to previos table in chasing sequence
        /// </summary>
        /// <param name="value">The previous table to set</param>
        internal void SetParentTable(Table value)
        {
            parentTable = value;
        }

        /// <summary>
        /// Sums the column widths
        /// </summary>
        /// <returns>The sum of all column widths in points</returns>
        private double GetTotalColumnWidth()
        {
            double ret_val = 0;
            for (int i = 0; i < this.GetColumnWidths().Length; i++)
            {
                ret_val += this.GetColumnWidths()[i];
            }
            return ret_val;
        }

        /// <summary>
        /// Gets the marked content tag of this table
        /// </summary>
        /// <returns>The marked content tag</returns>
        internal string GetMarkedContentTag()
        {
            return this.markedContentTag;
        }

        /// <summary>
        /// Sets the marked content tag of this table
        /// </summary>
        /// <param name="value">The tag to set</param>
        internal void SetMarkedContentTag(string value)
        {
            markedContentTag = value;
        }

        /// <summary>
        /// Gets the marked content identifier of this table
        /// </summary>
        /// <returns>The marked content identifier</returns>
        internal int GetMarkedContentId()
        {
            return this.markedContentId;
        }

        /// <summary>
        /// Sets the marked content identifier of this table
        /// </summary>
        /// <param name="value">The identifier to set</param>
        internal void SetMarkedContentId(int value)
        {
            markedContentId = value;
        }




        #endregion Properties

        #region Methods

         /// <summary>
         /// Calculates the summary width of the top and bottom borders.
         /// </summary>
         /// <param name="border">Border that will be estimated</param>
         /// <returns>Summary width of top and bottom border, or 0 if no border</returns>
         internal static double GetVerticalBorderWidth(BorderInfo border)
         {
             double answer = 0;
             if (border != null)
             {
                 if (border.Top != null)
                 {
                     answer += border.Top.LineWidth * border.Top.GetLineStyleCount();
                 }
                 if (border.Bottom != null)
                 {
                     answer += border.Bottom.LineWidth * border.Bottom.GetLineStyleCount();
                 }
             }
             return answer;
         }

         /// <summary>
         /// Calculates the summary width of the left and right borders.
         /// </summary>
         /// <param name="border">Border that will be estimated</param>
         /// <returns>Summary width of right and left borders, or 0 if no border</returns>
         internal static double GetHorizontalBorderWidth(BorderInfo border)
         {
             double answer = 0;
             if (border != null)
             {
                 if (border.Left != null)
                 {
                     answer += border.Left.LineWidth * border.Left.GetLineStyleCount();
                 }
                 if (border.Right != null)
                 {
                     answer += border.Right.LineWidth * border.Right.GetLineStyleCount();
                 }
             }
             return answer;
         }

        /// <summary>
        /// Gets width for column by index.
        /// </summary>
        /// <param name="index">Column index</param>
        /// <returns>Width for column, or last column width if index exceeds array bounds</returns>
        internal double GetColumnWidth(int index)
        {
            int i = index;
            // An index past the last column returns the last column's width.
            if (i <= this.GetColumnWidths().Length - 1)
            {
                return this.GetColumnWidths()[index];
            }
            return this.GetColumnWidths()[this.GetColumnWidths().Length - 1];
        }

        /// <summary>
        /// Draws a line from the start to end Point.
        /// </summary>
        /// <param name="operators">List to add graphic operators to</param>
        /// <param name="graphInfo">Dimensions, color etc of line to draw</param>
        /// <param name="startPoint">Line's start</param>
        /// <param name="endPoint">Line's end</param>
        internal static void DrawLine(List<Operator> operators, GraphInfo graphInfo,
            Point startPoint, Point endPoint)
        {
            // A null or zero-width line draws nothing.
            if (graphInfo == null || graphInfo.LineWidth == 0)
            {
                return;
            }

            // Dash settings are wrapped in save and restore, so the pattern does not leak into
            // later strokes. Solid lines skip this, so the colour and width set here stay in
            // effect.
            bool useDashUpdate = ((graphInfo.DashArray != null) || (graphInfo.DashPhase != 0));
            if (useDashUpdate)
            {
                operators.Add(new DraneZo.Operators.GSave());
                operators.Add(
                    new DraneZo.Operators.SetDash(graphInfo.DashArray, graphInfo.DashPhase)
                    );
            }
            graphInfo.Color.AppendStrokeColor(operators);
            operators.Add(new DraneZo.Operators.SetLineWidth(graphInfo.LineWidth));
            operators.Add(new DraneZo.Operators.MoveTo(startPoint.X, startPoint.Y));
            operators.Add(new DraneZo.Operators.LineTo(endPoint.X, endPoint.Y));
            operators.Add(new DraneZo.Operators.Stroke());
            if (useDashUpdate)
            {
                operators.Add(new DraneZo.Operators.GRestore());
            }
        }

        /// <summary>
        /// Draws a line bounding a rectangular cell.
        /// </summary>
        /// <param name="borderInfo">Dimensions, color etc of line to draw</param>
        /// <param name="startPoint">Rectangular's upper left corner coordinates</param>
        /// <param name="endPoint">Rectangular's lower right coordinates </param>
        /// <param name="operators">List to add graphic operators to</param>
        private static void DrawRectangleBorder(GraphInfo borderInfo, Point startPoint,
            Point endPoint, List<Operator> operators)
        {
            if (borderInfo == null || borderInfo.LineWidth == 0)
            {
                return;
            }

            double line_add = 0;
            bool useDashUpdate = ( (borderInfo.DashArray != null) ||( borderInfo.DashPhase != 0));
            if (useDashUpdate)
            {
                operators.Add(new DraneZo.Operators.GSave());
                operators.Add(
                    new DraneZo.Operators.SetDash(borderInfo.DashArray, borderInfo.DashPhase)
                    );
            }
            borderInfo.Color.AppendStrokeColor(operators);
            operators.Add(new DraneZo.Operators.SetLineWidth(borderInfo.LineWidth));
            // endPoint.Y is below startPoint.Y, so the height is negative and the rectangle
            // extends downward.
            operators.Add(new DraneZo.Operators.Re(startPoint.X, startPoint.Y,
                (endPoint.X - startPoint.X), (endPoint.Y - startPoint.Y)));
            operators.Add(new DraneZo.Operators.Stroke());
            if (borderInfo.IsDoubled)
            {
                // The second outline is offset outward by twice the line width on every side: a
                // 1-point line sits 2 points out, 4 points wider and 4 points taller.
                double value = borderInfo.LineWidth * 2;
                line_add = value;
                operators.Add(new DraneZo.Operators.Re(startPoint.X - line_add, startPoint.Y + line_add,
                    endPoint.X - startPoint.X + line_add * 2, (endPoint.Y - startPoint.Y) - line_add * 2));
                operators.Add(new DraneZo.Operators.Stroke());
            }
            if (useDashUpdate)
            {
                operators.Add(new DraneZo.Operators.GRestore());
            }            
        }

        /// <summary>
        /// Draws a line bounding a rectangular cell with rounded corners.
        /// </summary>
        /// <param name="borderInfo">Dimensions, color etc of line to draw</param>
        /// <param name="startPoint">Rectangular's upper left corner coordinates</param>
        /// <param name="endPoint">Rectangular's lower right coordinates </param>
        /// <param name="operators">List to add graphic operators to</param>
        /// <param name="roundedBorderRadius">Rounded border corners' radius</param>
        internal static void DrawRoundedBorder(GraphInfo borderInfo, Point startPoint, Point endPoint,
            List<Operator> operators, double roundedBorderRadius)
        {
            if (borderInfo == null || borderInfo.LineWidth == 0)
            {
                return;
            }

            bool useDashUpdate = ((borderInfo.DashArray != null) || (borderInfo.DashPhase != 0));
            if (useDashUpdate)
            {
                operators.Add(new DraneZo.Operators.GSave());
                operators.Add(
                    new DraneZo.Operators.SetDash(borderInfo.DashArray, borderInfo.DashPhase)
                    );
            }
            borderInfo.Color.AppendStrokeColor(operators);
            operators.Add(new DraneZo.Operators.SetLineWidth(borderInfo.LineWidth));

            // The path starts one radius right of the top-left corner. Each corner is a curve with
            // its control point at the corner, ending one radius along the next side. Because y
            // decreases downward, endPoint.Y + radius lies above the bottom edge.
            operators.Add(new DraneZo.Operators.MoveTo(startPoint.X + roundedBorderRadius, startPoint.Y));
            operators.Add(new DraneZo.Operators.LineTo(endPoint.X - roundedBorderRadius, startPoint.Y));
            operators.Add(new DraneZo.Operators.CurveTo2(endPoint.X, startPoint.Y,
                endPoint.X, startPoint.Y - roundedBorderRadius));

            operators.Add(new DraneZo.Operators.LineTo(endPoint.X, endPoint.Y + roundedBorderRadius));
            operators.Add(new DraneZo.Operators.CurveTo2(endPoint.X, endPoint.Y,
                endPoint.X - roundedBorderRadius, endPoint.Y));

            operators.Add(new DraneZo.Operators.LineTo(startPoint.X + roundedBorderRadius, endPoint.Y));
            operators.Add(new DraneZo.Operators.CurveTo2(startPoint.X, endPoint.Y,
                startPoint.X, endPoint.Y + roundedBorderRadius));

            operators.Add(new DraneZo.Operators.LineTo(startPoint.X, startPoint.Y - roundedBorderRadius));
            operators.Add(new DraneZo.Operators.CurveTo2(startPoint.X, startPoint.Y,
                startPoint.X + roundedBorderRadius, startPoint.Y));
            operators.Add(new DraneZo.Operators.Stroke());
            if (useDashUpdate)
            {
                operators.Add(new DraneZo.Operators.GRestore());
            }
        }

        /// <summary>
        /// Return border line width
        /// </summary>
        /// <param name="border">Border info</param>
        /// <returns>Border width</returns>
        internal static double GetScaledLineWidth(GraphInfo border)
        {
            if (border != null)
            {
                // This width is multiplied by the line style count and is used for layout spacing;
                // GetLineWidth returns the bare stroke width used for drawing offsets.
                return (border.LineWidth * border.GetLineStyleCount());
            }
            return 0;
        }

        /// <summary>
        /// Return border line real width
        /// </summary>
        /// <param name="border">Border info</param>
        /// <returns>Border width</returns>
        internal static double GetLineWidth(GraphInfo border)
        {
            if (border != null)
            {
                return border.LineWidth;
            }
            return 0;
        }

        /// <summary>
        /// Draws the additional segments of doubled borders.
        /// </summary>
        /// <param name="borderInfo">Border info</param>
        /// <param name="startPoint">Rectangular's upper left corner coordinates</param>
        /// <param name="endPoint">Rectangular's lower right coordinates</param>
        /// <param name="operators">List to add graphic operators to</param>
        /// <param name="left_decrement">Half width of the left border</param>
        /// <param name="right_increment">Half width of the right border</param>
        /// <param name="top_decrement">Half width of the top border</param>
        /// <param name="bottom_decrement">Half width of the bottom border</param>
        internal static void DrawDoubledBorderSegments(BorderInfo borderInfo, Point startPoint, Point endPoint,
            List<Operator> operators, double left_decrement, double right_increment,
            double top_decrement, double bottom_decrement)
        {
            // A doubled side gets a second line twice its width further out; the joining segments
            // close the gaps where the neighbouring side is not doubled. Once any side is doubled,
            // all four sides are read, so all four must be set.
            double left_add = borderInfo.Left != null && borderInfo.Left.IsDoubled ? borderInfo.Left.LineWidth * 2f : 0f;
            double right_add = borderInfo.Right != null && borderInfo.Right.IsDoubled ? borderInfo.Right.LineWidth * 2f : 0f;
            double top_add = borderInfo.Top != null && borderInfo.Top.IsDoubled ? borderInfo.Top.LineWidth * 2f : 0f;
            double bottom_add = borderInfo.Bottom != null && borderInfo.Bottom.IsDoubled ? borderInfo.Bottom.LineWidth * 2f : 0f;

            if (top_add != 0)
            {
                if (!borderInfo.Right.IsDoubled)
                {
                    Table.DrawLine(operators, borderInfo.Top,
                        new Point(endPoint.X + right_increment, startPoint.Y + top_decrement + top_add),
                        new Point(endPoint.X + right_increment, startPoint.Y + top_decrement));
                }
                Table.DrawLine(operators, borderInfo.Top,
                    new Point(startPoint.X - left_decrement * 2 - left_add, startPoint.Y + top_decrement + top_add),
                    new Point(endPoint.X + right_increment * 2 + right_add, startPoint.Y + top_decrement + top_add));
                if (!borderInfo.Left.IsDoubled)
                {
                    Table.DrawLine(operators, borderInfo.Left,
                        new Point(startPoint.X - left_decrement, startPoint.Y + top_decrement + top_add),
                        new Point(startPoint.X - left_decrement, startPoint.Y + top_decrement));
                }
            }
            if (right_add != 0)
            {
                if (!borderInfo.Bottom.IsDoubled)
                {
                    Table.DrawLine(operators, borderInfo.Bottom,
                        new Point(endPoint.X + right_increment * 2, endPoint.Y - bottom_decrement),
                        new Point(endPoint.X + right_increment * 2 + right_add, endPoint.Y - bottom_decrement));
                }
                Table.DrawLine(operators, borderInfo.Right,
                    new Point(endPoint.X + right_add + right_increment, startPoint.Y + top_add),
                    new Point(endPoint.X + right_add + right_increment, endPoint.Y - bottom_add));
                if (!borderInfo.Top.IsDoubled)
                {
                    Table.DrawLine(operators, borderInfo.Top,
                        new Point(endPoint.X + right_increment * 2, startPoint.Y + top_decrement),
                        new Point(endPoint.X + right_add + right_increment * 2, startPoint.Y + top_decrement));
                }
            }
            if (bottom_add != 0)
            {
                if (!borderInfo.Left.IsDoubled)
                {
                    Table.DrawLine(operators, borderInfo.Left,
                        new Point(startPoint.X - left_decrement, endPoint.Y - bottom_decrement),
                        new Point(startPoint.X - left_decrement, endPoint.Y - bottom_decrement - bottom_add));
                }
                Table.DrawLine(operators, borderInfo.Bottom,
                    new Point(endPoint.X + right_increment * 2 + right_add, endPoint.Y - bottom_decrement - bottom_add),
                    new Point(startPoint.X - left_decrement * 2 - left_add, endPoint.Y - bottom_decrement - bottom_add));
                if (!borderInfo.Right.IsDoubled)
                {
                    Table.DrawLine(operators, borderInfo.Right,
                        new Point(endPoint.X + right_increment, endPoint.Y),
                        new Point(endPoint.X + right_increment, endPoint.Y - bottom_add));
                }
            }
            if (left_add != 0)
            {
                Table.DrawLine(operators, borderInfo.Left,
                    new Point(startPoint.X - left_decrement - left_add, endPoint.Y - bottom_add),
                    new Point(startPoint.X - left_decrement - left_add, startPoint.Y + top_add));
                if (!borderInfo.Bottom.IsDoubled)
                {
                    Table.DrawLine(operators, borderInfo.Bottom,
                        new Point(startPoint.X - left_decrement * 2, endPoint.Y - bottom_decrement),
                        new Point(startPoint.X - left_decrement * 2 - left_add, endPoint.Y - bottom_decrement));
                }
            }
        }

        /// <summary>
        /// Draws borders for the cell.
        /// </summary>
        /// <param name="borderInfo">Border info</param>
        /// <param name="startPoint">Rectangular's upper left corner coordinates</param>
        /// <param name="endPoint">Rectangular's lower right coordinates </param>
        /// <param name="operators">List to add graphic operators to</param>
        /// <param name="parentTableBorderCornerStyle">Border corner's style</param>
        internal static void DrawBorder(BorderInfo borderInfo, Point startPoint, Point endPoint,
            List<Operator> operators, BorderCornerStyle parentTableBorderCornerStyle)
        {
            if (borderInfo == null)
            {
                return;
            }
            // Half widths centre each stroke on a line offset outward, so the inner edge of a
            // 2-point line meets the cell edge.
            double left_decrement = GetLineWidth(borderInfo.Left) / 2;
            double right_increment = GetLineWidth(borderInfo.Right) / 2;
            double top_decrement = GetLineWidth(borderInfo.Top) / 2;
            double bottom_decrement = GetLineWidth(borderInfo.Bottom) / 2;

            // With round corners only uniform borders are drawn; non-uniform borders draw nothing
            // in this mode.
            if (parentTableBorderCornerStyle == BorderCornerStyle.Round)
            {
                if (borderInfo.HasUniformBorders())
                {
                    DrawRoundedBorder(borderInfo.Top, new Point(startPoint.X - left_decrement,
                        startPoint.Y + top_decrement),
                        new Point(endPoint.X + right_increment,
                        endPoint.Y - bottom_decrement), operators,
                        borderInfo.RoundedBorderRadius);
                }
                return;
            }

            // Uniform borders are drawn as one rectangle using the top side's settings.
            if (borderInfo.HasUniformBorders())
            {
                Table.DrawRectangleBorder(borderInfo.Top, new Point(startPoint.X - left_decrement,
                    startPoint.Y + top_decrement),
                    new Point(endPoint.X + right_increment, 
                    endPoint.Y - bottom_decrement), operators);
                return;
            }

            // The top and bottom lines run past the corners by the full left and right widths, so
            // the corners are filled.
            Table.DrawLine(operators, borderInfo.Top,
                new Point(startPoint.X - left_decrement * 2, startPoint.Y + top_decrement),
                new Point(endPoint.X + right_increment * 2, startPoint.Y + top_decrement)
                );

            Table.DrawLine(operators, borderInfo.Right,
                new Point(endPoint.X + right_increment, startPoint.Y),
                new Point(endPoint.X + right_increment, endPoint.Y)
                );

            Table.DrawLine(operators, borderInfo.Bottom,
                new Point(endPoint.X + right_increment * 2, endPoint.Y - bottom_decrement),
                new Point(startPoint.X - left_decrement * 2, endPoint.Y - bottom_decrement)
                );

            Table.DrawLine(operators, borderInfo.Left,
                new Point(startPoint.X - left_decrement, endPoint.Y),
                new Point(startPoint.X - left_decrement, startPoint.Y)
                );
            Table.DrawDoubledBorderSegments(borderInfo, startPoint, endPoint, operators, left_decrement, 
                right_increment, top_decrement, bottom_decrement);
        }

        /// <summary>
        /// Draws a corner of the background outline.
        /// </summary>
        /// <param name="cornerStart">Start of the corner</param>
        /// <param name="cornerEnd">End of the corner</param>
        /// <param name="sideEnd">End of the following side</param>
        /// <param name="isRounded">Value that indicates if the corner is rounded</param>
        /// <param name="operators">List to add graphic operators to</param>
        private static void DrawCorner(Point cornerStart, Point cornerEnd, Point sideEnd,
            bool isRounded, List<Operator> operators)
        {
            if (isRounded)
            {
                operators.Add(new DraneZo.Operators.CurveTo2(cornerStart.X, cornerStart.Y,
                    cornerEnd.X, cornerEnd.Y));
            }
            else
            {
                // A square corner goes to the corner point and then to the point where a curve
                // would have ended, so both shapes share the same next side.
                operators.Add(new DraneZo.Operators.LineTo(cornerStart.X, cornerStart.Y));
                operators.Add(new DraneZo.Operators.LineTo(cornerEnd.X, cornerEnd.Y));
            }
            operators.Add(new DraneZo.Operators.LineTo(sideEnd.X, sideEnd.Y));
        }

        /// <summary>
        /// Draws background for the cell.
        /// </summary>
        /// <param name="startPoint">Rectangular's upper left corner coordinates</param>
        /// <param name="sizeX">Cell width</param>
        /// <param name="sizeY">Cell height</param>
        /// <param name="color">Cell color to fill</param>
        /// <param name="operators">List to add graphic operators to</param>
        /// <param name="roundedCorners">Corners that are rounded</param>
        /// <param name="borderRadius">Round background borders' radius</param>
        internal static void DrawBackground(Point startPoint, double sizeX, double sizeY, Color color,
            List<Operator> operators, FillMode3 roundedCorners, double borderRadius)
        {
            if (color == null)
            {
                return;
            }

            color.AppendFillColor(operators);
            // A value of 0 gives a plain rectangle. Otherwise bit 0x01 rounds the top-left corner,
            // 0x02 the top-right, 0x04 the bottom-right and 0x08 the bottom-left.
            if (roundedCorners == 0)
            {
                operators.Add(new DraneZo.Operators.Re(startPoint.X, startPoint.Y, sizeX, sizeY));
            }
            else
            {
                // The rounded path expects sizeY to be negative, placing end_y below the start, as
                // DrawRows passes it.
                double end_x = startPoint.X + sizeX;
                double end_y = startPoint.Y + sizeY;
                operators.Add(new DraneZo.Operators.MoveTo(startPoint.X, startPoint.Y - borderRadius));

                Table.DrawCorner(startPoint, new Point(startPoint.X + borderRadius, startPoint.Y), new Point(end_x - borderRadius, startPoint.Y), ((int)roundedCorners & 0x01) == 0x01, operators);
                Table.DrawCorner(new Point(end_x, startPoint.Y), new Point(end_x, startPoint.Y - borderRadius), new Point(end_x, end_y + borderRadius), ((int)roundedCorners & 0x02) == 0x02, operators);
                Table.DrawCorner(new Point(end_x, end_y), new Point(end_x - borderRadius, end_y), new Point(startPoint.X + borderRadius, end_y), ((int)roundedCorners & 0x04) == 0x04, operators);
                Table.DrawCorner(new Point(startPoint.X, end_y), new Point(startPoint.X, end_y + borderRadius), new Point(startPoint.X, startPoint.Y - borderRadius), ((int)roundedCorners & 0x08) == 0x08, operators);
            }
            operators.Add(new DraneZo.Operators.Fill());
        }

        /// <summary>
        /// Provides boundaries for drawed cell.
        /// </summary>
        /// <param name="left_x">x for top left corner</param>
        /// <param name="top_y">y for top left corner</param>
        /// <param name="borderInfo">Border info for that cell</param>
        /// <param name="cornerBorder">Horizontal offset to add</param>
        internal static void AdjustForBorder(ref double left_x, ref double top_y, BorderInfo borderInfo,
            double cornerBorder)
        {
            if (borderInfo != null && borderInfo.Top != null)
            {
                // Content starts below the full top border width; x moves by the given offset.
                top_y -= borderInfo.Top.LineWidth;
            }
            left_x += cornerBorder;
        }

         /// <summary>
         /// Moves the rows that did not fit to the right part of a vertically broken table.
         /// </summary>
         /// <param name="x">Current x position</param>
         /// <param name="y">Current y position</param>
         /// <param name="maxWidth">Maximum table width</param>
         /// <param name="page">Page object</param>
         /// <param name="isSinglePage">Check if document is one page only</param>
         /// <param name="operators">List to add graphic operators to</param>
         /// <returns>Value that indicates if the table is finished</returns>
        private bool ProcessVerticalBreak(ref double x, ref double y, double maxWidth, Page page, bool isSinglePage, List<Operator> operators)
        {
            // On a single-page layout the remaining columns are never laid out.
            if (isSinglePage)
            {
                return true;
            }

            // A single null row is appended as an end marker. DrawRows stops on it, so CurrentRow
            // lands on the marker once every row of the current left part has been placed.
            if (!isNullRowAdded)
            {
                this.Rows.Add(null);
                isNullRowAdded = true;
            }
            // CurrentRow on the marker means the whole left part is done. The marker is removed
            // and the header rows are cloned and cut down to their repeating columns plus the
            // cells not yet shown.
            if (this.Rows[this.GetCurrentRow()] == null)
            {
                this.Rows.RemoveAt(this.GetCurrentRow());
                isNullRowAdded = false;
                for (int j = 0; j < this.RepeatingRowsCount; j++)
                {
                    this.Rows[j] = this.Rows[j].Clone() as Row;
                    Row row = this.Rows[j];
                    // Only rows holding more cells than GetCellCount() reports are cut. With
                    // RepeatingColumnsCount 1 and GetCellCount() 4, cells 1 to 3 are removed,
                    // keeping column 0 and every cell after index 3.
                    if (row.Cells.Count > row.GetCellCount())
                    {
                        row.Cells.RemoveRange(this.RepeatingColumnsCount, row.GetCellCount() - this.RepeatingColumnsCount);
                    }
                }
            }

            // Placed data rows are cloned, cut in the same way, and appended to the end of the
            // list for the next slice. Rows that need no cut are not re-added.
            for (int j = this.RepeatingRowsCount; j < this.GetCurrentRow(); j++)
            {
                this.Rows[j] = this.Rows[j].Clone() as Row;
                Row row = this.Rows[j];
                if (row.Cells.Count > row.GetCellCount())
                {
                    row.Cells.RemoveRange(this.RepeatingColumnsCount, row.GetCellCount() - this.RepeatingColumnsCount);
                    this.Rows.Add(row);
                }
            }

            // The original copies of the placed data rows are dropped; header rows stay at the
            // front. With RepeatingRowsCount 1 and CurrentRow 5, rows 1 to 4 are removed.
            this.Rows.RemoveRange(this.RepeatingRowsCount, this.GetCurrentRow() - this.RepeatingRowsCount);

            // Nothing but header rows left means every column has been laid out.
            bool ret_val = (this.Rows.Count == this.RepeatingRowsCount);
            // VerticalInSamePage lays out the next slice right away on the same page through a
            // nested DrawRows call. Vertical mode returns false so the caller carries on
            // elsewhere.
            if (!ret_val && this.Broken == TableBroken.VerticalInSamePage)
            {
                ret_val = this.DrawRows(ref x, ref y, false, maxWidth,
                    page.PageInfo.Margin.Bottom, page,
                    this.GetIsContinuation(), operators);
            }

            return ret_val;
        }

        /// <summary>
        /// Decreases the width of columns to the page if necessary
        /// </summary>
        /// <param name="maxWidth">The maximum available width in points</param>
        private void FitColumnsToWidth(double maxWidth)
        {
            double summ = this.GetTotalColumnWidth();
            if (maxWidth < summ)
            {
                // Columns shrink proportionally and are never enlarged: widths of 200 and 400
                // under a 450 limit are scaled by 0.75 to 150 and 300.
                double percent = maxWidth / summ;
                for (int j = 0; j < this.GetColumnWidths().Length; j++)
                {
                    this.GetColumnWidths()[j] *= percent;
                }
            }
        }

        /// <summary>
        /// Determine columns width to provide content displaying.
        /// </summary>
        /// <param name="row">The row to process</param>
        /// <param name="innerBorderHeight">Array of border widths</param>
        /// <param name="maximumWidth">Maximum allowed width</param>
        private void FitColumnsToContent(Row row, double[] innerBorderHeight, double maximumWidth)
        {
            for (int cell_count = 0; cell_count < row.Cells.Count; cell_count++)
            {
                Cell cell = row.Cells[cell_count];
                if (cell.Paragraphs.Count > 0)
                {
                    int i;
                    double local_x, full_width;
                    double value = 0;

                    if(cell.Margin != null)
                    {
                        value = cell.Margin.Left + cell.Margin.Right;
                    }

                    DraneZo.Text.TextFragment text_fragment;
                    double summary_width = this.GetColumnWidths()[cell_count];
                    local_x = 0;
                    // Only the first paragraph is measured. Text needs its measured width plus the
                    // cell margins, the column's border and 0.01.
                    if (cell.Paragraphs[0] is DraneZo.Text.TextFragment)
                    {
                        text_fragment = cell.Paragraphs[0] as DraneZo.Text.TextFragment;
                        local_x = 
                            text_fragment.TextState.MeasureString(text_fragment.Text)
                            + value
                            + innerBorderHeight[cell_count] + 0.01;
                    }
                    else if (cell.Paragraphs[0] is HtmlFragment)
                    {
                        FormattedFragment formatted_fragment = cell.Paragraphs[0] as FormattedFragment;
                        full_width = 0;
                        for (i = 0; i < this.GetColumnWidths().Length; i++)
                        {
                            if (cell_count != i)
                            {
                                full_width += this.GetColumnWidths()[i];
                            }
                        }
                        // HTML is measured against maximumWidth minus the widths of the other
                        // columns.
                        local_x = formatted_fragment.MeasureWidth(maximumWidth - full_width);
                    }

                    // Only single-column cells widen their column, and widths only ever grow.
                    if (local_x > summary_width && cell.ColSpan == 1)
                    {
                        this.GetColumnWidths()[cell_count] = local_x;
                    }
                }
            }

            // With Broken set to None the widened columns are scaled back to the limit.
            if (this.Broken == TableBroken.None)
            {
                this.FitColumnsToWidth(maximumWidth);
            }
        }
        
        /// <summary>
        /// Clones spanned cells into the covered positions.
        /// </summary>
        /// <param name="row">Row that conatins cells to clone</param>
        /// <param name="rowIndex">Row index</param>
        private void CloneSpannedCells(Row row, int rowIndex)
        {
            for (int cell_index = 0; cell_index < row.Cells.Count; cell_index++)
            {
                Cell cell = row.Cells[cell_index];
                // Every cell, spanned or not, takes its column's width. An index past the last
                // column gets the last column's width.
                cell.SetWidth(this.GetColumnWidth(cell_index));

                if (cell.RowSpan == 1 && cell.ColSpan == 1)
                {
                    continue;
                }

                // Existing clones are skipped so they never produce clones of their own.
                if (cell.GetIsSpanClone())
                {
                    continue;
                }
                // For a cell with RowSpan 2 and ColSpan 2 at (r, c), clones go to (r, c+1), (r+1,
                // c) and (r+1, c+1); the origin itself is skipped.
                for (int clone_row = rowIndex; clone_row < cell.RowSpan + rowIndex; clone_row++)
                {
                    for (int clone_cell = cell_index; clone_cell < cell.ColSpan + cell_index; clone_cell++)
                    {
                        if (clone_row == rowIndex && clone_cell == cell_index)
                        {
                            continue;
                        }

                        Cell cloned_cell = cell.Clone() as Cell;
                        Row clone_row_used;
                        // A span reaching past the last row creates no clone there. Instead the
                        // last row's cell in this column is uncovered and given the full RowSpan.
                        if (clone_row > (this.Rows.Count - 1))
                        {
                            this.Rows[this.Rows.Count - 1].Cells[cell_index].SetIsSpanCovered(false);
                            this.Rows[this.Rows.Count - 1].Cells[cell_index].RowSpan = cell.RowSpan;
                            continue;
                        }
                        else
                        {
                            clone_row_used = this.Rows[clone_row];
                        }

                        // Inserting shifts later cells right, so the cells after a span keep their
                        // column indexes. Rows too short simply get the clone appended.
                        if (clone_row_used.Cells.Count > clone_cell)
                        {
                            clone_row_used.Cells.Insert(clone_cell, cloned_cell);
                        }
                        else
                        {
                            clone_row_used.Cells.Add(cloned_cell);
                        }
                        cloned_cell.SetIsSpanClone(true);

                        // Every clone except the bottom-right one becomes a 1x1 covered
                        // placeholder. The bottom-right clone keeps the spans and stays uncovered,
                        // and DrawSpannedCells looks for exactly that clone.
                        if (clone_row != ((cell.RowSpan + rowIndex) - 1) || clone_cell != ((cell.ColSpan + cell_index) - 1))
                        {
                            cloned_cell.ColSpan = 1;
                            cloned_cell.RowSpan = 1;
                            cloned_cell.SetIsSpanCovered(true);
                        }
                    }
                }
                // The origin is marked covered after its clones are placed.
                cell.SetIsSpanCovered(true);
            }
        }

        /// <summary>
        /// Prepares column widths and spanned cells before the layout
        /// </summary>
        /// <param name="maximumTableWidth">Max allowed table width</param>
        private void PrepareColumns(double maximumTableWidth)
        {
            // Preparation happens once. Widths are still null when ColumnWidths is unset and there
            // are no rows, and then there is nothing to prepare.
            if (this.isLayoutPrepared || this.GetColumnWidths() == null)
            {
                return;
            }

            double[] inner_border_height = new double[this.GetColumnWidths().Length];
            double inner_border_width, height;
            int j;
            Row row;
            for (int i = 0; i < inner_border_height.Length; i++)
            {
                inner_border_height[i] = 0;
                // AutoFitToContent starts every column at 0, so widths come only from measured
                // content plus borders.
                if (this.ColumnAdjustment == DraneZo.ColumnAdjustment.AutoFitToContent)
                {
                    this.GetColumnWidths()[i] = 0;
                }
            }

            for (int i = 0; i < this.Rows.Count; i++)
            {
                row = this.Rows[i];
                if (row != null)
                {
                    // The widest row's cell count is kept for the equal split under
                    // AutoFitToWindow.
                    if(row.Cells.Count>this.GetMaxCellCount())
                        this.SetMaxCellCount(row.Cells.Count);
                    // Table defaults are applied before cell borders are read, so inherited
                    // borders count toward the width.
                    row.ApplyTableDefaults(this);
                    for (j = 0; j < row.Cells.Count; j++)
                    {
                        Cell cell = row.Cells[j];
                        // A cell still on Center takes the row's vertical alignment when the row
                        // sets one; any other cell value is kept.
                        if(row.VerticalAlignment != DraneZo.VerticalAlignment.None && (cell.VerticalAlignment==DraneZo.VerticalAlignment.Center))
                            cell.VerticalAlignment = row.VerticalAlignment;

                        // Per column, the widest left-plus-right border of any row is kept. The
                        // index check guards rows with more cells than there are widths.
                        if (cell.Border != null)
                        {
                            inner_border_width = GetHorizontalBorderWidth(cell.Border);
                            if (j < inner_border_height.Length && inner_border_height[j] < inner_border_width)
                            {
                                inner_border_height[j] = inner_border_width;
                            }
                        }

                        Table nestedTable = cell.GetNestedTable();
                        if (nestedTable != null && j < inner_border_height.Length)
                        {
                            inner_border_height[j] += nestedTable.GetTotalBorderWidth();
                        }
                    }
                }
            }

            Row temp_row;
            if (this.ColumnAdjustment == DraneZo.ColumnAdjustment.AutoFitToWindow)
            {
                // Each of the maxCellCount columns gets an equal share: a 600-point limit over 4
                // cells gives 150 each.
                height = maximumTableWidth / this.GetMaxCellCount();
                for (int i = 0; i < this.GetMaxCellCount(); i++)
                {
                    this.GetColumnWidths()[i] = height;
                }
            }

            // Unless borders are counted inside the widths, each column grows by its widest
            // border: a 100-point column with 1-point left and right borders becomes 102.
            if (!this.IsBordersIncluded)
            {
                for (j = 0; j < inner_border_height.Length; j++)
                {
                    this.GetColumnWidths()[j] += inner_border_height[j];
                }
            }

            for (int i = 0; i < this.Rows.Count; i++)
            {
                temp_row = this.Rows[i];
                // Each row can only widen columns. The overall width is clipped again after each
                // row when Broken is None.
                if (temp_row != null && this.ColumnAdjustment==DraneZo.ColumnAdjustment.AutoFitToContent)
                {
                    this.FitColumnsToContent(temp_row, inner_border_height, maximumTableWidth);
                }
            }

            // Span clones are created only after widths are final, because CloneSpannedCells
            // copies column widths into every cell.
            for (int i = 0; i < this.Rows.Count; i++)
            {
                temp_row = this.Rows[i];
                if (temp_row != null)
                {
                    this.CloneSpannedCells(temp_row, i);
                }
            }
            isLayoutPrepared = true;
        }

        /// <summary>
        /// Determine repeating rows height by rows heights sum.
        /// </summary>
        /// <returns>The sum of all repeating rows heights</returns>
        internal double GetRepeatingRowsHeight()
        {
            double ret_val = 0;
            for (int i = 0; i < this.RepeatingRowsCount; i++)
            {
                // RepeatingRowsCount must not exceed Rows.Count, and each of those rows must have
                // been laid out for its height to be meaningful.
                ret_val += this.Rows[i].GetLayoutHeight();
            }
            return ret_val;
        }

        /// <summary>
        /// Search for paragraph by specified id in all cells.
        /// </summary>
        /// <param name="id">Required paragraph's id</param>
        /// <returns>Object with specified id, or null if not found</returns>
        internal object FindParagraphById(string id)
        {
            foreach (Row row in this.Rows)
            {
                foreach (Cell cell_pars in row.Cells)
                {
                    foreach (BaseParagraph par in cell_pars.Paragraphs)
                    {
                        if (par.GetId() == id)
                        {
                            return par;
                        }

                        if (par is DraneZo.Text.TextFragment)
                        {
                            foreach (DraneZo.Text.TextSegment txppar in (par as DraneZo.Text.TextFragment).Segments)
                            {
                                if (txppar.GetAnchor() == id)
                                {
                                    return txppar;
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Summ all inner borders for width measurements
        /// </summary>
        /// <returns>The sum of column border widths</returns>
        internal double GetTotalBorderWidth()
        {
            double null_array = 0;
            Row temp_row;

            // Widths are resolved only to learn the column count. The 1000 limit matters only for
            // percentage entries and fit clipping.
            this.ResolveColumnWidths(1000, null);

            double[] innerBorderHeight = new double[this.GetColumnWidths().Length];
            for (int i = 0; i < innerBorderHeight.Length; i++)
            {
                innerBorderHeight[i] = 0;
            }

            for (int i = 0; i < this.Rows.Count; i++)
            {
                temp_row = this.Rows[i];
                if (temp_row != null)
                {
                    // Defaults are applied first, so inherited cell borders are counted.
                    temp_row.ApplyTableDefaults(this);

                    for (int j = 0; j < temp_row.Cells.Count; j++)
                    {
                        Cell current_cell = temp_row.Cells[j];
                        if (current_cell.Border != null)
                        {
                            double current_width = GetHorizontalBorderWidth(current_cell.Border);

                            if (innerBorderHeight[j] < current_width)
                            {
                                innerBorderHeight[j] = current_width;
                            }
                        }

                        Table temp_table = current_cell.GetNestedTable();
                        if (temp_table != null)
                        {
                            // Nested tables add their own border total recursively.
                            innerBorderHeight[j] += temp_table.GetTotalBorderWidth();
                        }
                    }
                }
            }

            for (int i = 0; i < innerBorderHeight.Length; i++)
            {
                null_array += innerBorderHeight[i];
            }

            return null_array;
        }

        /// <summary>
        /// Determine repeating columns width by widths sum.
        /// </summary>
        /// <returns>The sum of all repeating columns widths</returns>
        internal double GetRepeatingColumnsWidth()
        {
            double summary_width = 0;
            int j = 0;
            while (j < this.RepeatingColumnsCount)
            {
                // RepeatingColumnsCount must not exceed the number of resolved widths.
                double width = this.GetColumnWidths()[j];
                summary_width += width;
                ++j;
            }
            return summary_width;
        }

        /// <summary>
        /// Draw the cells spanned over several rows when a row is broken.
        /// </summary>
        /// <param name="row">Current row</param>
        /// <param name="rowIndex">Row index</param>
        /// <param name="page">Page that conatins table</param>
        /// <param name="operators">List to add graphic operators to</param>
        private void DrawSpannedCells(Row row, int rowIndex, Page page, List<Operator> operators)
        {
            for (int cell_count = 0; cell_count < row.Cells.Count; cell_count++)
            {
                Cell cell = row.Cells[cell_count];

                if (cell.RowSpan > 1)
                {
                    // Only the uncovered bottom-right clone keeps both the clone flag and a
                    // RowSpan above 1.
                    if (cell.GetIsSpanClone())
                    {
                        // Walks upward over covered cells to the row where the span's visible area
                        // starts. Row 0 is used when every cell above is covered.
                        int i = (rowIndex - 1);
                        while (i >= 0)
                        {
                            if (!this.Rows[i].Cells[cell_count].GetIsSpanCovered())
                            {
                                break;
                            }
                            --i;
                        }
                        if (i == -1)
                        {
                            i = 0;
                        }

                        // The clone takes the starting cell's rectangle with its bottom raised to
                        // this cell's top, so it renders in the part of the span above the broken
                        // row.
                        Rectangle rec = this.Rows[i].Cells[cell_count].GetRectangle().Clone() as Rectangle;
                        Cell cell_clone = cell.Clone() as Cell;
                        cell_clone.SetRectangle(rec);
                        cell_clone.GetRectangle().LowerLeftY = cell.GetRectangle().UpperRightY;
                        operators.AddRange(cell_clone.Render(this, page, 0, false));
                        // Content that did not fit is carried into the cell for the next page.
                        // Otherwise paragraphs in this column are cleared from this row onward,
                        // up to and including the next cell with RowSpan above 1.
                        if (cell_clone.Paragraphs.Count > cell_clone.GetRenderedParagraphCount())
                        {
                            cell.Paragraphs = cell_clone.Paragraphs;
                        }
                        else
                        {
                            i = rowIndex;
                            while (i < this.Rows.Count)
                            {
                                this.Rows[i].Cells[cell_count].Paragraphs.Clear();
                                if (this.Rows[i].Cells[cell_count].RowSpan > 1)
                                {
                                    break;
                                }
                                ++i;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the operators of the rows before the index to the list.
        /// </summary>
        /// <param name="simpleLineOperators">List to add operators to</param>
        /// <param name="index">Index up to which rows are processed</param>
        private void CollectRowOperators(List<Operator> simpleLineOperators, int index)
        {
            // Operators are moved and then cleared, so rows collected again later do not emit them
            // twice.
            for (int paragraph_count = 0; paragraph_count < index; ++paragraph_count)
            {
                if (this.Rows[paragraph_count] != null)
                {
                    simpleLineOperators.AddRange(this.Rows[paragraph_count].GetOperators());
                    this.Rows[paragraph_count].GetOperators().Clear();
                }
            }
        }

        /// <summary>
        /// Creates the row holding the break text.
        /// </summary>
        /// <param name="x">X coordinates</param>
        /// <param name="y">Y coordinates</param>
        /// <param name="isSinglePage">Check if the document is one page only</param>
        /// <param name="maxWidth">Maximum table width</param>
        /// <param name="bottomMargin">Bottom limit of the layout</param>
        /// <param name="page">Page</param>
        /// <returns>Row with break text, or null if BreakText is null</returns>
        private Row CreateBreakRow(double x, double y, bool isSinglePage, double maxWidth,
            double bottomMargin, Page page)
        {
            if (this.BreakText == null)
            {
                return null;
            }
            int none = 0;
            // The break row is a clone of row 0 with its first cell's content replaced by
            // BreakText, so the table needs at least one row with a cell.
            Row first = this.Rows[0].Clone() as Row;
            Cell cell_first = first.Cells[0];
            cell_first.Paragraphs.Clear();
            cell_first.Paragraphs.Add(this.BreakText);
            first.LayoutRow(this, ref y, ref x, isSinglePage, maxWidth, bottomMargin, page, ref none);

            return first;
        }

        /// <summary>
        /// Lays out the rows and devides table if it exceeds page or remainder.
        /// </summary>
        /// <param name="x">Coordinates</param>
        /// <param name="y">Coordinates</param>
        /// <param name="isSinglePage">Check if documents conatins only 1 page</param>
        /// <param name="maxWidth">Maximum table width</param>
        /// <param name="bottomMargin">Bottom limit of the layout</param>
        /// <param name="page">Page</param>
        /// <param name="isBordersIncluded">Flag stored for continuation</param>
        /// <param name="innerOperators">Borders, background and backups for fraction</param>
        /// <returns>True if table was laid out completely</returns>
        internal bool DrawRows(ref double x, ref double y, bool isSinglePage, double maxWidth,
            double bottomMargin, Page page, bool isBordersIncluded, List<Operator> innerOperators)
        {
            // markedContentStart marks the first operator after the BDC. The background inserted
            // later then sits inside the marked-content sequence but ahead of all rows and
            // borders. It stays 0 when no BDC is written, which puts the background at the very
            // front of innerOperators.
            int markedContentStart = 0;
            // A BDC is written only when a tag is set and the id is non-negative. The constructor
            // sets the id to int.MinValue, so by default none is written. The EMC at the end
            // repeats the same test, so the two always pair up.
            if (string.IsNullOrEmpty(this.GetMarkedContentTag()) == false)
            {
                if (this.GetMarkedContentId() > -1)
                {
                    Dictionary<string, OperandValue> props = new Dictionary<string, OperandValue>();
                    props.Add(StringTable5.Lookup(-844124959), new OperandValue(this.GetMarkedContentId()));
                    innerOperators.Add(new DraneZo.Operators.BDC(this.GetMarkedContentTag(),
                        new OperandValue(props)));
                    markedContentStart = innerOperators.Count;
                }
            }

            // The flag is only stored here; ProcessVerticalBreak reads it back when it calls
            // DrawRows again for the next vertical slice.
            this.SetIsContinuation(isBordersIncluded);
            this.ResolveColumnWidths(maxWidth, page);
            if (this.Left != 0)
            {
                x = this.Left;
            }
            // A fixed Top is measured down from the top edge of the page: with a page height of
            // 842 and Top 100, y becomes 742. On a multi-page layout a Top larger than the page's
            // top margin is cleared, so a later call does not jump back to that absolute position.
            if (this.Top != 0)
            {
                y = page.Rect.Height - this.Top;
                if (!isSinglePage)
                {
                    if (this.Top > page.PageInfo.Margin.Top)
                    {
                        this.Top = 0;
                    }
                }
            }

            double decrementMarginHor = 0;  //When we use margin for table - we should decrease the width of table
            if (this.Margin != null) 
            {
                y = (y - this.Margin.Top);
                x = (x + this.Margin.Left);
                decrementMarginHor = (this.Margin.Left + this.Margin.Right); 
            }
            bool ret_val;
            Row row;
            double pageEndedCoordinateY = 0;

            var borderOffset = this.Border == null || this.Border.Left == null ? 
                (double)0 : this.Border.Left.LineWidth;

            // The origin moves down by the full top border width and right by the left border
            // width. start_x and start_y are taken after this, so rows start inside the border and
            // DrawBorder strokes outward from them.
            Table.AdjustForBorder(ref x, ref y, this.Border, borderOffset);
            double start_y = y;
            double start_x = x;

            double maximumWidthRow = 0;

            this.SetCurrentRow(0);
            ret_val = true;
            // PrepareColumns runs only once per table. Continuation pages reuse the widths and
            // span clones it produced. The limit excludes the table's horizontal margins: 500 wide
            // with margins of 20 and 30 gives 450.
            this.PrepareColumns(maxWidth - decrementMarginHor);

            // The break row is laid out here only to learn its height. Raising bottomMargin by
            // that height makes the rows stop early enough to leave room for the break text, which
            // is laid out again at the end.
            Row breakRow = this.CreateBreakRow(x, y, isSinglePage, maxWidth, bottomMargin, page);
            bottomMargin = bottomMargin + ((breakRow != null) ? breakRow.GetLayoutHeight() : 0);
            // With IsBroken off and Broken set to IsInNextPage, a table whose total height does
            // not fit above the bottom limit is not started here. The flags switch to IsBroken on
            // and Broken None, so the next attempt breaks the table normally, and false is
            // returned.
            if ((!this.IsBroken) && (this.Broken == TableBroken.IsInNextPage) &&
                (y - this.Rows.MeasureTotalHeight(this, page, y, bottomMargin)) < bottomMargin)
            {
                this.IsBroken = true;
                this.Broken = TableBroken.None;
                if (!string.IsNullOrEmpty(this.GetMarkedContentTag()) && this.GetMarkedContentId() > -1)
                {
                    innerOperators.Add(new DraneZo.Operators.EMC());
                }
                return false;
            }

            for (int count = 0; count < this.Rows.Count; count++)
            {
                pageEndedCoordinateY = 0;
                row = this.Rows[count];
                if (RepeatingRowsStyle != null && count < RepeatingRowsCount)
                {
                    foreach (Cell cell in row.Cells)
                    {
                        cell.ApplyTextState(RepeatingRowsStyle);
                        cell.BackgroundColor = RepeatingRowsStyle.BackgroundColor;
                    }
                }
                // Any of four conditions ends this page: a null row (the marker
                // ProcessVerticalBreak appends), a row flagged for a new page, no space left above
                // the bottom limit, or LayoutRow reporting that the row did not fit. LayoutRow
                // comes last so it only runs when the first three pass, and it takes count by ref,
                // so it can move the loop index.
                if ((row == null)
                    || (row.IsInNewPage)
                    || (bottomMargin >= y)
                    || !(row.LayoutRow(this, ref y, ref x, isSinglePage, maxWidth, bottomMargin, page, ref count)))
                {
                    ret_val = false;
                    if ((isSinglePage) || (row == null))
                    {
                        break;
                    }
                    if (row.IsRowBroken)
                    {
                        this.DrawSpannedCells(row, count, page, row.GetOperators());
                    }
                    if (row.GetCurrentWidth() > maximumWidthRow)
                    {
                        maximumWidthRow = row.GetCurrentWidth();
                    }
                    if (row.IsInNewPage)
                    {
                        row.IsInNewPage = false;
                    }
                    // Header rows are replaced by clones whose formatted fragments are marked
                    // unmeasured. The copies repeated on the next page are then measured and
                    // rendered afresh instead of reusing this page's state.
                    for (int j = 0; j < this.RepeatingRowsCount; j++)
                    {
                        this.Rows[j] = this.Rows[j].Clone() as Row;
                        foreach (Cell cell in this.Rows[j].Cells)
                        {
                            this.ResetFormattedFragments(cell.Paragraphs);
                        }
                    }

                    // Only with IsBroken set and Broken either None or VerticalInSamePage are the
                    // placed rows flushed and removed here; every other mode leaves the row list
                    // whole and stops.
                    if (((this.Broken != TableBroken.None) &&
                        (this.Broken != TableBroken.VerticalInSamePage))
                        || (!this.IsBroken))
                    {
                        break;
                    }
                    // This is the number of data rows placed on this page, not counting the header
                    // rows. For example, with RepeatingRowsCount 2 and a failure at count 7, rows
                    // 2 to 6 (five rows) are flushed and removed, leaving the headers followed by
                    // row 7 for the next page.
                    int originalRowsCount = count - this.RepeatingRowsCount;
                    if (originalRowsCount >= 1)
                    {
                        // Operators of every row before count are moved into innerOperators before
                        // RemoveRange drops those rows; otherwise their drawing would be lost.
                        this.CollectRowOperators(innerOperators, count);
                        // For a row that was not split, the bottom of the last placed row is kept,
                        // so the table border can close at that row's edge rather than at a y that
                        // the failed layout attempt may have moved.
                        if (!row.IsRowBroken)
                        {
                            Row rowLast = this.Rows[count - 1];
                            if (rowLast != null && rowLast.CurrentY.HasValue)
                            {
                                pageEndedCoordinateY = rowLast.CurrentY.Value;
                            }
                        }
                        this.Rows.RemoveRange(this.RepeatingRowsCount, originalRowsCount);
                    }

                    // When no data row fit and the page did not start at the top, the header rows
                    // and the first data row (i runs up to RepeatingRowsCount inclusive) lose
                    // their operators. The whole block then moves to the next page instead of
                    // leaving headers alone at the bottom.
                    if (originalRowsCount <= 0 && !row.IsRowBroken && !row.IsAtPageTop())
                    {
                        for (int i = 0; i <= this.RepeatingRowsCount; i++)
                        {
                            if (i < this.Rows.Count)
                            {
                                this.Rows[i].GetOperators().Clear();
                            }
                        }
                    }                        

                    // CurrentRow now holds the number of data rows placed on this page. A value of
                    // 0 with header rows present suppresses the border and background below.
                    this.SetCurrentRow(originalRowsCount);
                    break;
                }
                else
                {
                    // LayoutRow advances x across the cells, so it returns to the row start after
                    // every placed row.
                    x = start_x;
                    if (row.GetCurrentWidth() > maximumWidthRow)
                    {
                        maximumWidthRow = row.GetCurrentWidth();
                    }
                    this.SetCurrentRow(count + 1);
                }
            }

            // With VerticalInSamePage and an unfinished slice, neither border nor background is
            // drawn here.
            if ((ret_val) || (this.Broken != TableBroken.VerticalInSamePage))
            {
                this.CollectRowOperators(innerOperators, this.Rows.Count);

                if (this.Border != null)
                {
                    // A page that carries header rows but no data row gets no frame, and no
                    // background below.
                    if(this.GetCurrentRow()>0 || (this.RepeatingRowsCount == 0))
                    {
                        // y grows upward here, so the larger of the two values is the higher edge,
                        // and the frame closes at the last placed row's bottom when that is above
                        // the current y.
                        Table.DrawBorder(this.Border,
                            new Point(start_x, start_y),
                            new Point(start_x + maximumWidthRow,
                            pageEndedCoordinateY > y ? pageEndedCoordinateY : y),
                            innerOperators, this.CornerStyle);
                        // y moves below the bottom border, so following content does not overlap
                        // it.
                        y -= Table.GetScaledLineWidth(this.Border.Bottom);
                    }
                }
                if (this.BackgroundColor != null)
                {
                    if (this.GetCurrentRow() > 0 || (this.RepeatingRowsCount == 0))
                    {
                        List<Operator> tempOperators = new List<Operator>();
                        // The height is y minus start_y, which is negative because y moved down:
                        // start_y 700 and y 500 give -200, filling downward from the start point.
                        Table.DrawBackground(new Point(start_x, start_y), maximumWidthRow, y - start_y,
                            this.BackgroundColor, tempOperators, 0, 0);

                        // Inserting in reverse at one fixed index keeps the background operators
                        // in their own order. It also puts them before the rows and borders, so
                        // the fill is painted underneath.
                        for (int count = tempOperators.Count - 1; count >= 0; count--)
                        {
                            innerOperators.Insert(markedContentStart, tempOperators[count]);
                        }
                    }
                }
            }
            // Vertical mode always goes on to the right-hand part. VerticalInSamePage does so only
            // after the current slice finished.
            if ((this.Broken == TableBroken.Vertical) || ((ret_val) && (this.Broken == TableBroken.VerticalInSamePage)))
            {
                if (this.Broken == TableBroken.VerticalInSamePage)
                {
                    // AdjustForBorder adds the left border width again when DrawRows lays out the
                    // next slice, so it is taken off here to keep the slices aligned.
                    x = x - borderOffset;
                }
                ret_val = this.ProcessVerticalBreak(ref x, ref y, maxWidth, page, isSinglePage, innerOperators);
            }
            // The break row is laid out again at the current y. Subtracting its height restores
            // the original bottom limit raised above. Its operators are cleared first because the
            // measuring layout already produced some.
            if ((breakRow != null) && (!isSinglePage) && (!ret_val))
            {
                int dummy = 0;
                breakRow.GetOperators().Clear();
                breakRow.LayoutRow(this, ref y, ref x, isSinglePage, maxWidth, bottomMargin - breakRow.GetLayoutHeight(), page, ref dummy);
                innerOperators.AddRange(breakRow.GetOperators());
            }
            if (!string.IsNullOrEmpty(this.GetMarkedContentTag()) && this.GetMarkedContentId() > -1)
            {
                innerOperators.Add(new DraneZo.Operators.EMC());
            }

            return ret_val;
        }

       /// <summary>
       /// Gets the invariant culture info.
       /// </summary>
       /// <returns>The invariant culture info. Shouldn't be null</returns>
        private static System.Globalization.CultureInfo GetInvariantCulture()
        {
            // The invariant culture is cached on first use.
            if (Table.invariantCulture == null)
            {
               Table.invariantCulture = System.Globalization.CultureInfo.InvariantCulture;
            }
            return Table.invariantCulture;
        }

        /// <summary>
        /// Recognize width format and convert to points
        /// </summary>
        /// <param name="widthString">Width string</param>
        /// <returns>The width in points</returns>
        internal static double ParseMeasure(string widthString)
        {
            // A value containing the first marker loses its last two characters and is scaled by
            // 28.7. One containing the second loses four characters and is scaled by 72. Both
            // parse with the invariant culture, so "10" followed by the two-character marker gives
            // 287.
            if (widthString.IndexOf(StringTable5.Lookup(-844740031)) != -1)
            {
                return Convert.ToDouble(widthString.Substring(0, widthString.Length - 2), 
                    Table.GetInvariantCulture()) * 28.7;
            }
            if (widthString.IndexOf(StringTable5.Lookup(-844440505)) != -1)
            {
                return Convert.ToDouble(widthString.Substring(0, widthString.Length - 4),
                    Table.GetInvariantCulture()) * 72;
            }
             
            {
                // A plain number is parsed with the current culture first. If that throws and the
                // text contains the invariant decimal separator, it is parsed again with the
                // invariant culture.
                try
                {
                    return Convert.ToDouble(widthString,
                        System.Globalization.CultureInfo.CurrentCulture);
                }
                catch (FormatException e)
                {
                    if (widthString.Contains(System.Globalization.CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator))
                    {
                        return Convert.ToDouble(widthString,
                            System.Globalization.CultureInfo.InvariantCulture);
                    }
                    throw e;
                }
            }
        }

        /// <summary>
        /// Convert string format to array of double
        /// </summary>
        /// <param name="widths">Widths of columns string</param>
        /// <param name="maxWidth">Maximum header or table width</param>
        /// <param name="isTableFitToWindow">If the table should be fit to window</param>
        /// <returns>Array of double</returns>
        internal static double[] ParseColumnWidths(string widths, double maxWidth, bool isTableFitToWindow)
        {
            double local_max_width = 0;
            // Entries are separated by single spaces after the whole string is trimmed.
            string[] array_of_widths = widths.Trim().Split(new char[] { ' ' });
            double[] ret_widths = new double[array_of_widths.Length];
            for (int i = 0; i < array_of_widths.Length; i++)
            {
                double temp;                
                // A percentage is taken of maxWidth: "25%" with 400 gives 100. Percentages skip
                // the fit check and do not add to the running total. The number is parsed with the
                // current culture.
                if (array_of_widths[i].IndexOf("%") != -1)
                {
                    array_of_widths[i] = array_of_widths[i].Remove(array_of_widths[i].Length - 1, 1);
                    temp = (Convert.ToDouble(array_of_widths[i]) / 100) * maxWidth;
                }
                else
                {
                    temp = Table.ParseMeasure(array_of_widths[i]);
                    // In fit mode the first entry that overflows is cut to the remaining width and
                    // parsing stops, leaving later entries at 0. With a 300 limit, "100 150 120
                    // 80" gives 100, 150, 50, 0.
                    if (isTableFitToWindow)
                    {
                        if ((local_max_width + temp) > maxWidth)
                        {
                            ret_widths[i] = maxWidth - local_max_width;
                            return ret_widths;
                        }
                        else
                        {
                            local_max_width += temp;
                        }
                    }
                }
                ret_widths[i] = temp;
            }
            return ret_widths;
        }

        /// <summary>
        /// Calculates the column widths and corrects them if necessary
        /// </summary>
        /// <param name="maximumTableWidth">Maximum table width</param>
        /// <param name="page">Page of the table, may be null</param>
        internal void ResolveColumnWidths(double maximumTableWidth, Page page) 
        {
            // Under AutoFitToContent the widths come from content measured in PrepareColumns, and
            // recomputing here would overwrite them.
            if (this.isLayoutPrepared && ColumnAdjustment==DraneZo.ColumnAdjustment.AutoFitToContent)
            {
                //Do nothing - we already calculated all the sizes
                return;
            }
            
            // Without ColumnWidths there are as many columns as the widest non-null row, each
            // DefaultColumnWidth wide. With no rows the widths are left untouched.
            if (this.ColumnWidths == null)
            {
                if (Rows.Count > 0)
                {
                    int columnsCount = 0;
                    foreach (Row row in Rows)
                    {
                        if (row == null)
                        {
                            continue;
                        }
                        if (row.Cells.Count > columnsCount)
                        {
                            columnsCount = row.Cells.Count;
                        }
                    }

                    this.SetColumnWidths(new double[columnsCount]);
                    double dWidth = Table.ParseMeasure(DefaultColumnWidth);
                    for (int i = 0; i < columnsCount; i++)
                    {
                        this.GetColumnWidths()[i] = dWidth;
                    }
                }
            }
            else
            {
                double maxWidth = maximumTableWidth;
                // A fixed Left narrows the space. With a page, Left counts from the page edge, so
                // the left margin is given back: a 500 limit, Left 80 and margin 50 give 470.
                // Without a page, 80 is simply taken off, giving 420.
                if (this.Left != 0)
                {
                    maxWidth -= (page == null) ? this.Left : this.Left - page.PageInfo.Margin.Left;
                }
                
                // Overflowing entries are cut only when Broken is None and the table is not
                // centred; centred tables are scaled below instead.
                this.SetColumnWidths(Table.ParseColumnWidths(this.ColumnWidths, maxWidth, 
                    this.Broken == TableBroken.None && this.Alignment != DraneZo.HorizontalAlignment.Center));
            }


            if (this.Alignment == DraneZo.HorizontalAlignment.Center)
            {
                double sum = 0;

                for (int i = 0; i < this.GetColumnWidths().Length; i++)
                {
                    sum += this.GetColumnWidths()[i];
                }

                // A centred table wider than the limit is scaled proportionally, and Left is left
                // unchanged. Widths of 300 and 300 under a 480 limit become 240 each.
                if (sum > maximumTableWidth)
                {
                    // Table width is greater than page width, reduce width
                    for (int i = 0; i < this.GetColumnWidths().Length; i++)
                    {
                        this.GetColumnWidths()[i] = this.GetColumnWidths()[i] * maximumTableWidth / sum;
                    }
                    return;
                }
                // Centring sets Left to the page's left margin plus the table's left margin plus
                // half the spare width: margin 50, table margin 0, limit 500 and sum 400 give 100.
                // DrawRows then uses Left as x.
                this.Left = (float)((page == null ? 0 : page.PageInfo.Margin.Left) + 
                    this.Margin.Left + (maximumTableWidth - sum) / 2);
            }

            return;
        }

        /// <summary>
        /// Get width of the table
        /// </summary>
        /// <returns>The sum of the column widths in points</returns>
        public double GetWidth()
        {
            // Create empty Document and Page objects
            Document doc = new Document();
            Page page = doc.Pages.Add();
            // Layout runs on a clone in a throwaway document. This table's prepared state, span
            // clones and row list are not touched; the clone starts unprepared because Clone does
            // not copy that state.
            Table cloneTable = this.Clone() as Table; // to keep the table
            // Add table to Paragraphs collection of the Page object
            page.Paragraphs.Add(cloneTable);

            // Int32.MaxValue limits leave the layout effectively unconstrained, so only the column
            // widths decide the result.
            BaseParagraphFactory processor = new BaseParagraphFactory(
                page, page.Paragraphs, new List<Operator>(), Int32.MaxValue, Int32.MaxValue, new MarginInfo(),
                0, Int32.MaxValue, true, true, true, false, Alignment, true,
                this.VerticalAlignment, 0, this
                );

            processor.Process();

            // Total all columns
            double totalWidth = 0.0;
            for (int i = 0; i < cloneTable.GetColumnWidths().Length; i++)
            {
                totalWidth += cloneTable.GetColumnWidths()[i];
            }

            return totalWidth;
        }

        /// <summary>
        /// Resets the measured state of formatted fragments
        /// </summary>
        /// <param name="root">Paragraphs where we search for FormattedFragment objects</param>
        internal void ResetFormattedFragments(Paragraphs root)
        {
            foreach (BaseParagraph par in root)
            {
                if (par is FormattedFragment)
                {
                    (par as FormattedFragment).SetMeasured(false);
                }
            }
        }

        /// <summary>
        /// Get height of the table
        /// </summary>
        /// <param name="parentPage">Parent page</param>
        /// <returns>The content height in points</returns>
        public double GetHeight(Page parentPage = null)
        {
            double maxTableHeight;

            Document doc = new Document();
            Page page = doc.Pages.Add();
            page.Paragraphs.Add(this);

            // With a parent page the layout height is limited to that page's available height;
            // otherwise it is effectively unbounded.
            maxTableHeight = (parentPage != null) ? parentPage.PageInfo.GetAvailableHeight() : Int32.MaxValue;
            
            BaseParagraphFactory processor = new BaseParagraphFactory(
                page, 
                page.Paragraphs, 
                new List<Operator>(), 
                maxTableHeight, 
                Int32.MaxValue,
                new MarginInfo(),
                0, 
                Int32.MaxValue,
                true, 
                true, 
                true, 
                false, 
                Alignment, 
                true, 
                this.VerticalAlignment,
                0,
                null
                );

            int c;
            Cell cell;
            Row row;
            // This lays out the table itself, not a clone, starting from y = Int32.MaxValue. The
            // height is therefore Int32.MaxValue minus the final y.
            processor.Process();

            // The layout left the table prepared, with span clones inserted. Clearing the flag,
            // dropping the clones, uncovering the cells and unmeasuring fragments lets a later
            // real layout prepare the table from scratch.
            this.isLayoutPrepared = false;
            // The loops walk backward so removing a clone does not shift cells not yet visited.
            for (int i = this.Rows.Count - 1; i >= 0; i--)
            {
                row = this.Rows[i];

                for (c = row.Cells.Count - 1; c >= 0; c--)
                {
                    cell = row.Cells[c];
                    cell.SetIsSpanCovered(false);
                    if (cell.GetIsSpanClone())
                    {
                        row.Cells.Remove(cell);
                    }
                    else
                    {
                        this.ResetFormattedFragments(cell.Paragraphs);
                    }
                }
            }            
            return Int32.MaxValue - processor.GetCurrentY();
        }

        /// <summary>
        /// Set column text state
        /// </summary>
        /// <param name="colNumber">Number of column for change text state</param>
        /// <param name="textState">Text state which need set</param>
        public void SetColumnTextState(int colNumber, DraneZo.Text.TextState textState)
        {
            if (this.GetColumnTextStates() == null)
            {
                // On the first call the array is sized from the number of space-separated
                // ColumnWidths entries, so ColumnWidths must be set and colNumber must fall below
                // that count.
                int columsCount = this.ColumnWidths.Trim().Split(new char[] { ' ' }).Length;
                this.SetColumnTextStates(new DraneZo.Text.TextState[columsCount]);
            }
            this.GetColumnTextStates()[colNumber] = textState;
        }

        /// <summary>
        /// Import range of cells
        /// </summary>
        /// <param name="importedArray">Array with data for import</param>
        /// <param name="firstFilledRow">Row number from which we will change cells</param>
        /// <param name="firstFilledColumn">Column number from which we will change cells</param>
        /// <param name="isLeftColumnsFilled">Flag to detect what data should be filled - columns or rows</param>
        public void ImportArray(object[] importedArray, int firstFilledRow, int firstFilledColumn, bool isLeftColumnsFilled)
        {
            TableWriter2.FillCells(importedArray, this, firstFilledRow, firstFilledColumn, isLeftColumnsFilled, false);
        }

        /// <summary>
        /// Import DataTable to Table.
        /// </summary>
        /// <param name="importedDataTable">System.Data.DataTable import</param>
        /// <param name="isColumnNamesImported">Indicates import columns</param>
        /// <param name="firstFilledRow">Row number from which we will change cells</param>
        /// <param name="firstFilledColumn">Column number from which we will change cells</param>
        public void ImportDataTable(System.Data.DataTable importedDataTable, bool isColumnNamesImported,
            int firstFilledRow, int firstFilledColumn)
        {
            // int.MaxValue and 256 are passed as the row and column limits.
            TableWriter2.FillFromDataTable(importedDataTable, int.MaxValue, 256, this, firstFilledRow, firstFilledColumn,
                isColumnNamesImported, false);
        }

        /// <summary>
        /// Import DataTable to Table
        /// </summary>
        /// <param name="importedDataTable">System.Data.DataTable import</param>
        /// <param name="isColumnNamesShown">Indicates is column names shown</param>
        /// <param name="firstFilledRow">Row number from which we will change cells</param>
        /// <param name="firstFilledColumn">Column number from which we will change cells</param>
        /// <param name="maxRows">Rows count which we will export</param>
        /// <param name="maxColumns">Columns count which we will export</param>
        /// <param name="isHtmlSupported">Search for specific symbols. Not required if HTML substitution is not required</param>
        public void ImportDataTable(System.Data.DataTable importedDataTable, bool isColumnNamesShown,
            int firstFilledRow, byte firstFilledColumn, int maxRows, int maxColumns, bool isHtmlSupported = false)
        {
            TableWriter2.FillFromDataTable(importedDataTable, maxRows, maxColumns, this, firstFilledRow, firstFilledColumn,
                isColumnNamesShown, isHtmlSupported);
        }

        /// <summary>
        /// Import DataTable to Table
        /// </summary>
        /// <param name="importedDataTable">System.Data.DataTable import</param>
        /// <param name="sourceRowList">Filled rows identifiers</param>
        /// <param name="sourceColumnList">Filled columns identifiers</param>
        /// <param name="firstFilledRow">Row number from which we will change cells</param>
        /// <param name="firstFilledColumn">Column number from which we will change cells</param>
        /// <param name="showColumnNamesAsFirstRow">Show system.Data.DataTable column names as first Table row</param>
        /// <param name="isHtmlSupported">Search for specific symbols. Not required if HTML substitution is not required</param>
        public void ImportDataTable(System.Data.DataTable importedDataTable, int[] sourceRowList, int[] sourceColumnList,
            int firstFilledRow, int firstFilledColumn, bool showColumnNamesAsFirstRow, bool isHtmlSupported = false)
        {
            TableWriter2.FillFromDataTable(importedDataTable, sourceRowList, sourceColumnList, this, firstFilledRow, firstFilledColumn,
                showColumnNamesAsFirstRow, isHtmlSupported);
        }
        
        /// <summary>
        /// Provides import of all values from DataGrid to the table.
        /// </summary>
        /// <param name="webDataGrid">DataGrid object</param>
        /// <param name="firstFilledRow">Starting row in table</param>
        /// <param name="firstFilledColumn">Starting column in table</param>
        [Obsolete("Please use code that will extract data from DataGrid to System.Data.DataTable and then method use ImportDataTable instead.")]
        public void ImportDataGrid(System.Web.UI.WebControls.DataGrid webDataGrid, int firstFilledRow, byte firstFilledColumn)
        {
            // int.MaxValue and 256 are passed as the row and column limits.
            TableWriter2.FillFromDataGrid(webDataGrid, int.MaxValue, 256, this, firstFilledRow,
                firstFilledColumn);
        }

        /// <summary>
        /// Provides import of all values from DataGrid to the table.
        /// </summary>
        /// <param name="webDataGrid">DataGrid object</param>
        /// <param name="firstFilledRow">Starting row in table</param>
        /// <param name="firstFilledColumn">Starting column in table</param>
        /// <param name="maxRows">Maximum rows to fill in</param>
        /// <param name="maxColumns">Maximum columns to fill in</param>
        [Obsolete("Please use code that will extract data from DataGrid to System.Data.DataTable and then use method ImportDataTable instead.")]
        public void ImportDataGrid(System.Web.UI.WebControls.DataGrid webDataGrid, int firstFilledRow, byte firstFilledColumn, int maxRows, int maxColumns)
        {
            TableWriter2.FillFromDataGrid(webDataGrid, maxRows, maxColumns, this, firstFilledRow, firstFilledColumn);
        }
        
        /// <summary>
        /// Import DataView to Table
        /// </summary>
        /// <param name="sourceDataView">System.Data.DataView import</param>
        /// <param name="isColumnNamesImported">Put system.Data.DataView column names above the main array</param>
        /// <param name="firstFilledRow">Row number from which we will change cells</param>
        /// <param name="firstFilledColumn">Column number from which we will change cells</param>
        /// <param name="maxRows">Rows count which we will export</param>
        /// <param name="maxColumns">Columns count which we will export</param>
        public void ImportDataView(System.Data.DataView sourceDataView, bool isColumnNamesImported, 
            int firstFilledRow, int firstFilledColumn, int maxRows, int maxColumns)
        {
            TableWriter2.FillFromDataView(sourceDataView, maxRows, maxColumns, this, firstFilledRow, firstFilledColumn, isColumnNamesImported);
        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns>New table</returns>
        public override object Clone()
        {
            Table tab = new Table();
            for (int cur_row = 0; cur_row < this.Rows.Count; cur_row++)
            {
                Row row = this.Rows[cur_row];
                tab.Rows.Add(row.Clone() as Row);
            }
            // Rows are cloned one by one and Margin must be non-null. The marked-content settings
            // are not copied, so the new table keeps constructor defaults for them.
            tab.Margin = this.Margin.Clone() as MarginInfo;
            tab.CornerStyle = CornerStyle;
            tab.ColumnAdjustment = this.ColumnAdjustment;
            tab.BackgroundColor = BackgroundColor;
            tab.RepeatingRowsStyle = RepeatingRowsStyle;
            tab.RepeatingRowsCount = RepeatingRowsCount;
            tab.ColumnWidths = ColumnWidths;
            tab.Broken = Broken;
            if (DefaultCellBorder != null)
            {
                tab.DefaultCellBorder = DefaultCellBorder.Clone() as BorderInfo;
            }
            tab.DefaultColumnWidth = DefaultColumnWidth;
            if (Border != null)
            {
                tab.Border = Border.Clone() as BorderInfo;
            }
            if (DefaultCellPadding != null)
            {
                tab.DefaultCellPadding = DefaultCellPadding.Clone() as MarginInfo;
            }
            tab.DefaultCellTextState = DefaultCellTextState;
            tab.HorizontalAlignment = HorizontalAlignment;
            tab.Alignment = Alignment;
            tab.IsBordersIncluded = IsBordersIncluded;
            tab.RepeatingColumnsCount = RepeatingColumnsCount;
            tab.Left = Left;
            tab.Top = Top;
            tab.IsBroken = IsBroken;

            return tab;
        }

        /// <summary>
        /// Write object representation in XML format.
        /// </summary>
        /// <param name="xTW">Object for writing XML.Shouldn't be null.</param>
        internal override void WriteXmlContent(XmlTextWriter xTW)
        {
            // Attributes are written only when they differ from the constructor defaults. All of
            // them must come before base.WriteXmlContent and the child elements, because an XML
            // writer accepts attributes only before content.
            xTW.WriteStartElement(StringTable5.Lookup(-844735445));

            if (IsBordersIncluded)
            {
                xTW.WriteAttributeString(StringTable5.Lookup(-844440500), 
                    this.IsBordersIncluded.ToString());
            }
            if (this.CornerStyle != BorderCornerStyle.None)
            {
                // The corner style is written as its integer value, matching the integer read back
                // in ReadXmlContent.
                xTW.WriteAttributeString(StringTable5.Lookup(-844440476), 
                    ((int)(this.CornerStyle)).ToString());
            }
            if (this.BackgroundColor != null)
            {
                xTW.WriteAttributeString(StringTable5.Lookup(-845046378), 
                    this.BackgroundColor.ToString());
            }
            if (RepeatingRowsCount != 0)
            {
                xTW.WriteAttributeString(StringTable5.Lookup(-844440462), 
                    this.RepeatingRowsCount.ToString());
            }
            if (ColumnWidths != null)
            {
                xTW.WriteAttributeString(StringTable5.Lookup(-844463278), this.ColumnWidths);
            }
            if (this.Broken != TableBroken.None)
            {
                // Broken is written as an integer and read back with Convert.ToInt32.
                xTW.WriteAttributeString(StringTable5.Lookup(-844440567), 
                    ((int)(this.Broken)).ToString());
            }
            if (this.DefaultColumnWidth != StringTable5.Lookup(-844696548))
            {
                xTW.WriteAttributeString(StringTable5.Lookup(-844440548), this.DefaultColumnWidth);
            }
            if (Alignment != DraneZo.HorizontalAlignment.Left)
            {
                xTW.WriteAttributeString(StringTable5.Lookup(-844174534), 
                    this.Alignment.ToString());
            }
            if (Left != 0)
            {
                xTW.WriteAttributeString(StringTable5.Lookup(-844174610), this.Left.ToString());
            }
            if (Top != 0)
            {
                xTW.WriteAttributeString(StringTable5.Lookup(-844186389), this.Top.ToString());
            }
            // IsBroken defaults to true, so it is written only when false.
            if (!(this.IsBroken))
            {
                xTW.WriteAttributeString(StringTable5.Lookup(-844440525), 
                    this.IsBroken.ToString());
            }
            if (ColumnAdjustment != DraneZo.ColumnAdjustment.Customized)
            {
                // ColumnAdjustment is written by name, and ReadXmlContent restores it with
                // Enum.Parse.
                xTW.WriteAttributeString(StringTable5.Lookup(-844440380), 
                    this.ColumnAdjustment.ToString());
            }
            base.WriteXmlContent(xTW);

            if (this.Border != null)
            {
                xTW.WriteStartElement(StringTable5.Lookup(-844740035));
                this.Border.WriteXml(xTW);
                xTW.WriteEndElement();
            }
            if (this.DefaultCellBorder != null)
            {
                xTW.WriteStartElement(StringTable5.Lookup(-844445691));
                this.DefaultCellBorder.WriteXml(xTW);
                xTW.WriteEndElement();
            }
            if (this.DefaultCellPadding != null)
            {
                xTW.WriteStartElement(StringTable5.Lookup(-844445586));
                this.DefaultCellPadding.WriteNonZeroAttributes(xTW);
                xTW.WriteEndElement();
            }
            if (this.RepeatingRowsStyle != null)
            {
                this.RepeatingRowsStyle.WriteXml(xTW, StringTable5.Lookup(-844440355));
            }
            if (this.DefaultCellTextState != null)
            {
                this.DefaultCellTextState.WriteXml(xTW, StringTable5.Lookup(-844174444));
            }
            foreach (Row row in this.Rows) 
            {
                row.WriteXml(xTW);
            }
            xTW.WriteEndElement();
        }

        /// <summary>
        /// Read object representation from XML format.
        /// </summary>
        /// <param name="xTR">Object for reading XML.Shouldn't be null.</param>
        internal override void ReadXmlContent(XmlReader xTR)
        {
            int i;
            // Attributes absent from the XML keep their current values. Unknown attributes are
            // passed to the base class.
            for (i = 0; i < xTR.AttributeCount; i++)
            {
                xTR.MoveToAttribute(i);

                string name = xTR.Name;
                if (name == StringTable5.Lookup(-844440500))
                {
                    IsBordersIncluded = Convert.ToBoolean(xTR.Value);
                }
                else if (name == StringTable5.Lookup(-844440525))
                {
                    IsBroken = Convert.ToBoolean(xTR.Value);
                }
                else if (name == StringTable5.Lookup(-844440380))
                {
                    this.ColumnAdjustment = (ColumnAdjustment)Enum.Parse(this.ColumnAdjustment.GetType(), xTR.Value);
                }
                else if (name == StringTable5.Lookup(-844440476))
                {
                    this.CornerStyle = (BorderCornerStyle)Convert.ToInt32(xTR.Value);
                }
                else if (name == StringTable5.Lookup(-845046378))
                {
                    this.BackgroundColor = Color.Parse(xTR.Value);
                }
                else if (name == StringTable5.Lookup(-844440462))
                {
                    this.RepeatingRowsCount = Convert.ToInt32(xTR.Value);
                }
                else if (name == StringTable5.Lookup(-844463278))
                {
                    this.ColumnWidths = xTR.Value;
                }
                else if (name == StringTable5.Lookup(-844440548))
                {
                    this.DefaultColumnWidth = xTR.Value;
                }
                else if (name == StringTable5.Lookup(-844440567))
                {
                    this.Broken = (TableBroken)Convert.ToInt32(xTR.Value);
                }
                else if (name == StringTable5.Lookup(-844174534))
                {
                    this.Alignment = (DraneZo.HorizontalAlignment)Enum.Parse(typeof(DraneZo.HorizontalAlignment), xTR.Value);
                }
                else if (name == StringTable5.Lookup(-844186389))
                {
                    this.Top = Convert.ToSingle(xTR.Value);
                }
                else if (name == StringTable5.Lookup(-844174610))
                {
                    this.Left = Convert.ToSingle(xTR.Value);
                }
                else
                {
                    base.ReadXmlContent(xTR);
                }
            }
            bool needNotXmlRead = false;
            // Child readers leave the reader on the node after their element. needNotXmlRead makes
            // the loop handle that node without another Read, which would skip it.
            while (needNotXmlRead || xTR.Read())
            {
                needNotXmlRead = false;
                switch (xTR.NodeType)
                {
                    case XmlNodeType.Element:
                        string elementName = xTR.Name;
                        if (elementName == StringTable5.Lookup(-844740035))
                        {
                            this.Border = new BorderInfo();
                            this.Border.ReadXml(xTR);
                            needNotXmlRead = true;
                        }
                        else if (elementName == StringTable5.Lookup(-844445691))
                        {
                            this.DefaultCellBorder = new BorderInfo();
                            this.DefaultCellBorder.ReadXml(xTR);
                            needNotXmlRead = true;
                        }
                        else if (elementName == StringTable5.Lookup(-844445586))
                        {
                            this.DefaultCellPadding = new MarginInfo();
                            this.DefaultCellPadding.ReadXmlAttributes(xTR);
                            needNotXmlRead = true;
                        }
                        else if (elementName == StringTable5.Lookup(-844174444))
                        {
                            this.DefaultCellTextState = new DraneZo.Text.TextState();
                            this.DefaultCellTextState.ReadXml(xTR);
                            needNotXmlRead = true;
                        }
                        else if (elementName == StringTable5.Lookup(-844767397))
                        {
                            Row add_row = new Row();
                            add_row.ReadXml(xTR);
                            this.Rows.Add(add_row);
                            // A row reader that stops on an end element other than a row's has
                            // consumed the table's end tag, so reading ends here.
                            if ((xTR.NodeType == XmlNodeType.EndElement) && (xTR.Name != StringTable5.Lookup(-844767397)))
                            {
                                return;
                            }
                        }
                        else if (elementName == StringTable5.Lookup(-844440355))
                        {
                            this.RepeatingRowsStyle = new DraneZo.Text.TextState();
                            this.RepeatingRowsStyle.ReadXml(xTR);
                            needNotXmlRead = true;
                        }
                        else
                        {
                            base.ReadXmlContent(xTR);
                        }
                        break;
                    case XmlNodeType.EndElement:
                        // Reading stops at the table's own end element.
                        if (xTR.Name == StringTable5.Lookup(-844735445))
                        {
                            return;
                        }
                        break;
                }
            }
        }

        #endregion Methods
    }
}
