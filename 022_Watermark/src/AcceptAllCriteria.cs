/*
 * Search criterion whose Matches returns true for every PossibleWatermark, and whose Accept passes
 * this instance to the visitor's __nd095348469555dec600ad411 callback.
 */
using GalnoRas.Watermark.Search;

internal sealed class AcceptAllCriteria : GalnoRas.Watermark.Search.SearchCriteria.SearchCriteria
{
    internal override bool Matches(PossibleWatermark possibleWatermark)
    {
        return true;
    }

    internal override void Accept(CriteriaVisitor visitor)
    {
        visitor.__nd095348469555dec600ad411(this);
    }
}
