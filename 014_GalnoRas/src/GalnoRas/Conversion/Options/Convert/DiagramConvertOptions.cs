using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents conversion options for diagram documents.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.ConvertOptions{GalnoRas.Conversion.FileTypes.DiagramFileType}" />
    [Serializable]
    public sealed partial class DiagramConvertOptions : CommonConvertOptions<DiagramFileType>
    {
        /// <summary>
        /// Gets or sets a value indicating whether to auto-fit page to drawing content.
        /// </summary>
        /// <value>
        /// A value indicating whether to auto-fit page to drawing content.
        /// </value>
        public bool AutoFitPageToDrawingContent { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagramConvertOptions"/> class.
        /// </summary>
        /// <remarks>
        /// Defaults:
        /// <list type="bullet">
        /// <item>
        /// <see cref="ConvertOptions{TFileTypes}.Format"/> is set to
        /// <see cref="DiagramFileType">DiagramFileTypes Vsdx</see> </item>
        /// </list>
        /// </remarks>
        public DiagramConvertOptions()
        {
            this.Format = DiagramFileType.Vsdx;            
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return base.GetEqualityComponents();            
            yield return this.AutoFitPageToDrawingContent;
            yield return this.Watermark;
            yield return this.PageNumber;
            yield return this.PagesCount;
        }
    }
}
