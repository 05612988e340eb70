using System.Collections.Generic;
using System.Linq;

internal sealed class EBookConverter4 : ConversionPipeline2
{
    public static readonly System.Collections.Generic.IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom((System.Collections.Generic.IEnumerable<GalnoRas.Conversion.FileTypes.FileType>)new GalnoRas.Conversion.FileTypes.FileType[3]
    {
        GalnoRas.Conversion.FileTypes.EBookFileType.Epub,
        GalnoRas.Conversion.FileTypes.EBookFileType.Mobi,
        GalnoRas.Conversion.FileTypes.EBookFileType.Azw3
    }, (System.Collections.Generic.IEnumerable<GalnoRas.Conversion.FileTypes.FileType>)new GalnoRas.Conversion.FileTypes.FileType[2]
    {
        GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Ps,
        GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Pcl
    });

    public EBookConverter4(GalnoRas.Conversion.ConverterSettings settings)
        : base(settings)
    {
    }

    protected override System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps()
    {
        yield return oa.glr;
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return (from a in Conversions
                from to in a.To
                select new ban(a.From, to, new ats(base.__n9ef2bbea77dd59c1b30b4b2a, GetSettings()))).Cast<ContentSegment>();
    }

    protected override System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConversionsProvider.GetConversions();
    }
}
