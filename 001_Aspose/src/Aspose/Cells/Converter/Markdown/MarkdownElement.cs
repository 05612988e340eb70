/*
 * Describes one Markdown element by its cell position, style, type, content and a link to the
 * element before it. Type, Style and PrecedingElement are read-only in public and can only be set
 * through the internal fields by code in the same assembly. Position and content also have public
 * setters.
 */
using System;

namespace Aspose.Cells.Converter.Markdown
{
    public class MarkdownElement
    {

        internal int m_Row;
        internal int m_Column;
        internal Style m_Style;
        internal MarkdownElementType m_Type;
        /// <summary>
        /// Exposed as PrecedingElement; it stays null unless code assigns this internal field.
        /// </summary>
        internal MarkdownElement m_Preceding;
        /// <summary>
        /// Typed as object, so Value accepts any content without a type check.
        /// </summary>
        internal object m_Content;

        /// <summary>
        /// MarkdownElement type
        /// </summary>
        public MarkdownElementType Type
        {
            get { return m_Type; }
        }

        /// <summary>
        /// 设置和获取MD元素的行
        /// </summary>
        public int RowIndex
        {
            get { return m_Row;}
            set
            {
                m_Row = value;
            }
        }

        /// <summary>
        /// 设置和获取MD元素的列
        /// </summary>
        public int ColumnIndex
        {
            get { return m_Column;}
            set
            {
                m_Column = value;
            }
        }

        /// <summary>
        /// Content
        /// </summary>
        public object Value
        {
            get { return m_Content; }
            set
            {
                m_Content = value;
            }
        }

        /// <summary>
        /// 获取这个元素之前的元素
        /// </summary>
        public MarkdownElement PrecedingElement
        {
            get { return this.m_Preceding; }
        }

        /// <summary>
        /// 获取元素样式
        /// </summary>
        public Style Style
        {
            get { return this.m_Style; }
        }
    }
}
