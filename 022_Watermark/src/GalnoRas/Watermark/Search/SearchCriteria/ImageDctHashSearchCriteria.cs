/*
 * Matches an image when its DCT hash lies within MaxDifference Hamming distance of the reference
 * image's hash, which is built once and cached.
 */
namespace GalnoRas.Watermark.Search.SearchCriteria
{
    /// <summary>
    /// The search criteria based on comparison of image hashed using DCT image hash algorithm.
    /// </summary>
    public class ImageDctHashSearchCriteria : ImageSearchCriteria
    {
        private ImageHash fromImageHash;

        private ImageHash GetFromImageHash()
        {
            // The reference image is opened and hashed only on first use, and later comparisons
            // reuse the cached hash.
            if (fromImageHash == null)
            {
                using (var image = OpenImageData())
                {
                    fromImageHash = new ImageHash(image.GetPixelsChromacityArray());
                }
            }

            return fromImageHash;
        }

        internal override bool MatchesImageData(ImageSource image)
        {
            var toImageHash = new ImageHash(image.GetPixelsChromacityArray());
            // The test is inclusive, so a distance equal to MaxDifference still counts as a match.
            return GetFromImageHash().DistanceHamming(toImageHash) <= MaxDifference;
        }
    }
}
