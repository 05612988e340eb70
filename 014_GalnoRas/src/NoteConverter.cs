using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;
using System.Linq;

internal sealed class NoteConverter : ConversionPipeline2
{
    public static readonly System.Collections.Generic.IEnumerable<ConversionPair> Conversions = ConversionPair.UnsupportedFrom(FileType.GetAll<GalnoRas.Conversion.FileTypes.NoteFileType>(), FileType.GetFromArray<GalnoRas.Conversion.FileTypes.SpreadsheetFileType>(GalnoRas.Conversion.FileTypes.SpreadsheetFileType.ExcludedTargetTypes));

    public NoteConverter(GalnoRas.Conversion.ConverterSettings settings)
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
        return ObjectSequenceProvider.GetPageDescriptions(base.GetSettings());
    }
}
