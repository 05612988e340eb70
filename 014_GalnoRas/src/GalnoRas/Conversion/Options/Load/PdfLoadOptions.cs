using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>  
    /// Represents optional parameters used to describe load options for different file types
    /// </summary>
    [Serializable]
    public sealed class PdfLoadOptions: LoadOptions, IPageNumberingLoadOptions, IFontSubstituteLoadOptions, IDocumentsContainerLoadOptions, IMetadataLoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfLoadOptions"></see> class.
        /// </summary> 
        public PdfLoadOptions()
        {
            // A PDF is converted as the main document, and files embedded in it are not converted
            // unless ConvertOwned is set to true.
            SetPdfFormat(PdfFileType.Pdf);
            ConvertOwner = true;
            ConvertOwned = false;
            // A nesting depth of 2 is the starting limit for embedded documents.
            Depth = 2;
        }

        /// <summary>
        /// Gets the format of conversion.
        /// </summary>
        public new PdfFileType Format
        {
            get { return (PdfFileType)base.Format; }
        }

        /// <summary>
        /// Format is get-only for callers, so this private helper is the only writer.
        /// </summary>
        private void SetPdfFormat(PdfFileType format)
        {
            base.Format = format;
        }

        /// <summary>
        /// Gets or sets a value indicating whether embedded files should be removed.
        /// </summary>
        public bool RemoveEmbeddedFiles { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether embedded JavaScript should be removed.
        /// </summary>
        public bool RemoveJavascript { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets default font
        /// </summary>
        public string DefaultFont { get; set; }

        /// <summary>
        /// Gets font substitutions.
        /// </summary>
        public IList<FontSubstitute> FontSubstitutes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to hide pdf annotations
        /// </summary>
        public bool HidePdfAnnotations { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to flatten all fields.
        /// </summary>
        public bool FlattenAllFields { get; set; }

        /// <summary>
        /// Gets or sets flag whether the pages should be numbered during the conversion process.
        /// </summary>
        public bool PageNumbering { get; set; }

        /// <summary>
        /// Gets a value indicating whether the owner document will be converted.
        /// </summary>
        public bool ConvertOwner { get; set; }

        /// <summary>
        /// Gets a value indicating whether the owned documents will be converted.
        /// </summary>
        public bool ConvertOwned { get; set; }

        /// <summary>
        /// Gets or sets the maximum depth of document nesting that will be converted.
        /// </summary>
        public int Depth { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether built-in document properties should be cleared.
        /// </summary>
        public bool ClearBuiltInDocumentProperties { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether custom document properties should be cleared.
        /// </summary>
        public bool ClearCustomDocumentProperties { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a font folder should be cleared.
        /// </summary>
        public bool ResetFontFolders { get; set; }

        /// <inheritdoc />
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            yield return RemoveEmbeddedFiles;
            yield return RemoveJavascript;
            yield return Password;
            yield return DefaultFont;
            yield return FontSubstitutes;
            yield return HidePdfAnnotations;
            yield return FlattenAllFields;
            yield return PageNumbering;
            yield return ConvertOwner;
            yield return ConvertOwned;
            yield return Depth;
            yield return ClearBuiltInDocumentProperties;
            yield return ClearCustomDocumentProperties;
            yield return ResetFontFolders;
        }
    }
}
