/*
 * Joins two search criteria so that a possible watermark matches only when both of them match. The
 * pair is fixed at construction and can be read through Left and Right but not replaced, and
 * visitors reach this node through SearchAnd.
 */
namespace GalnoRas.Watermark.Search.SearchCriteria
{
    /// <summary>
    /// The conjunction search criteria.
    /// </summary>
    public class AndSearchCriteria : SearchCriteria, ISearchDirections
    {
        private SearchCriteria left;
        private SearchCriteria right;

        internal AndSearchCriteria(SearchCriteria left, SearchCriteria right)
        {
            Left = left;
            Right = right;
        }

        /// <summary>
        /// Gets the right search criteria.
        /// </summary>
        public SearchCriteria Right
        {
            get { return right; }
            private set { right = value; }
        }

        /// <summary>
        /// Gets the left search criteria.
        /// </summary>
        public SearchCriteria Left
        {
            get { return left; }
            private set { left = value; }
        }

        internal override bool Matches(PossibleWatermark possibleWatermark)
        {
            // Left is tested first; because && short-circuits, Right is never evaluated for a
            // watermark that Left rejects.
            return Left.Matches(possibleWatermark) && Right.Matches(possibleWatermark);
        }

        internal override void Accept(CriteriaVisitor visitor)
        {
            // Double dispatch: the visitor receives this node typed as an AND.
            visitor.SearchAnd(this);
        }
    }
}
