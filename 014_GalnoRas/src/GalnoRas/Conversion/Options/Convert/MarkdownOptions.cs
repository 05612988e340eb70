using GalnoRas.Conversion.Contracts;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents conversion options for Markdown format.
    /// </summary>
    /// <remarks> This is an optional class. The options mentioned in this class conversion class are used to execute whenever format is md</remarks>
    [Serializable]
    public sealed class MarkdownOptions : ValueObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MarkdownOptions"/> class.
        /// </summary>        
        public MarkdownOptions()
        {
            this.ExportImagesAsBase64 = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to export images as Base64 in Markdown.
        /// </summary>
        /// <value>
        /// <c>true</c> if exporting images as Base64; otherwise, <c>false</c> .
        /// </value>
        public bool ExportImagesAsBase64 { get; set; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return this.ExportImagesAsBase64;
        }
    }
}
