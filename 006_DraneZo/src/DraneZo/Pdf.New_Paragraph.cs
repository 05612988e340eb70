namespace DraneZo
{
    /// <summary>
    /// Proprety class.This class used by Paragraph class to
    /// determinate wether new paragraph should be started
    /// from new page.
    /// </summary>
    public sealed class NewParagraphPlacementInfo
    {
        /// <summary>
        /// False by default; set it to start the paragraph on a new page.
        /// </summary>
        private bool startNewPage;

        /// <summary>
        /// Sets or gets the StartNewPage flag.
        /// </summary>
        public bool StartNewPage
        {
            get { return startNewPage; }
            set { startNewPage = value; }
        }
    }
}
