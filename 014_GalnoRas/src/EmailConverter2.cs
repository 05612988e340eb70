using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class EmailConverter2 : ConversionPipeline2
{
    public EmailConverter2(ConverterSettings a) : base(a)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions;

    /// <summary>
    /// Pst, Ost and Olm are the only email sources. The targets are page-description types, leaving
    /// out the excluded ones and also Svg, Svgz, Ps and Pcl.
    /// </summary>
    static EmailConverter2()
    {
        FileType[] a = new EmailFileType[]
        {
            EmailFileType.Pst, EmailFileType.Ost, EmailFileType.Olm
        };
        // The extra exclusions are appended to ExcludedTargetTypes before GetFromArray runs. This
        // leaves that shared list itself unchanged.
        Conversions = ConversionPair.SupportedFrom(FileType.GetFromArray<EmailFileType>(a), FileType.GetFromArray<PageDescriptionLanguageFileType>(PageDescriptionLanguageFileType.ExcludedTargetTypes.Concat((IEnumerable<FileType>)new FileType[]
        {
            PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz, PageDescriptionLanguageFileType.Ps,
            PageDescriptionLanguageFileType.Pcl
        }).ToArray()));
    }

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new ReadEndEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ReadStepsEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // Unlike the other two stages, this one does not depend on this pipeline's settings.
        return ConversionsProvider.GetConversions();
    }
}
