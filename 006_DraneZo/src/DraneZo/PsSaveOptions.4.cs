using System;
using DraneZo;
using DraneZo.Devices;
using System.Collections.Concurrent;

namespace DraneZo
{
    /// <summary>
    /// Represents save option for PostScript.
    /// </summary>
    public class PsSaveOptions : UnifiedSaveOptions
    {
        private bool _embedFonts = true;
        /// <summary>
        /// The name keeps its leading slash, the PostScript name syntax, and is used when
        /// EmbedFontAs is not set.
        /// </summary>
        private string _embedFontsAs = "/Courier";
        
        /// <summary>
        /// Instantiates PsSaveOptions.
        /// </summary>
        public PsSaveOptions()
        {
            // This constructor always gives PS; use the other one for EPS.
            SaveFormat = SaveFormat.Ps;
        }

        /// <summary> 
        /// Instantiates PsSaveOptions.
        /// </summary>
        /// <param name="saveFormat">Save format EPS or PS.</param>
        public PsSaveOptions(SaveFormat saveFormat)
        {
            // Only Eps and Ps are accepted. Any other format throws ArgumentException, whose
            // message begins with a line break.
            if(saveFormat == SaveFormat.Eps || saveFormat == SaveFormat.Ps)
            {
                SaveFormat = saveFormat;
            }
            else
            {
                throw new ArgumentException($"{Environment.NewLine}Wrong saveFormat. Supposed Eps or Ps.");
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether fonts are embedded. The default value is true.
        /// </summary>
        public bool EmbedFont { get => _embedFonts; set => _embedFonts = value; }
        /// <summary>
        /// Sets up fontname to be used to embed fonts as. Default value is "/Courier".
        /// </summary>
        public string EmbedFontAs { get => _embedFontsAs; set => _embedFontsAs = value; }
    }
}
