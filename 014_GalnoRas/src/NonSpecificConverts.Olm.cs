/*
 * Declares a pipeline from email and mail-database archives (Pst, Ost, Nsf, Olm) to the page
 * description formats Ps and Pcl. Its only first step is the page-description convert factory, and
 * the email loader factory loads the sources. It builds its two lockers directly instead of asking
 * Factory for them.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class ChainProvider : ConversionPipeline2
{
    /// <summary>
    /// Both arrays are typed as FileType so members of several file-type classes can sit in one
    /// list, and the casts pass them as IEnumerable&lt;FileType&gt;.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom((IEnumerable<FileType>)new FileType[]
                                                                                             {
                                                                                                 EmailFileType.Pst, EmailFileType.Ost,
                                                                                                 DatabaseFileType.Nsf, EmailFileType.Olm
                                                                                             },
                                                                                               (IEnumerable<FileType>)new FileType[]
                                                                                             {
                                                                                                 PageDescriptionLanguageFileType.Ps, PageDescriptionLanguageFileType.Pcl
                                                                                             });

    public ChainProvider(ConverterSettings settings) : base(settings) { }

    protected override IEnumerable<ConversionStep> GetFirstSteps() =>
        new[] { new PageDescriptionLanguageConvertImplementationFactory() };

    protected override IEnumerable<ContentSegment> GetSecondSteps() =>
        new[] { new EmailLoaderFactory() };

    protected override IEnumerable<ConversionHandler> GetThirdSteps() =>
        new ConversionHandler[] { new EmailFileLocker(), new ThreeDFileLocker() };
}
