/*
 * Yields fifteen presentation option values in a fixed order: format, font and password settings,
 * hidden-slide and external-resource handling, the container settings, the metadata-clearing
 * flags, structure preservation and finally the comment and note positions. The whitelist is
 * yielded as one item, and each value is read only when the caller advances to it.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents presentations.
    /// </summary>
    [Serializable]
    public partial class PresentationLoadOptions : LoadOptions, IResourceLoadingOptions, IDocumentsContainerLoadOptions, IMetadataLoadOptions
    {
        /// <inheritdoc/>
        public override IEnumerable<object> GetEnumerator()
        {
            yield return Format;
            yield return DefaultFont;
            yield return FontSubstitutes;
            yield return Password;
            yield return ShowHiddenSlides;
            yield return SkipExternalResources;
            yield return WhitelistedResources;
            yield return ConvertOwner;
            yield return ConvertOwned;
            yield return Depth;
            yield return ClearBuiltInDocumentProperties;
            yield return ClearCustomDocumentProperties;
            yield return PreserveDocumentStructure;
            yield return CommentsPosition;
            yield return NotesPosition;
        }
    }
}
