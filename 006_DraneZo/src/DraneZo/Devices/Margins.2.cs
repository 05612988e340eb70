namespace DraneZo.Devices
{
    /// <summary>
    /// Defines the Margins used in the TiffSettings
    /// </summary>
    public sealed class Margins
    {
        /// <summary>
        /// Values are in pixels and are not validated, so zero and negative values are stored
        /// exactly as given.
        /// </summary>
        private int left;
        private int right;
        private int top;
        private int bottom;

        /// <summary>
        /// Initializes an instance of the Margins class
        /// </summary>
        /// <param name="left">
        /// Left margin specified in pixels
        /// </param>
        /// <param name="right">
        /// Right margin specified in pixels
        /// </param>
        /// <param name="top">
        /// Top margin specified in pixels
        /// </param>
        /// <param name="bottom">
        /// Bottom margin specified in pixels
        /// </param>
        public Margins(int left, int right, int top, int bottom)
        {
            // Parameter order is left, right, top, bottom; TiffDevice passes them to Spacing in
            // the same order, so both must change together.
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        ///<summary>
        /// Gets or sets the left margin specified in pixels
        /// </summary>
        public int Left 
        { 
            get { return left; }
            set { left = value; }
        }

        ///<summary>
        /// Gets or sets the right margin specified in pixels
        /// </summary>
        public int Right 
        { 
            get { return right; }
            set { right = value; }
        }

        ///<summary>
        /// Gets or sets the top margin specified in pixels
        /// </summary>
        public int Top 
        { 
            get { return top; }
            set { top = value; }
        }

        ///<summary>
        /// Gets or sets the bottom margin specified in pixels
        /// </summary>
        public int Bottom 
        { 
            get { return bottom; }
            set { bottom = value; }
        }
    }
}
