using System;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Style of text in output document
    /// </summary>
    public class OutputTextStyle
    {
        /// <summary>
        /// Style of inserted text
        /// </summary>
        public TextStyle InsertedStyle
        {
            // When left null, the generator keeps its own inserted-text style.
            get;
            set;
        }

        /// <summary>
        /// Style of deleted text
        /// </summary>
        public TextStyle DeletedStyle
        {
            get;
            set;
        }
        /// <summary>
        /// Style of equal text
        /// </summary>
        public TextStyle EqualStyle
        {
            get;
            set;
        }


        /// <summary>
        /// If true, strikethrough deleted text.
        /// </summary>
        public bool StrikethroughDeleted
        {
            // Always passed to the generator, so the default false is applied too.
            get;
            set;
        }
    }
}
