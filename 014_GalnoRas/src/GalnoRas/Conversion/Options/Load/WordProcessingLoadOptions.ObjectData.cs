/*
 * Exposes the word processing load settings as a lazily evaluated sequence of property values in a
 * fixed order, covering format, fonts, fields, password, comments, bookmarks, resources, page
 * numbering, hyphenation, container and metadata settings. Each property is read only when
 * enumeration reaches it. Nested settings such as BookmarkOptions and HyphenationOptions are each
 * yielded as one item and are not expanded into their own values.
 */
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Converters;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.FileTypes.WordProcessing;
using System;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Set of options that are used in word processing document loading.
    /// </summary>
    [System.Serializable(), ]
    public partial class WordProcessingLoadOptions : LoadOptions, IResourceLoadingOptions, IPageNumberingLoadOptions, IFontSubstituteLoadOptions, GalnoRas.Conversion.Contracts.IDocumentsContainerLoadOptions, IMetadataLoadOptions
    {
        /// <summary>
        /// Stores object data in serialized form
        /// </summary>
        public global::System.Collections.Generic.IEnumerable<object> GetObjectData()
        {
            yield return Format;
            yield return EmbedTrueTypeFonts;
            yield return UpdatePageLayout;
            yield return UpdateFields;
            yield return KeepDateFieldOriginalValue;
            yield return DefaultFont;
            yield return AutoFontSubstitution;
            yield return FontSubstitutes;
            // Password is yielded as stored, so its value is part of anything built from this
            // sequence.
            yield return Password;
            yield return HideWordTrackedChanges;
            yield return HideComments;
            yield return BookmarkOptions;
            yield return PreserveFormFields;
            yield return SkipExternalResources;
            yield return WhitelistedResources;
            yield return PreserveDocumentStructure;
            // PageNumbering sits mid-sequence here, while WebLoadOptions yields it first, so
            // positions are specific to each class and cannot be matched across classes.
            yield return PageNumbering;
            yield return HyphenationOptions;
            yield return ConvertOwner;
            yield return ConvertOwned;
            yield return Depth;
            yield return ClearBuiltInDocumentProperties;
            yield return ClearCustomDocumentProperties;
            yield return CommentDisplayMode;
            yield return ShowFullCommenterName;
            yield return FontNameSubstitutionEnabled;
            yield return FontConfigSubstitutionEnabled;
            yield return FontInfoSubstitutionEnabled;
            yield return DefaultFont;
        }
    }
}
