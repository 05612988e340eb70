namespace DraneZo.Tagged
{
    /// <summary>
    /// Settings about position of the paragraph on the page
    /// </summary>
    public class PositionSettings
    {
        /// <summary>
        /// gets/sets alignment of the paragraph on the page
        /// </summary>
        public HorizontalAlignment HorizontalAlignment { get; set; }

        /// <summary>
        /// gets/sets the margin of paragraph
        /// </summary>
        public MarginInfo Margin { get; set; }

        /// <summary>
        /// gets/sets vertical alignment of the paragraph
        /// </summary>
        public VerticalAlignment VerticalAlignment { get; set; }

        /// <summary>
        /// gets/sets whether paragraph is the first in column
        /// </summary>
        public bool IsFirstParagraphInColumn { get; set; }

        /// <summary>
        /// gets/sets whether paragraph is kept with next
        /// </summary>
        public bool IsKeptWithNext { get; set; }

        /// <summary>
        /// gets/sets whether paragraph is in a new page
        /// </summary>
        public bool IsInNewPage { get; set; }

        /// <summary>
        /// gets/sets whether paragraphs is in line
        /// </summary>
        public bool IsInLineParagraph { get; set; }
    }
}
