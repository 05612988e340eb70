namespace Galnoras.Web.UI.Conversion.Saving
{
    /// <summary>
    /// All three values default to 0 and are not validated here.
    /// </summary>
    public struct ImageSaveOptions
    {
        private int _width;
        private int _height;
        private int _dpi;

        /// <summary>
        /// Width of the output image
        /// </summary>
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }
        
        /// <summary>
        /// Height of the output image
        /// </summary>
        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }
        
        /// <summary>
        /// Dpi of the output image
        /// </summary>
        public int Dpi
        {
            get { return _dpi; }
            set { _dpi = value; }
        }
    }
}
