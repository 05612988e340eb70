/*
 * Turns any LoadOptions into a requested subtype T. It returns the input directly when it already
 * is a T; otherwise it copies the shared settings groups onto a default instance.
 */
using GalnoRas.Conversion.Options.Load;

internal static class LoadOptionsConverter
{
    public static SpreadsheetLoadOptions CreateSpreadsheetOptions() => 
        new SpreadsheetLoadOptions();

    /// <summary>
    /// Copying writes into defaultLoadOptions, so a default passed in by the caller is itself
    /// modified and returned, not copied.
    /// </summary>
    public static T ConvertLoadOptions<T>(LoadOptions loadOptions, T defaultLoadOptions)
        where T : LoadOptions, new()
    {
        // A null loadOptions fails this test and every later test, so it yields the default
        // unchanged, or a new T when no default was given.
        if (loadOptions is T typedLoadOptions)
        {
            return typedLoadOptions;
        }

        if (defaultLoadOptions == null)
        {
            // The new() constraint on T is what allows construction when no default was passed.
            defaultLoadOptions = new T();
        }

        // Each interface group is copied only when both the source and the target implement it. A
        // group that only one side implements is skipped without error.
        if (loadOptions is IMetadataLoadOptions metadataLoadOptions && defaultLoadOptions is IMetadataLoadOptions defaultMetadataLoadOptions)
        {
            CopyTo(metadataLoadOptions, defaultMetadataLoadOptions);
        }

        if (loadOptions is IPageNumberingLoadOptions pagingLoadOptions &&
            defaultLoadOptions is IPageNumberingLoadOptions defaultPagingLoadOptions)
        {
            CopyTo(pagingLoadOptions, defaultPagingLoadOptions);
        }

        if (loadOptions is IResourceLoadingOptions resourceLoadingOptions &&
            defaultLoadOptions is IResourceLoadingOptions defaultResourceLoadingOptions)
        {
            CopyTo(resourceLoadingOptions, defaultResourceLoadingOptions);
        }


        return defaultLoadOptions;
    }

    private static void CopyTo(IMetadataLoadOptions source, IMetadataLoadOptions target)
    {
        target.ClearBuiltInDocumentProperties = source.ClearBuiltInDocumentProperties;
        target.ClearCustomDocumentProperties = source.ClearCustomDocumentProperties;
    }

    private static void CopyTo(IPageNumberingLoadOptions source, IPageNumberingLoadOptions target)
    {
        target.PageNumbering = source.PageNumbering;
    }

    private static void CopyTo(IResourceLoadingOptions source, IResourceLoadingOptions target)
    {
        target.SkipExternalResources = source.SkipExternalResources;
        target.WhitelistedResources = source.WhitelistedResources;
    }
}
