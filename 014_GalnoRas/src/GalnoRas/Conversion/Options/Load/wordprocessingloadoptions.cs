using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Fluent;
using GalnoRas.Conversion.Integration;
using GalnoRas.Conversion.Internal;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.Translation;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Options used to load WordProcessing documents.
    /// </summary>
    [Serializable]
    public partial class WordProcessingLoadOptions : LoadOptions, IResourceLoadingOptions, IPageNumberingLoadOptions, IFontSubstituteLoadOptions, IDocumentsContainerLoadOptions, IMetadataLoadOptions
    {
        /// <summary>
        /// A new instance of <see cref="WordProcessingLoadOptions"/> class with default settings.
        /// </summary>
        public WordProcessingLoadOptions()
        {
            // The list starts non-null and empty, so callers can add substitutes without a null
            // check. WhitelistedResources is not initialized and stays null until it is assigned.
            FontSubstitutes = new List<FontSubstitute>();
            // Each options object gets its own nested bookmark options, so changing one instance's
            // levels does not affect another instance.
            BookmarkOptions = new WordProcessingBookmarksOptions();
            // A fresh HyphenationOptions object is created here. It can still be set to null,
            // which the property summary ties to the built-in en-US dictionary.
            HyphenationOptions = new HyphenationOptions();
            // True by default, as the property summary states.
            EmbedTrueTypeFonts = true;
            // For containers, the default converts the owner collection.
            ConvertOwner = true;
            // Owned documents, such as embedded ones, are skipped unless the caller turns this on.
            ConvertOwned = false;
            // The scan goes at most two levels deep by default. This mirrors the Depth member of
            // IDocumentsContainerLoadOptions.
            Depth = 2;
            // Docx is only the starting value; inputs of another word-processing type need Format
            // set explicitly.
            Format = WordProcessingFileType.Docx;
            // Comments are shown in balloons unless another WordProcessingCommentDisplay value is
            // chosen.
            CommentDisplayMode = WordProcessingCommentDisplay.Balloon;
        }

        /// <summary>
        /// The type of a WordProcessing input document.
        /// </summary>
        public WordProcessingFileType Format { get => (WordProcessingFileType)base.Format; set => base.Format = value; }

        /// <summary>
        /// Whether to enable substitution by font name.
        /// </summary>
        public bool FontNameSubstitutionEnabled { get; set; }

        /// <summary>
        /// Whether to enable substitution by font config.
        /// </summary>
        public bool FontConfigSubstitutionEnabled { get; set; }

        /// <summary>
        /// Whether to enable substitution by font info.
        /// </summary>
        public bool FontInfoSubstitutionEnabled { get; set; }

        /// <summary>
        /// Default font to use when source font is not found.
        /// </summary>
        public string DefaultFont { get; set; }

        /// <summary>
        /// List of font substitutes.
        /// </summary>
        public IList<FontSubstitute> FontSubstitutes { get; set; }

        /// <summary>
        /// Controls embedding true type fonts.
        /// True by default.
        /// </summary>
        public bool EmbedTrueTypeFonts { get; set; }

        /// <summary>
        /// Specifies if the fields should be updated before loading (Microsoft Word specific).
        /// </summary>
        public bool UpdatePageLayout { get; set; }

        /// <summary>
        /// Specifies if field results such as tables of contents should be updated.
        /// Must have UpdatePageLayout enabled.
        /// In some cases, fields in word processing can retain figures (like generated Table of Contents) 
        /// from previous PageLayout. Those fields will be updated only if UpdatePageLayout and UpdateFields are true.
        /// Should be used when in some specific cases, that cannot be handled by the product.
        /// By default this value is set to False or Zero.
        /// </summary>
        public bool UpdateFields { get; set; }

        /// <summary>
        /// Specifies whether to disable update date field, if UpdateFields set as True. By default this value is set to Zero or False.
        /// </summary>
        public bool KeepDateFieldOriginalValue { get; set; }

        /// <summary>
        /// Encryption password (Microsoft Word specific).
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Use this property to hide changes.
        /// Changes to text that take place while the document is in Revisions view are marked as revisions. 
        /// You can hide these revision marks by using the SetHideWordTrackedChanges method.
        /// </summary>
        public bool HideWordTrackedChanges { get; set; }

        /// <summary>
        /// Use this property to change nested bookmarks hierarchy.
        /// </summary>
        public WordProcessingBookmarksOptions BookmarkOptions { get; set; }

        /// <summary>
        /// Defines whether forms fields must be converted as forms fields 
        /// allowing them to be filled after conversion. Only docx, rtf and odt formats support this.
        /// </summary>
        public bool PreserveFormFields { get; set; }

        /// <summary>
        /// Specifies whether text should be shaped during the layout.
        /// </summary>
        public bool UseTextShaper { get; set; }

        /// <summary>
        /// Whether resources (CSS, JavaScript, images, fonts, etc.) should be loaded at all. 
        /// Default value is \"false\".
        /// </summary>
        public bool SkipExternalResources { get; set; }

        /// <summary>
        /// Defines a document where the resources (CSS, JavaScript, images, fonts, etc.) are loaded.
        /// </summary>
        /// <value>
        /// The resource URI.
        /// </value>
        public IList<string> WhitelistedResources { get; set; }

        /// <summary>
        /// Specifies whether to convert bookmarks, comments, footnotes, endnotes, document variables and document properties as spans.
        /// </summary>
        public bool PreserveDocumentStructure { get; set; }

        /// <summary>
        /// When true, will generate page numbering at loading, so pages markup will be added to generated document. Used mainly for PDF, TIFF (format will add "page-number-x" attribute).
        /// </summary>
        public bool PageNumbering { get; set; }

        /// <summary>
        /// Gets or sets an optional set of values which can be used to modify the text hyphenation. 
        /// If this property is null then hyphenation will be performed using the 'en-US' dictionary supplied with the product.
        /// </summary>
        public HyphenationOptions HyphenationOptions { get; set; }

        /// <summary>
        /// Defines whether an owner collection of a document need to be converted or not while loading a container (like zip archive).
        /// </summary>
        public bool ConvertOwner { get; set; }

        /// <summary>
        /// Defines whether a collection of owned documents need to be converted or not while loading a container of documents (like embedded documents of a parent document).
        /// </summary>
        public bool ConvertOwned { get; set; }

        /// <summary>
        /// Scan max depth. The default value is 2.
        /// </summary>
        public int Depth { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether built-in document properties will be cleared.
        /// </summary>
        /// <value>
        /// <c>true</c> if yes; otherwise, <c>false</c>.
        /// </value>
        public bool ClearBuiltInDocumentProperties { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether custom document properties will be cleared.
        /// </summary>
        /// <value>
        /// <c>true</c> if yes; otherwise, <c>false</c>.
        /// </value>
        public bool ClearCustomDocumentProperties { get; set; }

        /// <summary>
        /// Gets or sets the comment display mode.
        /// </summary>
        /// <value>
        /// The comment display mode.
        /// </value>
        public WordProcessingCommentDisplay CommentDisplayMode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show the full name of the commenter in comment display or to show only the initials.
        /// </summary>
        /// <value>
        /// <c>true</c> if yes; otherwise, <c>false</c>.
        /// </value>        
        public bool ShowFullCommenterName { get; set; }


        /// <inheritdoc/>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Password is a component, so the same settings with a different password compare
            // unequal. CommentDisplayMode is compared as an Enumeration object.
            return new object[] { Format, Password, UpdatePageLayout, PreserveFormFields, FontNameSubstitutionEnabled, FontConfigSubstitutionEnabled, FontInfoSubstitutionEnabled, DefaultFont, EmbedTrueTypeFonts, HideWordTrackedChanges, PreserveDocumentStructure, PageNumbering, ClearBuiltInDocumentProperties, ClearCustomDocumentProperties, CommentDisplayMode, ShowFullCommenterName };
        }
    }
}
