using System;


using System.Linq;




namespace DraneZo

{
    /// <summary>

    /// ISaveOptions implementation that supports save to XPS

    /// </summary>

    public class XpsSaveOptions : UnifiedSaveOptions, IPipelineOptions

    {

        /// <summary>
        /// Null until the caller sets it, and nothing in this class supplies a fallback font name.
        /// </summary>
        private string _defaultFont;



        private bool _saveTransparentTexts;



        /// <summary>
        /// Same default of 100 as XpsLoadOptions. The setter stores any value without checks.
        /// </summary>
        private int _batchSize = 100;



        /// <summary>
        /// Backs the obsolete UseNewImagingEngine property and starts true.
        /// </summary>
        private bool _useCustomImagingEngine = true;



        /// <summary>
        /// Starts true, so fonts taken from the source document are used unless this is turned off.
        /// </summary>
        private bool _useEmbeddedTrueTypeFonts = true;





        #region Constructors



        /// <summary>

        /// Initializes a new instance of the XpsSaveOptions class.

        /// </summary>

        public XpsSaveOptions()

        {

            TargetFileFormat = SaveFormat.Xps;

        }



        #endregion



        /// <summary>

        /// Support saving transparent text into vector graphics.

        /// </summary>

        public bool SaveTransparentTexts

        {

            get { return this._saveTransparentTexts; }



            set { this._saveTransparentTexts = value; }

        }





        /// <summary>

        /// Gets or sets Chunk size (is required to render very large documents and define batch size of chunk). 100 is by default.

        /// </summary>

        public int BatchSize { get => this._batchSize; set => this._batchSize = value; }



        /// <summary>

        /// Sets default font that should be used to create missing glyphs

        /// </summary>

        public string DefaultFont { get => _defaultFont; set => _defaultFont = value; }



        /// <summary>

        /// Manages if the saved xps file should use original TrueType fonts retrieved from existing PDF file or if it is expected to use 4 built-in fonts(Courier, Times, Helvetica, Arial).

        /// </summary>

        public bool UseEmbeddedTrueTypeFonts { get => _useEmbeddedTrueTypeFonts; set => _useEmbeddedTrueTypeFonts = value; }



        /// <summary>

        /// Gets or sets whether the new imaging engine is used. True is by default.

        /// </summary>

        [Obsolete("UseNewImagingEngine is deprecated")]

        public bool UseNewImagingEngine { get => _useCustomImagingEngine; set => _useCustomImagingEngine = value; }

    }

}
