/*
 * Holds the insert, delete and equal text styles plus a strikethrough flag, which
 * PdfOutputGenerator converts into HTML styles.
 */
using System;

namespace DraneZo.Comparison
{
    public class OutputTextStyle
    {
        /// <summary>
        /// A style left null is skipped by PdfOutputGenerator, so the HTML generator keeps its own
        /// style for that operation.
        /// </summary>
        private TextStyle textStyleInsert;
        private TextStyle textStyleDelete;
        private TextStyle textStyleEqual;
        private bool strikethroughDeleted;

        public TextStyle InsertedStyle
        {
            get { return textStyleInsert; }
            set { textStyleInsert = value; }
        }

        public TextStyle DeletedStyle
        {
            get { return textStyleDelete; }
            set { textStyleDelete = value; }
        }

        public TextStyle EqualStyle
        {
            get { return textStyleEqual; }
            set { textStyleEqual = value; }
        }

        public bool StrikethroughDeleted
        {
            get { return strikethroughDeleted; }
            set { strikethroughDeleted = value; }
        }
    }
}
