/*
 * Declares the conversion list and the three-stage pipeline for the Pst, Ost and Olm e-mail
 * sources, plus a cached check for whether a named converter type can be loaded. FormatSource
 * marks each of those sources as supported toward every word-processing type in
 * ExcludedTargetTypes and hands its three step sequences to the base pipeline.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class FormatSource : ConversionPipeline2
{
    public static readonly IEnumerable<ConversionPair> Conversions;

    public FormatSource(ConverterSettings settings) : base(settings)
    {
    }

    static FormatSource()
    {
        FileType[] sources = new EmailFileType[] { EmailFileType.Pst, EmailFileType.Ost, EmailFileType.Olm };
        Conversions = ConversionPair.SupportedFrom(
            FileType.GetFromArray<EmailFileType>(sources),
            FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));
    }

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new FormatNodes();
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new FormatTree(this);
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConversionStepFactory.Create(GetSettings());
    }
}

internal static class FeatureDetector
{
    private static readonly bool available;

    // Check support for OutlockDLL
    static FeatureDetector()
    {
        try
        {
            // A type name without an assembly qualifier is looked up only in the calling assembly
            // and the core library, giving null when absent, and the catch turns load failures
            // into false. The result is computed once, by the static constructor.
            available = Type.GetType("OutlookDLL.OutlookConverter") != null;
        }
        catch
        {
            available = false;
        }
    }

    public static bool IsAvailable()
    {
        return available;
    }
}
