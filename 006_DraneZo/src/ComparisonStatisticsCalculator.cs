/*
 * Condenses diff operations into character and operation counts. The single-list overload counts
 * one page. The nested-list overload runs it for each page, keeps every page result in
 * PagesStatistics, and adds each page's counts into document totals. Every count is raised by
 * passing the current getter value plus the increment to its setter.
 */
using System.Collections.Generic;
using DraneZo.Comparison;

internal sealed class ComparisonStatisticsCalculator
{
    public static TextItemComparisonStatistics ComputeDocumentStatistics(List<DiffOperation> operations)
    {
        var textItemComparisonStatistics = new TextItemComparisonStatistics();
        // Every operation adds its text length to TotalCharacters, whatever its kind. Deletes and
        // inserts also add to their own counters. For example, an operation of another kind with
        // "ab", a Delete "c" and an Insert "de" give a total of 5, one delete of 1 character and
        // one insert of 2 characters.
        foreach (var diffOperation in operations)
        {
            textItemComparisonStatistics.SetTotalCharacters(textItemComparisonStatistics.TotalCharacters + diffOperation.Text.Length);
            if (diffOperation.Operation == Operation.Delete)
            {
                textItemComparisonStatistics.SetDeleteOperationsCount(textItemComparisonStatistics.DeleteOperationsCount + 1);
                textItemComparisonStatistics.SetDeletedCharactersCount(textItemComparisonStatistics.DeletedCharactersCount + diffOperation.Text.Length);
            }

            // Any non-insert operation stops here, so no operation is counted as both a delete and
            // an insert.
            if (diffOperation.Operation != Operation.Insert)
            {
                continue;
            }

            textItemComparisonStatistics.SetInsertOperationsCount(textItemComparisonStatistics.InsertOperationsCount + 1);
            textItemComparisonStatistics.SetInsertedCharactersCount(textItemComparisonStatistics.InsertedCharactersCount + diffOperation.Text.Length);
        }

        return textItemComparisonStatistics;
    }

    public static DocumentComparisonStatistics ComputeDocumentStatistics(List<List<DiffOperation>> pages)
    {
        var documentComparisonStatistics = new DocumentComparisonStatistics();
        // The new list is handed over before the loop because each page result is then added to
        // PagesStatistics. With no pages the loop does not run, and no counter setter is called.
        documentComparisonStatistics.hdgg(new List<TextItemComparisonStatistics>());
        foreach (var list in pages)
        {
            var textItemComparisonStatistics = ComputeDocumentStatistics(list);
            documentComparisonStatistics.PagesStatistics.Add(textItemComparisonStatistics);
            // Page totals come from the single-list overload, so the document totals equal the
            // sums over all pages.
            documentComparisonStatistics.SetTotalCharacters(documentComparisonStatistics.TotalCharacters + textItemComparisonStatistics.TotalCharacters);
            documentComparisonStatistics
                .SetDeletedCharactersCount(
                    documentComparisonStatistics
                        .DeletedCharactersCount +
                    textItemComparisonStatistics.DeletedCharactersCount);
            documentComparisonStatistics.SetDeleteOperationsCount(documentComparisonStatistics.DeleteOperationsCount + textItemComparisonStatistics.DeleteOperationsCount);
            documentComparisonStatistics
                .SetInsertedCharactersCount(
                    documentComparisonStatistics
                        .InsertedCharactersCount +
                    textItemComparisonStatistics.InsertedCharactersCount);
            documentComparisonStatistics.SetInsertOperationsCount(documentComparisonStatistics.InsertOperationsCount + textItemComparisonStatistics.InsertOperationsCount);
        }

        return documentComparisonStatistics;
    }
}
