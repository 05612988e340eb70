namespace GalnoRas.Metadata.Common
{
    /// <summary>
    /// Represents the page information.
    /// </summary>
    public class PageInfo
    {
        private int width;
        private int height;
        private int pageNumber;

        /// <summary>
        /// Only this library creates pages, and the private setters keep the values fixed
        /// afterwards. Nothing is checked here, so zero or negative sizes are stored as given.
        /// </summary>
        internal PageInfo(int width, int height, int pageNumber)
        {
            Width = width;
            Height = height;
            PageNumber = pageNumber;
        }

        /// <summary>
        /// Gets the width of the page in pixels.
        /// </summary>
        public int Width
        {
            get { return width; }
            private set
            {
                width = value;
            }
        }

        /// <summary>
        /// Gets the height of the page in pixels.
        /// </summary>
        public int Height
        {
            get { return height; }
            private set
            {
                height = value;
            }
        }

        /// <summary>
        /// Gets the page number.
        /// </summary>
        public int PageNumber
        {
            get { return pageNumber; }
            private set
            {
                pageNumber = value;
            }
        }
    }
}
