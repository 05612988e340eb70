/*
 * Declares a pipeline from every project-management file type to the web formats Htm, Html, Mhtml
 * and Mht. It supplies five convert-implementation factories ending with the project-management
 * one, plus a project-management loader factory. Its lockers are built from the current settings
 * by ColumnProvider.EnumerateSettings.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class ShareProvider : ConversionPipeline2
{
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetAll<ProjectManagementFileType>(), new WebFileType[] { WebFileType.Htm, WebFileType.Html, WebFileType.Mhtml, WebFileType.Mht });

    public ShareProvider(ConverterSettings settings) : base(settings) { }

    protected override IEnumerable<ConversionStep> GetFirstSteps() =>
        new ConversionStep[]
        {
            new WordProcessingConvertImplementationFactory(),
            new FontConvertImplementationFactory(),
            new SpreadsheetConvertImplementationFactory(),
            new PageDescriptionLanguageConvertImplementationFactory(),
            new ProjectManagementConvertImplementationFactory()
        };

    protected override IEnumerable<ContentSegment> GetSecondSteps() =>
        new[]
        {
            new ProjectManagementLoaderFactory(),
        };

    protected override IEnumerable<ConversionHandler> GetThirdSteps() =>
        ColumnProvider.EnumerateSettings(GetSettings());
}
