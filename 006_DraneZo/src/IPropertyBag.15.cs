/*
 * Document properties: title, author, keywords and creator, settings, per-index page size and
 * margins, cell values keyed by two integers, an index array, an enabled flag, and a nested column
 * map.
 */
using System.Collections.Generic;

internal interface IPropertyBag
{
    string GetTitle();

    string GetAuthor();

    List<string> GetKeywords();

    string GetCreator();

    CharFilter GetSettings();

    int GetWidth(int p0);

    int GetHeight(int p0);

    int GetMarginLeft(int p0);

    int GetMarginRight(int p0);

    int GetMarginTop(int p0);

    int GetMarginBottom(int p0);

    int GetPageIndex(int p0);

    int GetCellValue(int p0, int p1);

    int[] GetIndexes();

    bool IsEnabled();

    Dictionary<int, Dictionary<int, int>> GetColumnMap();
}
