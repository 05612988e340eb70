using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed partial class NoteConverter2 : ConversionPipeline2
{
    public NoteConverter2(ConverterSettings a) : base(a)
    {
    }

    /// <summary>
    /// All note types are sources. The only targets are the four web formats.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(FileType.GetAll<NoteFileType>(), (IEnumerable<FileType>)new FileType[]
    {
        WebFileType.Htm, WebFileType.Html, WebFileType.Mhtml, WebFileType.Mht
    });

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new SimpleEndEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new SimpleSingleEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // The handlers are built from this pipeline's settings.
        return ColumnProvider.EnumerateSettings(GetSettings());
    }
}
