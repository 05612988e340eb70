using System;
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Defines PowerPoint (New .pptx) which document will be loaded from.
    /// </summary>
    [Serializable]
    public partial class PresentationLoadOptions : LoadOptions, IResourceLoadingOptions, IDocumentsContainerLoadOptions, IMetadataLoadOptions
    {
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
        {
            // Order matters for equality; new presentation settings belong at the end.
            yield return this.Format;
            yield return this.DefaultFont;
            yield return this.FontSubstitutes;
            yield return this.Password;
            yield return this.HideComments;
            yield return this.ShowHiddenSlides;
            yield return this.SkipExternalResources;
            // The whitelist is yielded as one object, so equality depends on how that collection
            // compares, not on its items.
            yield return this.WhitelistedResources;
            yield return this.ConvertOwner;
            yield return this.ConvertOwned;
            yield return this.Depth;
            yield return this.ClearBuiltInDocumentProperties;
            yield return this.ClearCustomDocumentProperties;
            yield return this.PreserveDocumentStructure;
            yield return this.CommentsPosition;
            yield return this.NotesPosition;
        }
    }
}
