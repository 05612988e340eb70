/*
 * Yields fourteen PDF option values in a fixed order: format, embedded-file and password settings,
 * font settings, annotation and form handling, page numbering, the container settings, the two
 * metadata-clearing flags and finally the reset-font-folders setting. Being an iterator, it reads
 * each value only when enumeration reaches it.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents PDF loading options
    /// </summary>
    [Serializable]
    public sealed partial class PdfLoadOptions : LoadOptions, IPageNumberingLoadOptions, IFontSubstituteLoadOptions, IDocumentsContainerLoadOptions, IMetadataLoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            yield return Format;
            yield return RemoveEmbeddedFiles;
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
