using DraneZo;
using DraneZo.Comparison;
using System.Collections.Generic;
using DraneZo.Text;


/// <summary>
/// Totals inserted and deleted characters from diff results, per page and summed over a whole
/// document.
/// </summary>
internal sealed class ComparisonResultStatisticsCollector
{
    /// <summary>
    /// Collects statistics about text items comparison results for the single page
    /// </summary>
    /// <param name="diffs">List of diff operations</param>
    /// <returns>Returns comparison statistics</returns>
    public static TextItemComparisonStatistics CollectStatistics(List<DiffOperation> diffs)
    {
        TextItemComparisonStatistics statistics = new TextItemComparisonStatistics();

        // An empty list yields all-zero statistics; every operation, equal ones included, adds to
        // TotalCharacters.
        foreach (DiffOperation diff in diffs)
        {
            // All diff need to be calculated to take into account modified text lines length as well
            statistics.TotalCharacters += diff.Text.Length;

            // Only Delete and Insert operations are counted separately; any other operation adds
            // to TotalCharacters alone.
            if (diff.Operation == Operation.Delete)
            {
                statistics.DeleteOperationsCount++;
                statistics.DeletedCharactersCount += diff.Text.Length;
            }

            if (diff.Operation == Operation.Insert)
            {
                statistics.InsertOperationsCount++;
                statistics.InsertedCharactersCount += diff.Text.Length;
            }
        }

        return statistics;
    }

    /// <summary>
    /// Collects statistics about document text items comparison results for the entire document
    /// </summary>
    /// <param name="diffs">List of pages diff operations</param>
    /// <returns>Returns comparison statistics</returns>
    public static DocumentComparisonStatistics CollectStatistics(List<List<DiffOperation>> diffs)
    {
        TextItemComparisonStatistics temp;
        DocumentComparisonStatistics statistics = new DocumentComparisonStatistics();

        statistics.PagesStatistics = new List<TextItemComparisonStatistics>();
        // One entry per page is added in input order, so PagesStatistics[i] matches diffs[i] even
        // when that page has no changes.
        foreach (List<DiffOperation> pageDiffs in diffs)
        {
            temp = ComparisonResultStatisticsCollector.CollectStatistics(pageDiffs);
            statistics.PagesStatistics.Add(temp);

            // Document totals are the plain sums of the page totals, e.g. pages with 3 and 5
            // deleted characters give 8.
            statistics.TotalCharacters += temp.TotalCharacters;
            statistics.DeletedCharactersCount += temp.DeletedCharactersCount;
            statistics.DeleteOperationsCount += temp.DeleteOperationsCount;
            statistics.InsertedCharactersCount += temp.InsertedCharactersCount;
            statistics.InsertOperationsCount += temp.InsertOperationsCount;
        }

        return statistics;
    }
}
