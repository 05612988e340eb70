/*
 * The base of all criteria. Subclasses decide matches and accept visitors, and Not wraps any
 * criteria in its inverse.
 */
namespace GalnoRas.Watermark.Search.SearchCriteria
{
    public abstract class SearchCriteria
    {
        internal abstract bool Matches(PossibleWatermark value);

        internal abstract void Accept(CriteriaVisitor visitor);

        public SearchCriteria Not()
        {
            return new NotSearchCriteria(this);
        }
    }
}
