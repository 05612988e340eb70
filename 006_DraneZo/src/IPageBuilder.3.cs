/*
 * Page builder contract that is mostly getters: rows, cells and a column as IDomCollection; title,
 * content and root as IDomList; four side borders and a border style as BoundingElement; row span,
 * columns, width and height as IntegerOperand; plus spacing, margin, caption, header, footer,
 * padding and a parent node. Its actions are Begin, Finish, Insert with or without an index, and
 * Move by x and y or by an ewc offset.
 */
using System.Runtime.CompilerServices;

       internal interface IPageBuilder
    {
        IDomCollection GetRow();
        IDomCollection GetLastRow();
        IDomCollection GetFirstRow();
        IDomCollection GetNextCell();
        IDomCollection GetCell();
        IDomCollection GetColumn();
        IRange2 GetStyle();
        void SetStyle(IRange2 style);
        IDomList GetTitle();
        IDomList GetContent();
        IDomList GetRoot();
        IRunCollection GetSpacing();
        IRunCollection GetMargin();
        kct GetCaption();
        IDomNode GetParentNode();
        IntegerOperand GetRowSpan();
        IntegerOperand GetFirstColumn();
        IntegerOperand GetWidth();
        IntegerOperand GetHeight();
        IntegerOperand GetLastColumn();
        IAttributeCollection2 GetFooter();
        BoundingElement GetBottomBorder();
        BoundingElement GetRightBorder();
        BoundingElement GetTopBorder();
        BoundingElement GetLeftBorder();
        BoundingElement GetBorderStyle();
        ITimedResource GetHeader();
        IFragmentWalker GetPadding();
        void Begin();
        void Insert(IOutlineNode node);
        void Insert(int index , IOutlineNode node);
        void Move(double x , double y);
        /// <summary>
        /// Only the plain style has a setter; this computed style can only be read.
        /// </summary>
        IRange2 GetComputedStyle();
        void Move(ewc offset);
        void Finish();
        void SetContent(IDomList content);
        void SetPadding(IFragmentWalker padding);
    }
