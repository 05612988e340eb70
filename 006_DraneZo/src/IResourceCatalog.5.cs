/// <summary>
/// Lists the catalog's image resources and font entries as arrays.
/// </summary>
internal interface IResourceCatalog
    {
        ImageResource[] GetImages();

        FontEntry[] GetFonts();
    }
