using System;
using System.Collections.Generic;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Provides statistics about comparison changes
    /// </summary>
    public class DocumentComparisonStatistics: TextItemComparisonStatistics
    {
        /// <summary>
        /// Null until SetPageStatistics runs. The list is stored by reference, so later changes to
        /// it show through PagesStatistics.
        /// </summary>
        private List<TextItemComparisonStatistics> pagesStatistics;

        /// <summary>
        /// Gets list of statistic for each page 
        /// </summary>
        public List<TextItemComparisonStatistics> PagesStatistics
        {
            get { return pagesStatistics; }
        }

        internal void SetPageStatistics(List<TextItemComparisonStatistics> statistics)
        {
            pagesStatistics = statistics;  
        }
    }
}
