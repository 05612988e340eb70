using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed class UnsupportedPdlConverter : ConverterBase<PsdDocument, GalnoRas.Conversion.Options.Convert.PageDescriptionLanguageConvertOptions>
{
    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<PsdDocument, GalnoRas.Conversion.Options.Convert.PageDescriptionLanguageConvertOptions>.CreateSourceTargetPairs(ImageLoader.CanLoad, (System.Collections.Generic.IEnumerable<GalnoRas.Conversion.FileTypes.FileType>)new GalnoRas.Conversion.FileTypes.FileType[1] { GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Svg });

    public UnsupportedPdlConverter(ConversionRequest settings)
        : base(settings)
    {
    }

    protected override void WritePage(PsdDocument document, System.IO.Stream targetStream, int pageNumber, CancellationToken cancellationToken = default)
    {
        throw new NotSupportedException(ResourceStrings.GetString(1061109294));
    }
}
