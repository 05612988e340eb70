using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Integration.Video;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for PowerPoint presentation file types
    /// </summary>
    [Serializable]
    public class PresentationLoadOptions : LoadOptions, IResourceLoadingOptions, IDocumentsContainerLoadOptions, IMetadataLoadOptions
    {
        /// <summary>
        /// The video connector is kept in a private field with no public getter. Only internal code
        /// reads it, through GetVideoConnector.
        /// </summary>
        private IPresentationVideoConnector videoConnector;

        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationLoadOptions"></see> class.
        /// </summary> 
        public PresentationLoadOptions()
        {
            // The substitutes list starts empty rather than null. Hidden slides are shown by
            // default.
            FontSubstitutes = new List<FontSubstitute>();
            ShowHiddenSlides = true;
            ConvertOwner = true;
            // The presentation itself is converted, and embedded documents are skipped unless
            // ConvertOwned is set to true.
            ConvertOwned = false;
            Depth = 2;
            // Notes and comments both start at None, the normal page layout.
            NotesPosition = PresentationNotesPosition.None;
            CommentsPosition = PresentationCommentsPosition.None;
        }

        /// <summary>
        /// Gets or sets the format of conversion.
        /// </summary>
        public new PresentationFileType Format
        {
            get { return (PresentationFileType)base.Format; }
            set { base.Format = value; }
        }

        /// <summary>
        /// Gets or sets default font
        /// </summary>
        public string DefaultFont { get; set; }

        /// <summary>
        /// Gets font substitutions.
        /// </summary>
        public IList<FontSubstitute> FontSubstitutes { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show hidden slides during conversion as if they were visible.
        /// </summary>
        public bool ShowHiddenSlides { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether external resources should be skipped during conversion.
        /// </summary>
        public bool SkipExternalResources { get; set; }

        /// <summary>
        /// Gets list of whitelisted resources to process.
        /// </summary>
        public IList<string> WhitelistedResources { get; set; }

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
        /// Gets or sets a value indicating whether presentation document structure (grouping) will be preserved during the conversion.
        /// </summary>
        public bool PreserveDocumentStructure { get; set; }

        /// <summary>
        /// Gets the video connector (if implemented) for embedded videos processing during the conversion.
        /// </summary>
        internal IPresentationVideoConnector GetVideoConnector()
        {
            // This returns null until SetVideoConnector has been called with a non-null connector.
            return videoConnector;
        }

        private void AssignVideoConnector(IPresentationVideoConnector connector)
        {
            videoConnector = connector;
        }

        /// <summary>
        /// Set the video connector (if implemented) for embedded videos processing during the conversion.
        /// </summary>
        /// <param name="videoConnector">Implementation of the IPresentationVideoConnector interface.</param>
        public void SetVideoConnector(IPresentationVideoConnector videoConnector)
        {
            // A null argument is ignored, so a connector that was set earlier is kept and cannot
            // be cleared through this method.
            if (videoConnector == null)
                return;

            // set video connector
            AssignVideoConnector(videoConnector);
        }

        /// <summary>
        /// Gets or sets comments position.
        /// </summary>
        public PresentationCommentsPosition CommentsPosition { get; set; }

        /// <summary>
        /// Gets or sets notes.
        /// </summary>
        public PresentationNotesPosition NotesPosition { get; set; }

        /// <inheritdoc />
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // These components decide value equality. WhitelistedResources and the
            // video connector are not among them.
            yield return Format;
            yield return DefaultFont;
            yield return FontSubstitutes;
            yield return Password;
            yield return ShowHiddenSlides;
            yield return SkipExternalResources;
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
