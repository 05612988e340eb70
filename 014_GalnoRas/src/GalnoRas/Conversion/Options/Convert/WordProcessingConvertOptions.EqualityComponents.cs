using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Options class which is used when converting to word-processing files.
    /// </summary>
    [Serializable]
    public partial class WordProcessingConvertOptions :
    CommonConvertOptions<WordProcessingFileType>,
    IPageMarginConvertOptions
    {
        /// <summary>
        /// Gets comparison equality components.
        /// </summary>
        /// <returns>Return equality components</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Page size, Dpi and RTF settings are compared along with the common ones. Two sets
            // that differ only in Dpi are not equal.
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            yield return Width;
            yield return Height;
            yield return Dpi;
            yield return Password;
            yield return RtfOptions;
            yield return Zoom;
            // The four margins are compared too, so a difference in MarginLeft alone makes two
            // sets unequal.
            yield return MarginTop;
            yield return MarginBottom;
            yield return MarginLeft;
            yield return MarginRight;
        }
    }
}
