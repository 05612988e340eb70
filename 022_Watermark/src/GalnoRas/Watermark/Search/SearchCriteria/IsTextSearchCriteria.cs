/*
 * Matches candidates whose Text is neither null nor empty, so text made only of whitespace still
 * matches.
 */
namespace GalnoRas.Watermark.Search.SearchCriteria
{
    public sealed class IsTextSearchCriteria : SearchCriteria
    {
        internal override bool Matches(PossibleWatermark value)
        {
            return !string.IsNullOrEmpty(value.Text);
        }

        internal override void Accept(CriteriaVisitor visitor)
        {
            visitor.__nd095348469555dec600ad411(this);
        }
    }
}
