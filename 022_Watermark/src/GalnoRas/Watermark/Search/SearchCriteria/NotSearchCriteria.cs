/*
 * Inverts another criteria: a candidate matches exactly when the wrapped criteria rejects it.
 * Instances come from SearchCriteria.Not, and the inner criteria is fixed once constructed.
 */
namespace GalnoRas.Watermark.Search.SearchCriteria
{
    public class NotSearchCriteria : SearchCriteria
    {
        private SearchCriteria m_criteria;

        internal NotSearchCriteria(SearchCriteria criteria)
        {
            SetCriteria(criteria);
        }

        internal SearchCriteria GetInner()
        {
            return m_criteria;
        }

        private void SetCriteria(SearchCriteria criteria)
        {
            m_criteria = criteria;
        }

        internal override bool Matches(PossibleWatermark result)
        {
            // No null check is made, so a null inner criteria fails at match time rather than at
            // construction.
            return !GetInner().Matches(result);
        }

        internal override void Accept(CriteriaVisitor visitor)
        {
            visitor.__nd095348469555dec600ad411(this);
        }
    }
}
