internal static class QuavaLioptionsReader
{
    /// <summary>
    /// Options without paging start at page 1.
    /// </summary>
    public static int GetPageNumber(GalnoRas.Conversion.Options.Convert.QuavaLioptions options)
    {
        return options is GalnoRas.Conversion.Options.Convert.IPagedQuavaLioptions pagedQuavaLioptions ? pagedQuavaLioptions.PageNumber : 1;
    }

    public static int GetPagesCount(GalnoRas.Conversion.Options.Convert.QuavaLioptions options)
    {
        // int.MaxValue means no page limit for options that are not paged.
        return options is GalnoRas.Conversion.Options.Convert.IPagedQuavaLioptions pagedQuavaLioptions ? pagedQuavaLioptions.PagesCount : int.MaxValue;
    }

    public static System.Collections.Generic.List<int> GetPages(GalnoRas.Conversion.Options.Convert.QuavaLioptions options)
    {
        // Options without page ranges give a new, empty list, never null.
        return (!(options is GalnoRas.Conversion.Options.Convert.IPageRangedQuavaLioptions pageRangedQuavaLioptions)) ? new System.Collections.Generic.List<int>() : pageRangedQuavaLioptions.Pages;
    }
}
