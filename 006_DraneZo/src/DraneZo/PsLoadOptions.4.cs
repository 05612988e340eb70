using DraneZo.LogicalStructure;
using DraneZo.LogicalStructure.Marked;
using DraneZo.LogicalStructure.NonStruct;
using DraneZo.LogicalStructure.RichMedia;
using DraneZo.Text;
using DraneZo.Forms;
using DraneZo.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Represents load option for PostScript.
    /// </summary>
    public sealed class PsLoadOptions : LoadOptions
    {
        /// <summary>
        /// Stays null unless FontsFolders is set. The array is kept by reference, so later changes
        /// made by the caller are seen.
        /// </summary>
        private string[] _fonts;
        private bool _convertFontsToTTF = true;
        /// <summary>
        /// Instantiate PsLoadOptions.
        /// </summary>
        public PsLoadOptions()
        {
            // Every instance reports LoadFormat.PS. Font conversion to TTF is on unless it is
            // turned off.
            LoadFormat = LoadFormat.PS;
        }
        /// <summary>
        /// Gets or sets array of folders with fonts for PostScript. If not set the default value is null.
        /// </summary>
        public string[] FontsFolders { get => _fonts; set => _fonts = value; }
        /// <summary>
        /// Gets or sets a boolean indicating whether all the fonts should be converted to TTF. The default value is true.
        /// </summary>
        public bool ConvertFontsToTTF { get => _convertFontsToTTF; set => _convertFontsToTTF = value; }
    }
}
