/*
 * Defines which CAD-to-CAD conversions this pipeline accepts and gives the ConversionPipeline2
 * base three step sequences, one per stage. Each override returns a new nested enumerator on every
 * call. The conversion table is built once, when the class is first used, and all instances share
 * it.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class CadConversionProfile : ConversionPipeline2
{
    public CadConversionProfile(GalnoRas.Conversion.ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// The table is built from every CAD file type as a source, the CAD excluded-target list, and
    /// nine explicit source/target pairs. Seven of those pairs target Dwf; the other two are Plt to
    /// Ifc and Plt to Dxf.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedWithExclusions(FileType.GetAll<CadFileType>(), FileType.GetFromArray<CadFileType>(CadFileType.ExcludedTargetTypes), new KeyValuePair<FileType, FileType>[] { new KeyValuePair<FileType, FileType>(CadFileType.Cf2, CadFileType.Dwf), new KeyValuePair<FileType, FileType>(CadFileType.Dwf, CadFileType.Dwf), new KeyValuePair<FileType, FileType>(CadFileType.Dwfx, CadFileType.Dwf), new KeyValuePair<FileType, FileType>(CadFileType.Dxf, CadFileType.Dwf), new KeyValuePair<FileType, FileType>(CadFileType.Ifc, CadFileType.Dwf), new KeyValuePair<FileType, FileType>(CadFileType.Igs, CadFileType.Dwf), new KeyValuePair<FileType, FileType>(CadFileType.Plt, CadFileType.Dwf), new KeyValuePair<FileType, FileType>(CadFileType.Plt, CadFileType.Ifc), new KeyValuePair<FileType, FileType>(CadFileType.Plt, CadFileType.Dxf) });

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new CadConversionProfile.ThemeTailEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new CadConversionProfile.ThemeItemEnumerator(-2);
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new CadConversionProfile.ThemeStepEnumerator(-2);
    }
}
