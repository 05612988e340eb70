using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Conversion options for diagrams.
    /// </summary>
    [Serializable]
    public sealed partial class DiagramConvertOptions : CommonConvertOptions<DiagramFileType>
    {
        /// <summary>
        /// Equality comparer.
        /// </summary>
        protected override IEnumerable<object> EqualityComparers()
        {
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            // AutoFitPageToDrawingContent is the only diagram-specific value; the five above match
            // the leading values of the other common option classes.
            yield return AutoFitPageToDrawingContent;
        }
    }
}
