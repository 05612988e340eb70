using DraneZo.Text;

namespace DraneZo.Tagged
{
    /// <summary>
    /// Represents the position settings of a paragraph.
    /// </summary>
    public class PositionSettings
    {
        /// <summary>
        /// None of these values are checked or kept consistent by this class. Margin has no
        /// initializer, so it stays null until it is set.
        /// </summary>
        private HorizontalAlignment textAlignmentValue;
        private MarginInfo marginValue;
        private VerticalAlignment verticalAlignmentValue;

        /// <summary>
        /// All four flags start false. Nothing here stops contradictory pairs, such as IsInNewPage
        /// and IsInLineParagraph both being true.
        /// </summary>
        private bool isFirstInColumnValue;
        private bool isKeptWithNextValue;
        private bool isInNewPageValue;
        private bool isInLineParagraphValue;

        /// <summary>
        /// Gets or sets the horizontal alignment.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment { get => textAlignmentValue; set => textAlignmentValue = value; }

        /// <summary>
        /// Gets or sets the margin.
        /// </summary>
        public MarginInfo Margin { get => marginValue; set => marginValue = value; }

        /// <summary>
        /// Gets or sets the vertical alignment.
        /// </summary>
        public VerticalAlignment VerticalAlignment { get => verticalAlignmentValue; set => verticalAlignmentValue = value; }

        /// <summary>
        /// Gets or sets the value specifying whether the paragraph is the first paragraph in column.
        /// </summary>
        public bool IsFirstParagraphInColumn { get => isFirstInColumnValue; set => isFirstInColumnValue = value; }

        /// <summary>
        /// Gets or sets value specifying whether the paragraph is kept with the next paragraph.
        /// </summary>
        public bool IsKeptWithNext { get => isKeptWithNextValue; set => isKeptWithNextValue = value; }

        /// <summary>
        /// Gets or sets value specifying whether the paragraph is in new page.
        /// </summary>
        public bool IsInNewPage { get => isInNewPageValue; set => isInNewPageValue = value; }

        /// <summary>
        /// Gets or sets value specifying if the paragraph is in line paragraph.
        /// </summary>
        public bool IsInLineParagraph { get => isInLineParagraphValue; set => isInLineParagraphValue = value; }
    }
}
