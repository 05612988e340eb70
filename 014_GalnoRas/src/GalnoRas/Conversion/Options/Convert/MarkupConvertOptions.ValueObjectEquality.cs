namespace GalnoRas.Conversion.Options.Convert
{
    using FileTypes;
    using System.Collections.Generic;

    /// <summary>
    /// Provides information about converting options for markup formats.
    /// </summary>
    [System.Serializable]
    public partial class MarkupConvertOptions : CommonConvertOptions<MarkupFileType>
    {
        #region Public Methods

        /// <summary>
        /// Fixed layout and its border flag count, so changing either makes the options unequal
        /// even when format and pages match.
        /// </summary>
        public override IEnumerable<object> ValueObjectEquality()
        {
            yield return Format;
            yield return Watermark;
            yield return PageNumber;
            yield return PagesCount;
            yield return Pages;
            yield return UsePdf;
            yield return FixedLayout;
            yield return FixedLayoutShowBorders;
            yield return Zoom;
        }

        #endregion
    }
}
