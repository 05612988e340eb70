using System.IO;

namespace GalnoRas.Watermark.Search.SearchCriteria
{
    /// <summary>
    /// The search criteria based on comparison of normalized color pixels count in each color channel.
    /// </summary>
    public class ImageColorHistogramSearchCriteria : ImageSearchCriteria
    {
        private ColorHistogram fromColorHistogram;
        /// <summary>
        /// The default is 10 bins. The setter requires at least 3, and the byte type caps the count
        /// at 255.
        /// </summary>
        private byte binsCount = 10;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageColorHistogramSearchCriteria" /> class.
        /// </summary>
        public ImageColorHistogramSearchCriteria(string filePath) : base(filePath)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageColorHistogramSearchCriteria" /> class.
        /// </summary>
        public ImageColorHistogramSearchCriteria(Stream stream) : base(stream)
        {
        }

        /// <summary>
        /// Gets or sets image color histogram bins count. Hash length depends on bins count in size DecodedColorBits * BinsCount.
        /// </summary>
        public byte BinsCount
        {
            get { return binsCount; }
            set
            {
                ArgumentChecker.IsGreaterOrEqualThan(nameof(BinsCount), value, 3);
                binsCount = value;
            }
        }

        /// <summary>
        /// The reference histogram is built once from this criterion's image and reused for every
        /// candidate. A later BinsCount change does not rebuild it, so set the count before
        /// searching.
        /// </summary>
        private ColorHistogram GetFromColorHistogram()
        {
            if (fromColorHistogram == null)
            {
                using (var image = OpenImageData())
                {
                    fromColorHistogram = new ColorHistogram(image.GetPixelsChromacityArray(), binsCount);
                }
            }

            return fromColorHistogram;
        }

        internal override bool MatchesImageData(ImageSource image)
        {
            var toColorHistogram = new ColorHistogram(image.GetPixelsChromacityArray(), binsCount);
            // One minus the intersection is the difference, which must be strictly below
            // MaxDifference. For instance, an intersection of 0.85 gives 0.15, which matches when
            // MaxDifference is 0.2.
            return 1 - GetFromColorHistogram().Intersect(toColorHistogram) < MaxDifference;
        }
    }
}
