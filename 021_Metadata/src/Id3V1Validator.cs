/*
 * Checks an ID3v1 tag for out-of-range values and returns one issue per failing field. GetIssues
 * casts the package and passes it to Validate, which tests each field through the base IsValid
 * overloads and collects the results.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Audio;
using System.Collections.Generic;

internal sealed class Id3V1Validator : MetadataExtractorBase
{
    protected override NamedValue[] GetIssues(MetadataPackage package)
    {
        // The as cast gives null for any package that is not an ID3V1Tag, and that null reaches
        // the guard at the top of Validate.
        return this.Validate(package as ID3V1Tag);
    }

    private NamedValue[] Validate(ID3V1Tag a)
    {
        ArgumentGuard.ThrowIfNull(a, StringTable.GetTagName(-510282729));
        // Text fields use a limit of 30 and the year uses 4, and each BoundedCounter carries the
        // limit that field failed; with no failures the result is an empty array, not null.
        List<NamedValue> properties = new List<NamedValue>();
        if (!base.IsValid(a.Album, 30))
        {
            properties.Add(new BoundedCounter(StringTable.GetTagName(-510283024), 30));
        }
        if (!base.IsValid(a.Artist, 30))
        {
            properties.Add(new BoundedCounter(StringTable.GetTagName(-510283035), 30));
        }
        if (!base.IsValid(a.Title, 30))
        {
            properties.Add(new BoundedCounter(StringTable.GetTagName(-510282983), 30));
        }
        if (!base.IsValid(a.Comment, 30))
        {
            properties.Add(new BoundedCounter(StringTable.GetTagName(-510276465), 30));
        }
        if (!base.IsValid(a.Year, 4))
        {
            properties.Add(new BoundedCounter(StringTable.GetTagName(-510283012), 4));
        }
        if (!base.IsValid((byte) a.GenreValue, 0, 0xff))
        {
            properties.Add(new ErrorMessage(StringTable.GetTagName(-510283063), StringTable.GetTagName(-510282723) + a.GenreValue.ToString()));
        }
        // A missing track number is skipped rather than reported.
        if (a.TrackNumber.HasValue && !base.IsValid(a.TrackNumber.Value, 0, 0xff))
        {
            properties.Add(new ErrorMessage(StringTable.GetTagName(-510283087), StringTable.GetTagName(-510282723) + a.TrackNumber.Value.ToString()));
        }
        return properties.ToArray();
    }
}
