/*
 * Declares which CAD source types this pipeline converts and supplies the three step sequences
 * that the ConversionPipeline2 base consumes. Each sequence is an enumerator object constructed
 * with the argument -2. The second and third enumerators also receive this pipeline instance
 * through a field.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.ConfigWarningCatcher;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
internal sealed partial class CadConversions : ConversionPipeline2
{
    public CadConversions(GalnoRas.Conversion.ConverterSettings settings) : base(settings)
    {
    }
    /// <summary>
    /// The source list is every registered CadFileType, and the target list is fixed to the two
    /// page-description types Ps and Pcl.
    /// </summary>
    public static readonly System.Collections.Generic.IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(GalnoRas.Conversion.FileTypes.FileType.GetAll<GalnoRas.Conversion.FileTypes.CadFileType>(), new GalnoRas.Conversion.FileTypes.FileType[]
    {
        GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Ps, GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Pcl
    });
    protected override System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new ServiceNodes(-2);
    }
    protected override System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ServiceTree(-2) { exo = this };
    }
    protected override System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new ServiceEnumerator(-2) { exk = this };
    }
}
