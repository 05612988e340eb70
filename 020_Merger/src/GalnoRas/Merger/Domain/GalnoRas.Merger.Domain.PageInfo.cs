namespace GalnoRas.Merger.Domain
{
    /// <summary>
    /// Model which represents information about the document page.
    /// </summary>
    public class PageInfo
    {
        // Width of the page
        private int width;
        // Height of the page
        private int height;
        // Page Number
        private int pageNumber;

        /// <summary>
        /// No range checks: zero or negative sizes and page numbers are stored as given.
        /// </summary>
        public PageInfo(int width, int height, int pageNumber)
        {
            this.Width = width;
            this.Height = height;
            this.PageNumber = pageNumber;
        }

        public int Width { get { return width; } set { width = value; } }

        public int Height { get { return height; } set { height = value; } }

        public int PageNumber { get { return pageNumber; } set { pageNumber = value; } }
    }
}
