/*
 * Builds a MatroskaPackage from parsed EBML elements. The header elements fill the EBML header,
 * and the children of the body yield segments, tracks and tags. Segments are built before tracks
 * because building tracks reads the timecode scale from the segments when subtitle tracks exist.
 * In that case the subtitle extractor then parses the cluster elements to fill those tracks.
 * ElementReader.ApplyElements copies child element values onto each model object.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Video;
using GalnoRas.Metadata.Formats.Video.Ebml;

/// <summary>
/// Builds the data structure of MKV file.
/// </summary>
internal static class MatroskaPackageBuilder
{
    /// <summary>
    /// These are compared with element IDs in the parsed tree. The values match the Matroska
    /// specification's IDs for track entry, track type, video, audio and cluster.
    /// </summary>
    private const long TrackEntryId = 0xAE;
    private const long TrackTypeId = 0x83;
    private const long VideoId = 0xE0;
    private const long AudioId = 0xE1;
    private const long ClusterId = 0x1F43B675;

    /// <summary>
    /// Creates Matroska package.
    /// </summary>
    public static MatroskaPackage BuildPackage(List<MatroskaElement> header, EbmlMasterElement body, bool dataExists)
    {
        // create EBML header
        MatroskaEbmlHeader ebmlHeader = new MatroskaEbmlHeader();
        ElementReader.ApplyElements(ebmlHeader, header);

        // create segments
        List<MatroskaSegment> segments = CreateSegments(body);

        // create package
        MatroskaPackage package = new MatroskaPackage(dataExists);
        package.SetEbmlHeader(ebmlHeader);
        package.SetSegments(segments.ToArray());
        package.SetTracks(CreateTracks(body, segments).ToArray());
        package.SetTags(CreateTags(body).ToArray());

        return package;
    }

    private static List<MatroskaSegment> CreateSegments(EbmlMasterElement element)
    {
        List<MatroskaSegment> result = new List<MatroskaSegment>();

        // find Segment Elements
        foreach (MatroskaElement item in element.GetChildren())
        {
            // Only direct children of the body whose ID matches TagTables.GroupTwo become
            // segments. The cast requires such an element to be a master element.
            if (item.GetElementId() != TagTables.GroupTwo.GetElementId())
                continue;

            // create Segment
            MatroskaSegment segment = new MatroskaSegment();
            ElementReader.ApplyElements(segment, ((EbmlMasterElement)item).GetChildren());
            result.Add(segment);
        }

        return result;
    }

    private static List<MatroskaTag> CreateTags(EbmlMasterElement element)
    {
        List<MatroskaTag> result = new List<MatroskaTag>();

        // find Tags Elements
        foreach (MatroskaElement item in element.GetChildren())
        {
            // Only direct children of the body matching TagTables.GroupSeven are searched for
            // tags. Each is cast to a master element.
            if (item.GetElementId() != TagTables.GroupSeven.GetElementId())
                continue;

            // find Tag Elements
            foreach (MatroskaElement item2 in ((EbmlMasterElement)item).GetChildren())
            {
                // Children that are not master elements carry no nested values, so they are
                // skipped.
                EbmlMasterElement tag = item2 as EbmlMasterElement;
                if (tag == null)
                    continue;

                // create SimpleTag
                MatroskaSimpleTag simpleTag = new MatroskaSimpleTag();
                // SetSimpleTagValue pairs names and values from this flattened list of the tag's
                // children.
                List<MatroskaElement> simpleTagValues = ElementReader.Flatten(tag.GetChildren());

                // simple tag name
                SetSimpleTagValue(simpleTag, simpleTagValues);

                // create Tag
                MatroskaTag matroskaTag = new MatroskaTag();
                // The simple tag is attached before ApplyElements copies the tag's own child
                // values onto the same object.
                matroskaTag.SetSimpleTags(simpleTag);
                ElementReader.ApplyElements(matroskaTag, tag.GetChildren());
                result.Add(matroskaTag);
            }
        }

        return result;
    }

    private static void SetSimpleTagValue(MatroskaSimpleTag simpleTag, List<MatroskaElement> element)
    {
        List<MatroskaElement> tagNames = element.FindAll(x => x.GetElementId() == (ulong)MatroskaElementId.TagName);
        List<MatroskaElement> tagValues = element.FindAll(x => x.GetElementId() == (ulong)MatroskaElementId.TagString || x.GetElementId() == (ulong)MatroskaElementId.TagBinary);

        // Names and values are paired by position, and only when their counts are equal. For
        // example, two TagName and two TagString elements give the pairs (name0, value0) and
        // (name1, value1). Two names with one value set nothing, and the simple tag stays empty.
        // TagString and TagBinary share one list, so their order in the flattened list decides the
        // pairing.
        if (tagNames.Count == tagValues.Count)
        {
            for (int i = 0; i < tagNames.Count; i++)
                simpleTag.SetValue(tagNames[i].GetIdentifier(), new PropertyValue(tagValues[i].GetIdentifier()));
        }
    }

    private static List<MatroskaTrack> CreateTracks(EbmlMasterElement element, List<MatroskaSegment> segments)
    {
        // select all Track Entry elements
        List<EbmlMasterElement> sources = ElementReader.FindElements(element, TrackEntryId, 3);

        List<MatroskaTrack> tracks = new List<MatroskaTrack>();
        List<MatroskaSubtitleTrack> subtitles = new List<MatroskaSubtitleTrack>();

        foreach (EbmlMasterElement item in sources)
        {
            UnsignedLongTag typeElement = item.GetChild(TrackTypeId) as UnsignedLongTag;
            if (typeElement == null)
                continue;

            MatroskaTrack track = null;
            // The source value is cut to a byte before the enum cast, so a value of 0x102 is read
            // as type 2.
            var trackType = (MatroskaTrackType)(byte)typeElement.GetSourceValue();

            switch (trackType)
            {
                case MatroskaTrackType.Audio:
                    track = new MatroskaAudioTrack();
                    MatroskaElement audio = item.GetChild(AudioId);
                    // Audio settings come from the nested audio element. If that element is
                    // absent, the track keeps only the entry-level values applied after the
                    // switch. The same holds for video below.
                    if (audio != null)
                    {
                        ElementReader.ApplyElements(track, ((EbmlMasterElement)audio).GetChildren());
                    }
                    break;
                case MatroskaTrackType.Video:
                    track = new MatroskaVideoTrack();
                    MatroskaElement video = item.GetChild(VideoId);
                    if (video != null)
                    {
                        ElementReader.ApplyElements(track, ((EbmlMasterElement)video).GetChildren());
                    }
                    break;
                case MatroskaTrackType.Subtitle:
                    MatroskaSubtitleTrack subtitleTrack = new MatroskaSubtitleTrack();
                    track = subtitleTrack;
                    // Subtitle tracks also go into a separate list, so the extractor can fill
                    // these same objects after all entries are read.
                    subtitles.Add(subtitleTrack);
                    break;
                default:
                    // Unknown track types still get a plain MatroskaTrack, so no entry that has a
                    // type is dropped.
                    track = new MatroskaTrack();
                    break;
            }

            // Entry-level children are applied after the type-specific ones, and to every track
            // type.
            ElementReader.ApplyElements(track, item.GetChildren());
            tracks.Add(track);
        }

        // Clusters are searched, and the timecode scale is required, only when at least one
        // subtitle track exists.
        if (subtitles.Count > 0)
        {
            // select all cluster elements
            List<EbmlMasterElement> clusters = ElementReader.FindElements(element, ClusterId, 2);

            // read subtitles
            ulong scale = GetTimecodeScale(segments);
            // ParseAll fills the subtitle tracks in place. They are the same objects already added
            // to the returned track list.
            new MatroskaSubtitleExtractor(subtitles, clusters, scale).ParseAll();
        }

        return tracks;
    }

    private static ulong GetTimecodeScale(List<MatroskaSegment> segments)
    {
        // Zero segments, or more than one, make the whole BuildPackage call fail when subtitle
        // tracks are present.
        if (segments.Count != 1)
            throw new GalnoRasMetadataException(StringTable.GetTagName(-510356282));

        return segments[0].TimecodeScale;
    }
}
