using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Control conversion properties for Data
    /// </summary>
    [System.Serializable]
    public class DataConvertOptions : ConvertOptions<DataFileType>, IPagedConvertOptions
    {
        /// <summary>
        /// Returns new instance of <see cref="DataConvertOptions"/> class.
        /// </summary>
        public DataConvertOptions()
        {
            // setup default conversion options
            Format = DataFileType.Json;
            // Defaults select a single page starting at the first, so a default conversion yields
            // one page of output.
            PageNumber = 1;
            PagesCount = 1;
        }

        /// <summary>
        /// Equality compares the page range, so two options that differ only in page settings are
        /// unequal.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            yield return PageNumber;
            yield return PagesCount;
        }

        /// <summary>
        /// Gets or sets page start number
        /// </summary>
        public int PageNumber { get; set; }

        /// <summary>
        /// Gets or sets count of convert pages.
        /// </summary>
        public int PagesCount { get; set; }
    }
}
