/*
 * A conversion pipeline for mailbox and mail-store sources. It pairs PST, OST, NSF and OLM sources
 * with e-book targets, picked through FileType.GetFromArray from
 * EBookFileType.ExcludedTargetTypes. Its three step groups are media shape, blob and item
 * collections. Each is created with the same argument, -2, and none has an owner set here.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class MailConversionSet : ConversionPipeline2
{
    public MailConversionSet(ConverterSettings settings)
        : base(settings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
                                                                        new FileType[]
                                                                        {
                                                                            EmailFileType.Pst,
                                                                            EmailFileType.Ost,
                                                                            DatabaseFileType.Nsf,
                                                                            EmailFileType.Olm
                                                                        },
                                                                        FileType.GetFromArray<EBookFileType>(EBookFileType.ExcludedTargetTypes));
    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        // No owner is assigned to this group, unlike the groups that set ItemsOwner or BlobsOwner.
        return new MediaSourceShapes(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new MediaSourceBlobs(-2);
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new MediaSourceItems(-2);
    }
}
