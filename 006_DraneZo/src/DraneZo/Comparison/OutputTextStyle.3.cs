using System;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Defines text styles used to visually represent insertions, deletions,
    /// and unchanged parts in the generated comparison output.
    /// </summary>
    public class OutputTextStyle
    {
        /// <summary>
        /// Style applied to inserted text.
        /// </summary>
        private TextStyle InsertStyle;
        
        /// <summary>
        /// Style applied to deleted text.
        /// </summary>
        private TextStyle DeleteStyle;
        
        /// <summary>
        /// Style applied to unchanged text.
        /// </summary>
        private TextStyle EqualText;

        /// <summary>
        /// Determines whether deleted text should be rendered with strikethrough.
        /// </summary>
        private bool _strikethroughDeleted;
        
        /// <summary>
        /// Gets or sets the text style applied to inserted text.
        /// </summary>
        public TextStyle InsertedStyle
        {
            get
            {
                return InsertStyle;
            }

            set
            {
                // When passed to PdfOutputGenerator, a null style leaves the HTML generator's own
                // style for that kind of text.
                InsertStyle = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the text style applied to the deleted text.
        /// </summary>
        public TextStyle DeletedStyle
        {
            get
            {
                return DeleteStyle;
            }

            set
            {
                DeleteStyle = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the text style applied to the equals text.
        /// </summary>
        public TextStyle EqualStyle
        {
            get
            {
                return EqualText;
            }

            set
            {
                EqualText = value;
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether deleted text
        /// should be rendered with a strikethrough.
        /// </summary>
        public bool StrikethroughDeleted
        {
            get
            {
                return _strikethroughDeleted;
            }

            set
            {
                // Defaults to false. PdfOutputGenerator copies this value even when all three
                // styles are null.
                _strikethroughDeleted = value;
            }
        }
    }
}
