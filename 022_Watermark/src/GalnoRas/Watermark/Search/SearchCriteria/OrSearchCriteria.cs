/*
 * Combines two criteria so that a candidate matches when either one does. Both sides are fixed at
 * construction and exposed read-only through Left and Right.
 */
namespace GalnoRas.Watermark.Search.SearchCriteria
{
    public class OrSearchCriteria : SearchCriteria, ISearchDirections
    {
        private SearchCriteria m_left;
        private SearchCriteria m_right;

        internal OrSearchCriteria(SearchCriteria left, SearchCriteria right)
        {
            SetLeft(left);
            SetRight(right);
        }

        public SearchCriteria Left
        {
            get
            {
                return m_left;
            }
        }

        private void SetLeft(SearchCriteria left)
        {
            m_left = left;
        }

        public SearchCriteria Right
        {
            get
            {
                return m_right;
            }
        }

        private void SetRight(SearchCriteria right)
        {
            m_right = right;
        }

        internal override bool Matches(PossibleWatermark value)
        {
            // The || short-circuits: Right is not evaluated when Left matches, so any side effects
            // of Right's Matches, such as the image caches, only happen for candidates Left
            // rejects.
            return Left.Matches(value) || Right.Matches(value);
        }

        internal override void Accept(CriteriaVisitor visitor)
        {
            visitor.__nd095348469555dec600ad411(this);
        }
    }
}
