internal static class ConvertOptionsReader
{
    /// <summary>
    /// Options without paging start at page 1.
    /// </summary>
    public static int GetPageNumber(GalnoRas.Conversion.Options.Convert.ConvertOptions options)
    {
        return options is GalnoRas.Conversion.Options.Convert.IPagedConvertOptions pagedConvertOptions ? pagedConvertOptions.PageNumber : 1;
    }

    public static int GetPagesCount(GalnoRas.Conversion.Options.Convert.ConvertOptions options)
    {
        // int.MaxValue means no page limit for options that are not paged.
        return options is GalnoRas.Conversion.Options.Convert.IPagedConvertOptions pagedConvertOptions ? pagedConvertOptions.PagesCount : int.MaxValue;
    }

    public static System.Collections.Generic.List<int> GetPages(GalnoRas.Conversion.Options.Convert.ConvertOptions options)
    {
        // Options without page ranges give a new, empty list, never null.
        return (!(options is GalnoRas.Conversion.Options.Convert.IPageRangedConvertOptions pageRangedConvertOptions)) ? new System.Collections.Generic.List<int>() : pageRangedConvertOptions.Pages;
    }
}
