/// <summary>
/// Builds two fixed vjp arrays once, in DefaultFilters' static constructor, from rvd.rvu members:
/// six primary filters and three secondary ones.
/// </summary>
internal static class FilterCatalog
{
    internal static class DefaultFilters
    {
        public static readonly vjp[] PrimaryFilters;

        public static readonly vjp[] SecondaryFilters;

        static DefaultFilters()
        {
            PrimaryFilters = new vjp[] { rvd.rvu.eubm, rvd.rvu.eubn, rvd.rvu.eubo, rvd.rvu.eubp, rvd.rvu.eubq, rvd.rvu.eubr };
            SecondaryFilters = new vjp[] { rvd.rvu.euba, rvd.rvu.eueb, rvd.rvu.eufc };
        }
    }
}
