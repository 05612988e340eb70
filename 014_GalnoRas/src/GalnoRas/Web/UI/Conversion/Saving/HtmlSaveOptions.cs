namespace Galnoras.Web.UI.Conversion.Saving
{
    /// <summary>
    /// Both flags default to false: multiple files and no page border.
    /// </summary>
    public struct HtmlSaveOptions
    {
        private bool _singleFile;
        private bool _showPageBorder;
        
        /// <summary>
        /// Specifies whether multiple pages 
        /// are to be rendered as a single file or as multiple HTML files.
        /// </summary>
        public bool SingleFile
        {
            get { return _singleFile;}
            set { _singleFile = value; }
        }

        /// <summary>
        /// true if each document page should have border
        /// </summary>
        public bool ShowPageBorder {
            get { return _showPageBorder;}
            set { _showPageBorder = value; }
        }
    }
}
