using System;
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Defines PDF format which document will be loaded from.
    /// </summary>
    [Serializable]
    public sealed partial class PdfLoadOptions : LoadOptions, IPageNumberingLoadOptions, IDocumentsContainerLoadOptions, IMetadataLoadOptions
    {
        /// <summary>
        /// Gets load options properties and their values.
        /// </summary>
        /// <returns>Key-value pairs with load options properties.</returns> 
        protected internal override IEnumerable<object> GetProperties()
        {
            // Fourteen settings in fixed order; append new ones at the end so the sequence stays
            // stable.
            yield return this.Format;
            yield return this.RemoveEmbeddedFiles;
            // Password is compared, so the same file opened with different passwords gives unequal
            // sets.
            yield return this.Password;
            yield return this.DefaultFont;
            yield return this.FontSubstitutes;
            yield return this.HidePdfAnnotations;
            yield return this.FlattenAllFields;
            // PageNumbering is yielded as one object, so equality depends on how that object
            // compares.
            yield return this.PageNumbering;
            yield return this.ConvertOwner;
            yield return this.ConvertOwned;
            yield return this.Depth;
            yield return this.ClearBuiltInDocumentProperties;
            yield return this.ClearCustomDocumentProperties;
            yield return this.ResetFontFolders;
        }
    }
}
