using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary> 
    /// Represents WordProcessing Load Options
    /// </summary>
    [Serializable]
    public partial class WordProcessingLoadOptions : LoadOptions, IResourceLoadingOptions, IPageNumberingLoadOptions, IFontSubstituteLoadOptions, IDocumentsContainerLoadOptions, IMetadataLoadOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether to embed True Type fonts while loading a document.
        /// </summary>
        /// <value>
        ///   <c>true</c> if True Type fonts should be embedded while loading a document; otherwise, <c>false</c>.
        /// </value>
        public bool? EmbedTrueTypeFonts { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to update pagination and page layout properties when converting a document.
        /// </summary>
        /// <remarks>Use this option only if you are faced with inaccurate pagination when converting specific documents. Enabling the option can lower performance due to additional calculations.</remarks>
        public bool UpdatePageLayout { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to update fields when converting a document.
        /// </summary>
        public bool UpdateFields { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to keep date fields original value.
        /// </summary>
        public bool KeepDateFieldOriginalValue { get; set; }

        /// <summary>
        /// Gets or sets the default font. 
        /// </summary>
        /// <value>Family name of the font. The value should contain a font name to be set as default.</value>
        public string DefaultFont { get; set; }

        /// <summary>
        /// Gets or sets the font substitutes. 
        /// </summary>
        /// <value>Font information to be set as font substitute.</value>
        public List<FontSubstitute> FontSubstitutes { get; set; }

        /// <summary>
        /// Gets or sets the document password.
        /// </summary>
        /// <value>The document password.</value>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to hide the word tracked changes.
        /// </summary>
        public bool HideWordTrackedChanges { get; set; }

        /// <summary>
        /// Specified the backwards compatiable Bookmarks outline. 
        /// </summary>
        public WordProcessingBookmarksOptions BookmarkOptions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether form fields shold be preserved in the converted document.
        /// </summary>
        public bool? PreserveFormFields { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether external resources should be skipped.
        /// </summary>
        /// <remarks>
        /// Related resources include images, etc. retrieved from URL.
        /// This property does not affect "src" attribute".
        /// </remarks>
        public bool SkipExternalResources { get; set; }

        /// <summary>
        /// Gets or sets the whitelisted resources. 
        /// </summary>
        /// <remarks>
        /// Resources from given domains will not be skipped even if <see cref="SkipExternalResources"/> is true.
        /// </remarks>
        public List<string> WhitelistedResources { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to preserve document structure. If value is true output file preserves outlines in form of bookmarks in PDF file.
        /// </summary>
        public bool PreserveDocumentStructure { get; set; }

        /// <summary>
        /// Gets or sets the page numbering option.
        /// </summary>
        public LoadPageNumbering PageNumbering { get; set; }

        /// <summary>
        /// Gets or sets a value indicating hyphenation options for a document. 
        /// </summary>
        /// <value>The hyphenation options.</value>
        public HyphenationOptions HyphenationOptions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether all owner documents should be converted along with parent document.
        /// </summary>
        public bool ConvertOwner { get; set; }

        /// <summary>
        /// Gets and sets a value indicating whether to convert embedded owned objects.
        /// </summary>
        public bool ConvertOwned { get; set; }

        /// <summary>
        /// Gets or sets a limit of conversion depth. The value should be greater than 0.
        /// Conversion depth defines number of iteration frequency through owners and owned objects conversion. 
        /// For example, conversion depth of 2 means that document is converted along with its owner 
        /// documents and their owners. 
        /// </summary>
        public int Depth { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to clear document built-in properties. 
        /// This option is only supported for spreadsheet, word processing, slides and pdf documents converted 
        /// to PDF format only.
        /// </summary>
        public bool ClearBuiltInDocumentProperties { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to clear other custom document properties. 
        /// This option is only supported for spreadsheet, word processing, slides and pdf documents converted 
        /// to PDF format only.
        /// </summary>
        public bool ClearCustomDocumentProperties { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether document with revisions will be printed along with
        /// revisions, just as revisions or without revisions.
        /// </summary>
        public CommentDisplayMode CommentDisplayMode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the full name("FirstName MiddleName LastName") of comment owner should be used to output the comment.
        /// If this value is true, we should use full name("FirstName MiddleName LastName").
        /// else only use first name with possible "[A]"
        /// </summary>
        public bool ShowFullCommenterName { get; set; }

        /// <summary>
        /// Enables advanced font name substitution based on epxlicit mappings to fallback font families 
        /// when the requested font is not available.Maps font names defined in font_name_substitutions.json.
        /// Enabled by default.
        /// </summary>
        public bool FontNameSubstitutionEnabled { get; set; }

        /// <summary>
        /// Enables generic configurable font-substitution rules (e.g. Helvetica → Arial, TimesNewRoman → Liberation Serif)
        /// track checked in FontConfigs.xml.If a document requests a font that isn't installed,
        /// GalnoRas.Conversion consults the substitution rules to select a closest-matching font.
        /// Enabled by default.
        /// </summary>
        public bool FontConfigSubstitutionEnabled { get; set; }

        /// <summary>
        /// Enables heuristic, attribute-driven font-substitution based on physical font metadata such as generic family,
        /// font style,font stretch, and so on.If an exact match for the requested physical font is not found on the system,
        /// GalnoRas.Conversion.PDF selects a closest-matching installed font to preserve the text appearance as much as possible.
        /// Enabled by default.
        /// </summary>
        public bool FontInfoSubstitutionEnabled { get; set; }

        /// <summary>
        /// Wraps the options into object the array, for use in presets
        /// </summary>
        [Obsolete("Use WrapMembers extension method instead")]
        public override IEnumerable<object> WrapInObjectArray()
        {
            // Every index in this sequence is part of the stored preset layout, so new values go
            // at the end to leave existing positions unchanged.
            yield return Format;
            // EmbedTrueTypeFonts and PreserveFormFields are nullable and may emit null, while the
            // other flags always emit true or false.
            yield return EmbedTrueTypeFonts;
            yield return UpdatePageLayout;
            yield return UpdateFields;
            yield return KeepDateFieldOriginalValue;
            // DefaultFont appears here and again as the final value, so the sequence holds it
            // twice and a preset compares it at both positions.
            yield return DefaultFont;
            yield return FontSubstitutes;
            // The password is part of the emitted values, so presets store and compare it.
            yield return Password;
            yield return HideWordTrackedChanges;
            // BookmarkOptions is a nested value object emitted as one entry, not flattened; it may
            // be null when never set.
            yield return BookmarkOptions;
            yield return PreserveFormFields;
            yield return SkipExternalResources;
            // WhitelistedResources and FontSubstitutes have no initializer, so null is stored
            // unless a caller assigns a list.
            yield return WhitelistedResources;
            yield return PreserveDocumentStructure;
            yield return PageNumbering;
            // HyphenationOptions is emitted as a single object and is null unless assigned.
            yield return HyphenationOptions;
            yield return ConvertOwner;
            yield return ConvertOwned;
            // Depth is stored as given, with 0 as the default; nothing here enforces a value above
            // 0.
            yield return Depth;
            yield return ClearBuiltInDocumentProperties;
            yield return ClearCustomDocumentProperties;
            yield return CommentDisplayMode;
            yield return ShowFullCommenterName;
            // Although described as enabled by default, these three flags have no initializer
            // here, so a new instance holds false for each.
            yield return FontNameSubstitutionEnabled;
            yield return FontConfigSubstitutionEnabled;
            yield return FontInfoSubstitutionEnabled;
            // This repeated DefaultFont keeps the sequence length at 27; dropping either copy
            // moves later positions in stored presets.
            yield return DefaultFont;
        }
    }
}
