using DraneZo.Text;


namespace DraneZo
{
    /// <summary>
    /// Use this class to load PS file and it may be used in Document.Document constructor to create document based on input PS document.
    /// </summary>
    public sealed class PsLoadOptions : LoadOptions
    {
        /// <summary>
        /// Null means no extra font folders are given. The array reference is stored and returned
        /// as is.
        /// </summary>
        private string[] _fontsFolders = null;
        /// <summary>
        /// TrueType conversion stays on unless turned off.
        /// </summary>
        private bool _convertFontsToTTF = true;

        /// <summary>
        /// Creates PS load options.
        /// </summary>
        public PsLoadOptions() => LoadFormat = DraneZo.LoadFormat.PS;

        /// <summary>
        /// Gets and sets the array of fonts directories to load fonts from. Set this property if PostScript file contains fonts that are not embedded.
        /// </summary>
        public string[] FontsFolders { get => _fontsFolders; set => _fontsFolders = value; }

        /// <summary>
        /// Gets and sets the flag determine that fonts from PostScript file that can be should be converted to TrueType fonts.
        /// </summary>
        public bool ConvertFontsToTTF { get => _convertFontsToTTF; set => _convertFontsToTTF = value; }
    }
}
