namespace Galnoras.Signature.Common
{
    /// <summary>
    /// Contains constants.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Const values are copied into referencing assemblies when those compile, so changing one
        /// requires rebuilding them.
        /// </summary>
        public const string DefSignedFormsFolder = "My Forms";
        public const string DefSignedDocumentsFolder = "My Signed Documents";

        /// <summary>
        /// Day, month and four-digit year, zero-padded and separated by dots. Capital MM is month,
        /// while lowercase mm would be minutes.
        /// </summary>
        public const string DefaultDateFormat = "dd.MM.yyyy";
        public const string DefAttachmentsFolder = "Files";

        /// <summary>
        /// The signature field dimension scale factor
        /// </summary>
        public static readonly decimal SignatureFieldDimensionScaleFactor = 1.3m;

        /// <summary>
        /// The pdf page size scale factor
        /// </summary>
        public static readonly decimal PdfPageSizeScaleFactor = 2.083m;

        /// <summary>
        /// The signature text field font scale factor.
        /// </summary>
        public static readonly decimal SignatureTextFieldFontScaleFactor = 1.6m;
    
        /// <summary>
        /// The signature SVG draw scale factor.
        /// </summary>
        public static readonly decimal SignatureSvgDrawScaleFactor = 2.1m;
    
        /// <summary>
        /// The signature SVG type scale factor.
        /// </summary>
        public static readonly decimal SignatureSvgTypeScaleFactor = 2.1m;
    }
}
