/*
 * Declares a conversion pipeline from email and mail-database archives (Pst, Ost, Nsf, Olm) to
 * image formats. The target set comes from FileType.GetFromArray over
 * ImageFileType.ExcludedTargetTypes. The static Conversions list states the pairs. The three
 * overrides supply the step objects the ConversionPipeline2 base works with: six
 * convert-implementation factories, one email loader factory, and the lockers from
 * Factory.GetEmailSlidesConvertLockers.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class BranchProvider : ConversionPipeline2
{
    /// <summary>
    /// The array is typed as FileType so members of EmailFileType and DatabaseFileType can share
    /// one source list.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom((IEnumerable<FileType>)new FileType[]
                                                                                              {
                                                                                                  EmailFileType.Pst, EmailFileType.Ost,
                                                                                                  DatabaseFileType.Nsf, EmailFileType.Olm
                                                                                              },
                                                                                                FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedTargetTypes)
                                                                                             );

    public BranchProvider(ConverterSettings settings) : base(settings) { }

    protected override IEnumerable<ConversionStep> GetFirstSteps() =>
        new ConversionStep[]
        {
            new WordProcessingConvertImplementationFactory(),
            new FontConvertImplementationFactory(),
            new SpreadsheetConvertImplementationFactory(),
            new SlidesConvertImplementationFactory(),
            new ImageConvertImplementationFactory(),
            new DiagramConvertImplementationFactory()
        };

    protected override IEnumerable<ContentSegment> GetSecondSteps() =>
        new[] { new EmailLoaderFactory() };

    protected override IEnumerable<ConversionHandler> GetThirdSteps() =>
        Factory.GetEmailSlidesConvertLockers();
}
