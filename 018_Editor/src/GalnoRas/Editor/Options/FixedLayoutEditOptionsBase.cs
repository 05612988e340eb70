namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Provides a settings for edit options of documents with fixed content layout.
    /// </summary>
    public abstract class FixedLayoutEditOptionsBase : IEditOptions
    {
        private bool skipImages;
        private bool enablePagination;
        private PageRange pages = PageRange.AllPages;

        /// <summary>
        /// Gets or sets a value indicating whether images in the document should be skipped while html generation.
        /// </summary>
        /// <value><see langword="true"/> if images must be skipped; otherwise, <see langword="false"/> (default).</value>
        public bool SkipImages
        {
            get
            {
                return skipImages;
            }
            set
            {
                skipImages = value;
            }
        }

        /// <summary>
        /// Gets or sets the pages range to process.
        /// </summary>
        public PageRange Pages
        {
            get
            {
                return pages;
            }
            set
            {
                pages = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether document current markup should provide some information about pages beginnings and endings.
        /// </summary>
        /// <value>
        /// <c>true</c> if generated markup should contain some information about pages beginnings and endings; otherwise, <c>false</c>.
        /// </value>
        public bool EnablePagination
        {
            get
            {
                return enablePagination;
            }
            set
            {
                enablePagination = value;
            }
        }
    }
}
