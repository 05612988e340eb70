/*
 * A conversion pipeline whose three step sources are two enumerators bound to this instance and
 * the handler list from ConversionsProvider.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using FileTypes = GalnoRas.Conversion.FileTypes;

internal sealed partial class ConversionProvider : ConversionPipeline2
{
    public ConversionProvider(ConverterSettings a)
        : base(a)
    {
    }

    /// <summary>
    /// Declares the supported pairs: every spreadsheet type taken from
    /// SpreadsheetFileType.ExcludedSourceTypes, each targeting the Ps and Pcl types.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedSourceTypes), new FileType[]
    {
        FileTypes.PageDescriptionLanguageFileType.Ps,
        FileTypes.PageDescriptionLanguageFileType.Pcl
    });

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new SyncTreeEnumerator(-2)
       {
            owner = this
        };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new SyncFileEnumerator(-2)
       {
            owner = this
        };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConversionsProvider.GetConversions();
    }
}
