/*
 * Models one table row in the document's logical structure: it stores row-level layout settings
 * and creates the row's header and data cells. Most settings are plain fields that setters
 * overwrite without checks. The cell text state is created on first read. CreateTH and CreateTD
 * each get a new element from the object returned by gznt() and attach it through AppendChild, so
 * cells follow the order of the calls.
 */
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents TableTR element in the logical structure of the document. This class cannot be inherited.
    /// </summary>
    public sealed class TableTRElement : TableChildElement
    {
        /// <summary>
        /// Starts as Color.Empty, not a concrete color, until a caller assigns one.
        /// </summary>
        private Color backgroundColor = Color.Empty;
        private Row row;
        /// <summary>
        /// Border, DefaultCellBorder and DefaultCellPadding start null and are never created on
        /// demand, so readers must allow for null.
        /// </summary>
        private BorderInfo border;
        private BorderInfo defaultCellBorder;
        /// <summary>
        /// Both heights start at 0.0, and their setters store any double, including negative
        /// values, as given.
        /// </summary>
        private double minRowHeight = 0.0;
        private double fixedRowHeight = 0.0;
        private bool isInNewPage;
        private bool isRowBroken;
        private DraneZo.Text.TextState defaultCellTextState;
        private MarginInfo defaultCellPadding;
        private VerticalAlignment verticalAlignment;

        /// <summary>
        /// Internal, so only code inside this assembly creates rows; the base receives the TR
        /// structure type.
        /// </summary>
        internal TableTRElement(ElementParent parent, IDocumentObject documentObject)
            : base(parent, StructureTypeStandard.TR, documentObject)
        {
        }

        /// <summary>
        /// Hands back the stored Row reference itself.
        /// </summary>
        internal Row GetRow()
        {
            return row;
        }

        public Color BackgroundColor
        {
            get
            {
                return backgroundColor;
            }
            set
            {
                backgroundColor = value;
            }
        }

        public BorderInfo Border
        {
            get
            {
                return border;
            }
            set
            {
                border = value;
            }
        }

        public BorderInfo DefaultCellBorder
        {
            get
            {
                return defaultCellBorder;
            }
            set
            {
                defaultCellBorder = value;
            }
        }

        public double MinRowHeight
        {
            get
            {
                return minRowHeight;
            }
            set
            {
                minRowHeight = value;
            }
        }

        public double FixedRowHeight
        {
            get
            {
                return fixedRowHeight;
            }
            set
            {
                fixedRowHeight = value;
            }
        }

        public bool IsInNewPage
        {
            get
            {
                return isInNewPage;
            }
            set
            {
                isInNewPage = value;
            }
        }

        public bool IsRowBroken
        {
            get
            {
                return isRowBroken;
            }
            set
            {
                isRowBroken = value;
            }
        }

        public DraneZo.Text.TextState DefaultCellTextState
        {
            get
            {
                // Lazy creation means this getter never returns null. For example, after
                // DefaultCellTextState = null, the next read builds and keeps a fresh default
                // TextState.
                if (defaultCellTextState == null)
                {
                    defaultCellTextState = new DraneZo.Text.TextState();
                }
                return defaultCellTextState;
            }
            set
            {
                defaultCellTextState = value;
            }
        }

        public MarginInfo DefaultCellPadding
        {
            get
            {
                return defaultCellPadding;
            }
            set
            {
                defaultCellPadding = value;
            }
        }

        public VerticalAlignment VerticalAlignment
        {
            get
            {
                return verticalAlignment;
            }
            set
            {
                verticalAlignment = value;
            }
        }

        /// <summary>
        /// Appends TableTHElement as table header cell (parent must be TableTRElement).
        /// </summary>
        /// <returns>The created TableTHElement.</returns>
        public TableTHElement CreateTH()
        {
            TableTHElement tableTHElement = gznt().CreateTableTHElement();
            // The "as" cast yields null instead of throwing if AppendChild returns something other
            // than a TableTHElement.
            return AppendChild(tableTHElement, true) as TableTHElement;
        }

        /// <summary>
        /// Appends TableTDElement as table cell (parent must be TableTRElement).
        /// </summary>
        /// <returns>The created TableTDElement.</returns>
        public TableTDElement CreateTD()
        {
            TableTDElement tableTDElement = gznt().CreateTableTDElement();
            // Same pattern as CreateTH: a null result means AppendChild returned something other
            // than a TableTDElement.
            return AppendChild(tableTDElement, true) as TableTDElement;
        }
    }
}
