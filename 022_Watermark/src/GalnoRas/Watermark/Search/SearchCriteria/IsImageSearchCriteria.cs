/*
 * Matches every candidate that carries a watermarkable image, no matter what the image looks like.
 */
namespace GalnoRas.Watermark.Search.SearchCriteria
{
    public sealed class IsImageSearchCriteria : SearchCriteria
    {
        internal override bool Matches(PossibleWatermark value)
        {
            return value.GetWatermarkableImage() != null;
        }

        internal override void Accept(CriteriaVisitor visitor)
        {
            visitor.__nd095348469555dec600ad411(this);
        }
    }
}
