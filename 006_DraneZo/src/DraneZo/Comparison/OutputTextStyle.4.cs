namespace DraneZo.Comparison
{
    /// <summary>
    /// A style left null keeps the HTML generator's default for that kind of text; only
    /// StrikethroughDeleted is always copied.
    /// </summary>
    public class OutputTextStyle
    {
        private TextStyle _insertedStyle;
        private TextStyle _deletedStyle;
        private TextStyle _equalStyle;
        private bool _strikethroughDeleted;

        /// <summary>
        /// Get or set style of inserted text in output comparison pdf.
        /// </summary>
        public TextStyle InsertedStyle { get => _insertedStyle; set => _insertedStyle = value; }
        
        /// <summary>
        /// Get or set style of deleted text in output comparison pdf.
        /// </summary>
        public TextStyle DeletedStyle { get => _deletedStyle; set => _deletedStyle = value; }

        /// <summary>
        /// Get or set style of equal text in output comparison pdf.
        /// </summary>
        public TextStyle EqualStyle { get => _equalStyle; set => _equalStyle = value; }

        /// <summary>
        /// Get or set should we strikethrough deleted items in output comparison pdf.
        /// </summary>
        public bool StrikethroughDeleted { get => _strikethroughDeleted; set => _strikethroughDeleted = value; }

    }
}
