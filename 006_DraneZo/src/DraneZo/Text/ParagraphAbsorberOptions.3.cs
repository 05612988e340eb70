namespace DraneZo.Text
{
    /// <summary>
    /// Options for absorbing paragraphs of text on a pdf page.
    /// </summary>
    public sealed class ParagraphAbsorberOptions
    {
        /// <summary>
        /// The defaults equal the absorber's own ratios, so fresh options change only the search
        /// rectangle. The vertical ratio scales the grid height and limits empty rows inside a
        /// section. The horizontal ratio scales the width and limits empty columns, but never below
        /// the font-based floor that DetectSections sets.
        /// </summary>
        private double sectionUnbreakingVerticalOverride = 0.005;
        private double sectionUnbreakingHorizontalOverride = 0.005;
        /// <summary>
        /// When this is left null, no search options are set and the whole page is read.
        /// </summary>
        private Rectangle searchRectangle;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParagraphAbsorberOptions" /> class.
        /// </summary>
        public ParagraphAbsorberOptions()
        {
        }

        /// <summary>
        /// Gets or sets the horizontal union limit for sections of the paragraph.
        /// </summary>
        public double SectionUnbreakingHorizontalOverride
        {
            get => sectionUnbreakingHorizontalOverride;
            set => sectionUnbreakingHorizontalOverride = value;
        }

        /// <summary>
        /// Gets or sets the vertical union limit for sections of the paragraph.
        /// </summary>
        public double SectionUnbreakingVerticalOverride
        {
            get => sectionUnbreakingVerticalOverride;
            set => sectionUnbreakingVerticalOverride = value;
        }

        /// <summary>
        /// Gets or sets the search rectangle for absorb text on a pdf page.
        /// The default is an empty rectangle. In this case, a rectangle will correspond to the whole page.
        /// </summary>
        /// <example>
        /// An example of the rectangle in which the text will be searched
        /// for (the highlighted rectangle in the illustration).
        /// </example>
        /// <image src="WorkingWithParagraph_ParagraphSearchRectangle.png"/>
        public Rectangle SearchRectangle
        {
            get => searchRectangle;
            set => searchRectangle = value;
        }
    }
}
