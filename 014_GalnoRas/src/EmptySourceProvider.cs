/*
 * Describes the project-management conversions and feeds the ConversionPipeline2 base three Empty*
 * enumerators, each constructed with -2, as its first, second and third step sequences.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.ConfigWarningCatcher;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
internal sealed partial class EmptySourceProvider : ConversionPipeline2
{
    public EmptySourceProvider(GalnoRas.Conversion.ConverterSettings settings) : base(settings)
    {
    }
    /// <summary>
    /// Both lists come from ProjectManagementFileType: all of its types are sources, and the ones
    /// named in its ExcludedTargetTypes array are targets.
    /// </summary>
    public static readonly System.Collections.Generic.IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(GalnoRas.Conversion.FileTypes.FileType.GetAll<GalnoRas.Conversion.FileTypes.ProjectManagementFileType>(), GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.ProjectManagementFileType>(GalnoRas.Conversion.FileTypes.ProjectManagementFileType.ExcludedTargetTypes));
    protected override System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new EmptyFieldEnumerator(-2);
    }
    protected override System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new EmptyEntryEnumerator(-2);
    }
    protected override System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new EmptyRecordEnumerator(-2);
    }
}
