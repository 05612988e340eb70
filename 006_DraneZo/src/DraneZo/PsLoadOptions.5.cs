/*
 * Load options for PostScript input: the constructor fixes LoadFormat to PS, FontsFolders starts
 * as null and ConvertFontsToTTF starts as true, and both are plain get/set wrappers.
 */
namespace DraneZo
{
    public sealed class PsLoadOptions : LoadOptions
    {
        private string[] _fontsFolders;
        private bool _convertFontsToTTF = true;

        public PsLoadOptions()
        {
            LoadFormat = LoadFormat.PS;
        }

        public string[] FontsFolders
        {
            get { return _fontsFolders; }
            set { _fontsFolders = value; }
        }

        public bool ConvertFontsToTTF
        {
            get { return _convertFontsToTTF; }
            set { _convertFontsToTTF = value; }
        }
    }
}
