using System.Collections.Generic;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Provides statistics for document comparison
    /// </summary>
    public class DocumentComparisonStatistics : TextItemComparisonStatistics
    {
        private List<TextItemComparisonStatistics> _pagesStatistics;

        /// <summary>
        /// Gets comparison statistics for each page.
        /// </summary>
        public List<TextItemComparisonStatistics> PagesStatistics
        {
            get { return this._pagesStatistics; }
        }

        /// <summary>
        /// Stores the given list by reference. PagesStatistics is null until this is called and
        /// then returns that same list.
        /// </summary>
        internal void SetPagesStatistics(List<TextItemComparisonStatistics> pagesStatistics)
        {
            _pagesStatistics = pagesStatistics;
        }
    }
}
