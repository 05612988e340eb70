/*
 * Represents a tagged-PDF table element that keeps its row elements in a separate list alongside
 * the ordinary kid list, so rows can be reached and counted apart from any other kids. Each row is
 * added to both lists together, and the base Add/Insert also points the row's parent reference at
 * the table. The start and end row indices are stored but not interpreted here.
 */
using System.Collections;
namespace Aspose.Cells.Internal.Rendering
{
    /// <summary>
    /// 支持Marking列表
    /// </summary>
    internal class PdfTableStructElement : PdfStructElement
    {
        private ArrayList _rows;
        /// <summary>
        /// Both indices start at -1 until assigned.
        /// </summary>
        private int _startRowIndex = -1;
        private int _endRowIndex = -1;

        #region Constructeur

        public PdfTableStructElement(PdfContext context)
            : base(context, PdfStructElement.TableType)
        {
            _rows = new ArrayList();
        }
        #endregion
        #region Propriétés

        /// <summary>
        /// 获取／设置开始Row Index.
        /// </summary>
        public int StartRowIndex
        {
            get { return _startRowIndex; }
            set { _startRowIndex = value; }
        }

        /// <summary>
        /// 获取／设置结束Row Index.
        /// </summary>
        public int EndRowIndex
        {
            get { return _endRowIndex; }
            set { _endRowIndex = value; }
        }
        #endregion
        #region itemfuncy

        /// <summary>
        /// 追加新行。
        /// </summary>
        /// <param name="rowStructElement"></param>
        public int AddRow(PdfStructElement rowStructElement)
        {
            // Rows are also added as ordinary kids, so they are written inside the table's /K
            // array; the return value is the index in the kid list, not in _rows.
            _rows.Add(rowStructElement);
            return this.Add(rowStructElement);
        }

        /// <summary>
        /// 在指定位置插入新行。
        /// </summary>
        /// <param name="rowStructElement"></param>
        public void InsertRow(int index, PdfStructElement rowStructElement)
        {
            _rows.Insert(index, rowStructElement);
            // The same index is used for both lists, so the positions agree only while every kid
            // of the table is a row.
            this.Insert(index, rowStructElement);
        }

        /// <summary>
        /// 获取 Rows.
        /// </summary>
        public ArrayList Rows
        {
            get { return _rows; }
        }
        #endregion
    }
}
