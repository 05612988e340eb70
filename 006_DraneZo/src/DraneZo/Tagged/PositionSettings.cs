namespace DraneZo.Tagged
{
    /// <summary>
    /// Represents class which is used to manage cell paragraph position settings.
    /// </summary>
    public class PositionSettings
    {
        /// <summary>
        /// The alignment, margin and flags here are plain stored values with no validation; each
        /// property reads or writes its own field.
        /// </summary>
        private HorizontalAlignment horizontalAlignment;


        /// <summary>
        /// Null until assigned; nothing in this class creates a default margin.
        /// </summary>
        private MarginInfo margin;


        private VerticalAlignment verticalAlignment;


        /// <summary>
        /// All flags default to false until set.
        /// </summary>
        private bool isFirstParagraphInColumn;


        private bool isKeptWithNext;


        private bool isInNewPage;


        private bool isInLineParagraph;


        /// <summary>
        /// Get or set <see cref="HorizontalAlignment"/> type
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
        {
            get { return horizontalAlignment; }
            set { horizontalAlignment = value; }
        }


        /// <summary>
        /// Get or set <see cref="MarginInfo"/> type
        /// </summary>
        public MarginInfo Margin
        {
            get { return margin; }
            set { margin = value; }
        }


        /// <summary>
        /// Get or set <see cref="VerticalAlignment"/> type
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get { return verticalAlignment; }
            set { verticalAlignment = value; }
        }


        /// <summary>
        /// Paragraph is first in column
        /// </summary>
        public bool IsFirstParagraphInColumn
        {
            get { return isFirstParagraphInColumn; }
            set { isFirstParagraphInColumn = value; }
        }


        /// <summary>
        /// Lines in paragraph should be kept together
        /// </summary>
        public bool IsKeptWithNext
        {
            get { return isKeptWithNext; }
            set { isKeptWithNext = value; }
        }


        /// <summary>
        /// Paragraph will always appear in new page. 
        /// </summary>
        public bool IsInNewPage
        {
            // Setting this only records the request; nothing in this class checks it against the
            // other flags.
            get { return isInNewPage; }
            set { isInNewPage = value; }
        }   


        
        /// <summary>
        /// Determines in-line Paragraph object
        /// </summary>
        public bool IsInLineParagraph
        {
            get { return isInLineParagraph; }
            set { isInLineParagraph = value; }
        }        
    }
}
