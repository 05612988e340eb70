using DraneZo.Conversion;
using DraneZo.Linearization;

namespace DraneZo
{
    /// <summary>
    /// PsLoadOptions class is used when document is loading from PostScript/Encapsulated PostScript.
    /// </summary>
    public sealed class PsLoadOptions : LoadOptions
    {
        /// <summary>
        /// Stays null until a caller sets it.
        /// </summary>
        private string[] _fontsFolders;
        /// <summary>
        /// Type1 fonts are converted to TTF unless a caller turns this off.
        /// </summary>
        private bool _convertFontsToTTF = true;

        /// <summary>
        /// Инициализация параметров при чтении PostScript файла
        /// </summary>
        public PsLoadOptions() : base()
        {
            // Установка формата по умолчанию
            this._loadFormat = DraneZo.LoadFormat.PS;
        }
        

        /// <summary>
        /// Gets or sets the fonts folders.
        /// </summary>
        /// <value>The fonts folders.</value>
        public string[] FontsFolders 
        { 
            get 
            {
                // Returns the same array that was set, not a copy.
                return this._fontsFolders; 
            } 
            set 
            { 
                // The array is stored by reference, so a caller's later changes to its elements
                // show up here.
                this._fontsFolders = value; 
            } 
        }

        /// <summary>
        /// Gets or sets flag to convert Type1 fonts to TTF fonts.
        /// </summary>
        public bool ConvertFontsToTTF 
        { 
            get 
            { 
                return this._convertFontsToTTF; 
            } 
            set 
            { 
                this._convertFontsToTTF = value; 
            } 
        }
    }
}
