using System.Collections.Generic;
using System.Linq;

internal sealed class ImageFileConverter : ConversionPipeline2
{
    public static readonly System.Collections.Generic.IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(System.Linq.Enumerable.Concat<GalnoRas.Conversion.FileTypes.FileType>(GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.ImageFileType>(GalnoRas.Conversion.FileTypes.ImageFileType.ExcludedSourceTypes), (System.Collections.Generic.IEnumerable<GalnoRas.Conversion.FileTypes.FileType>)new GalnoRas.Conversion.FileTypes.FileType[4]
    {
        GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Eps,
        GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Svg,
        GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Svgz,
        GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Cgm
    }), GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.ImageFileType>(GalnoRas.Conversion.FileTypes.ImageFileType.ExcludedTargetTypes));

    public ImageFileConverter(GalnoRas.Conversion.ConverterSettings settings)
        : base(settings)
    {
    }

    protected override System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new System.Collections.Generic.List<ConversionStep>()
        {
            oa.glr
        };
    }

    protected override System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps()
    {
        return (from a in Conversions
                from to in a.To
                select new ban(a.From, to, new ats(base.__n9ef2bbea77dd59c1b30b4b2a, GetSettings()))).Cast<ContentSegment>();
    }

    protected override System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConverterSettingsSource.GetConverters(base.GetSettings());
    }
}
