using System;
using GalnoRas.Editor.Formats;
using System.Globalization;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    ///     Provides options which alter how a document is saved to different formats like word document, pdf, html etc
    /// </summary>
    public sealed class WordProcessingSaveOptions : ISaveOptions, ICloneable
    {
        private bool enablePagination;

        private string password;

        private WordProcessingFormats outputFormat;

        private CultureInfo locale;

        private CultureInfo localeBi;

        private CultureInfo localeFarEast;

        private bool optimizeMemoryUsage;

        private WordProcessingProtection protection;

        private FontEmbeddingOptions fontEmbedding;

        /// <summary>
        ///     Initializes a new instance of the <see cref="WordProcessingSaveOptions" /> class.
        /// </summary>
        /// <param name="outputFormat">
        ///     The output format.
        /// </param>
        public WordProcessingSaveOptions(WordProcessingFormats outputFormat)
        {
            this.OutputFormat = outputFormat;
        }

        /// <summary>
        /// Gets or sets the page setup mode of the output document.
        /// </summary>
        public bool EnablePagination { get => this.enablePagination; set => this.enablePagination = value; }

        /// <summary>
        /// Gets or sets the password to use for encrypting a document when save.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string Password { get => this.password; set => this.password = value; }

        /// <summary>
        /// Gets or sets the output format.
        /// </summary>
        /// <value>
        /// The format.
        /// </value>
        public WordProcessingFormats OutputFormat { get => this.outputFormat; set => this.outputFormat = value; }

        /// <summary>
        /// Gets or sets locale of the output document text.
        /// </summary>
        /// <value>
        /// The locale.
        /// </value>
        public CultureInfo Locale { get => this.locale; set => this.locale = value; }

        /// <summary>
        /// Gets or sets the bi-directional locale of the output document text.
        /// </summary>
        /// <value>
        /// The LocaleBi.
        /// </value>
        public CultureInfo LocaleBi { get => this.localeBi; set => this.localeBi = value; }

        /// <summary>
        /// Gets or sets the far east locale of the output document text.
        /// </summary>
        /// <value>
        /// The localeFarEast.
        /// </value>
        public CultureInfo LocaleFarEast { get => this.localeFarEast; set => this.localeFarEast = value; }

        /// <summary>
        /// Gets or sets a flag indicating whether to optimize memory usage when working with file.
        /// </summary>
        public bool OptimizeMemoryUsage
        {
            get { return optimizeMemoryUsage; }
            set { optimizeMemoryUsage = value; }
        }

        /// <summary>
        /// Gets or sets the output document protection.
        /// </summary>
        /// <value>
        /// The WordProcessing document protection.
        /// </value>
        public WordProcessingProtection Protection { get => this.protection; set => this.protection = value; }

        /// <summary>
        /// Gets or sets font embedding options.
        /// </summary>
        /// <value>
        /// The font embedding options.
        /// </value>
        public FontEmbeddingOptions FontEmbedding { get => fontEmbedding; set => fontEmbedding = value; }

        /// <summary>
        ///     Creates a copy of the current save options.
        /// </summary>
        /// <returns>
        ///     A copy of the current save options.
        /// </returns>
        public WordProcessingSaveOptions Clone()
        {
            return new WordProcessingSaveOptions(this.OutputFormat)
            {
                EnablePagination = this.EnablePagination,
                Locale = this.Locale,
                LocaleBi = this.LocaleBi,
                LocaleFarEast = this.LocaleFarEast,
                OptimizeMemoryUsage = this.OptimizeMemoryUsage,
                Password = this.Password,
                Protection = this.Protection,
                FontEmbedding = this.FontEmbedding
            };
        }

        /// <summary>
        ///     Clone options.
        /// </summary>
        /// <returns>
        ///     The <see cref="object" />.
        /// </returns>
        object ICloneable.Clone()
        {
            return this.Clone();
        }
    }
}
