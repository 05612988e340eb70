/// <summary>
/// Builds XPS save options for a word-processing document. When the load options are
/// WordProcessingLoadOptions, the bookmark and heading outline levels are copied from them. Any
/// other load options leave the default outline settings.
/// </summary>
internal sealed class WordToXpsConverter : ImageConverterBase<ZenbeMex.Document, ZenbeMex.Saving.XpsSaveOptions>
{
    public WordToXpsConverter(GalnoRas.Conversion.Options.Load.LoadOptions loadOptions) : base(loadOptions)
    {
    }

    public override ZenbeMex.Saving.XpsSaveOptions CreateXpsOptions(ZenbeMex.Document document, GalnoRas.Conversion.Options.Convert.ConvertOptions options)
    {
        ZenbeMex.Saving.XpsSaveOptions saveOptions = new ZenbeMex.Saving.XpsSaveOptions();
        GalnoRas.Conversion.Options.Load.WordProcessingLoadOptions wordProcessingLoadOptions = this.loadOptions as GalnoRas.Conversion.Options.Load.WordProcessingLoadOptions;
        if (wordProcessingLoadOptions != null)
        {
            // All three outline settings come from BookmarkOptions, so BookmarkOptions must not be
            // null here.
            saveOptions.OutlineOptions.DefaultBookmarksOutlineLevel = wordProcessingLoadOptions.BookmarkOptions.BookmarksOutlineLevel;
            saveOptions.OutlineOptions.HeadingsOutlineLevels = wordProcessingLoadOptions.BookmarkOptions.HeadingsOutlineLevels;
            saveOptions.OutlineOptions.ExpandedOutlineLevels = wordProcessingLoadOptions.BookmarkOptions.ExpandedOutlineLevels;
        }
        return saveOptions;
    }
}
