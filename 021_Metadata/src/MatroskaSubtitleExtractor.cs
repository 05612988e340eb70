using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalnoRas.Metadata.Formats.Video;

/// <summary>
/// Class for making the mapping between the subtitle tracks and the subtitles
/// </summary>
internal sealed class MatroskaSubtitleExtractor
{
    /// <summary>
    /// EBML element IDs looked up inside each cluster: cluster timecode, block group, block, block
    /// duration and simple block.
    /// </summary>
    private const long TimecodeId = 0xE7;
    private const long BlockGroupId = 0xA0;
    private const long BlockId = 0xA1;
    private const long BlockDurationId = 0x9B;
    private const long SimpleBlockId = 0xA3;

    private readonly List<MatroskaSubtitleTrack> _subtitleTracks;
    private readonly List<EbmlMasterElement> _subtitlesInfos;
    private readonly ulong _timecodeScale;
    private Dictionary<ulong, List<MatroskaSubtitle>> _subtitles;

    /// <summary>
    /// Initializes a new instance of the <see cref="MatroskaSubtitleExtractor"/> class
    /// </summary>
    public MatroskaSubtitleExtractor(List<MatroskaSubtitleTrack> subtitleTracks,
                                     List<EbmlMasterElement> subtitlesInfos,
                                     ulong timecodeScale)
    {
        _subtitleTracks = subtitleTracks;
        _subtitlesInfos = subtitlesInfos;
        _timecodeScale = timecodeScale;
    }

    /// <summary>
    /// Copy subtitles into the corresponding tracks
    /// </summary>
    public void ParseAll()
    {
        // Order matters: GetSubTitles feeds the dictionary built here and throws on a null
        // _subtitles if run first. SetSubTitleGroups then copies the finished lists into the
        // tracks. Calling ParseAll again rebuilds the dictionary from scratch.
        GetSubTitleGroups();
        GetSubTitles();
        SetSubTitleGroups();
    }

    /// <summary>
    /// Extract all the subtitle tracks and make a dictionary (track No -> list of subtitles)
    /// </summary>
    private void GetSubTitleGroups()
    {
        MatroskaSubtitleTrack subTitleTrack;

        _subtitles = new Dictionary<ulong, List<MatroskaSubtitle>>();

        // Map a track number (indicate in block ) to a subtitle list
        foreach (var track in _subtitleTracks)
        {
            subTitleTrack = track;

            // Only UTF-8 text tracks get a list. Blocks of any other track are dropped in
            // FeedTrack, and SetSubTitleGroups leaves those tracks untouched. Two tracks with the
            // same number make Dictionary.Add throw ArgumentException.
            switch (track.CodecID)
            {
                case "S_TEXT/UTF8":
                    _subtitles.Add(track.TrackNumber, new List<MatroskaSubtitle>());
                    break;

                case "S_TEXT/ASCII":
                case "S_TEXT/SSA":
                case "S_TEXT/USF":
                case "S_TEXT/WEBVTT":
                case "S_IMAGE/BMP":
                case "S_HDMV/PGS":
                case "S_HDMV/TEXTST":
                default:
                    // Not supported
                    continue;
            }
        }
    }

    /// <summary>
    /// Extract all subtitles
    /// </summary>
    private void GetSubTitles()
    {
        foreach (var subTitleInfo in _subtitlesInfos)
        {
            var timecode = subTitleInfo.dic(TimecodeId) as UnsignedLongTag;
            // A cluster without a timecode counts as 0, so block times are then just the block's
            // own offset.
            ulong clusterBlockTimecode = (timecode != null) ? timecode.GetSourceValue() : 0;
            // Reset per cluster only. A block group without a duration, and every simple block,
            // takes the last duration seen earlier in the same cluster.
            ulong blockDuration = 0;

            foreach (MatroskaElement blockGroup in subTitleInfo.dic())
            {
                BinaryValueProperty block = null;

                if (blockGroup.__n56b3eafa352b4c68384b71e1() == BlockGroupId)
                {
                    var blkGroup = blockGroup as EbmlMasterElement;
                    if (blkGroup != null)
                    {
                        block = blkGroup.dic(BlockId) as BinaryValueProperty;

                        var duration = blkGroup.dic(BlockDurationId) as UnsignedLongTag;
                        if (duration != null)
                            blockDuration = duration.GetSourceValue();
                    }
                }

                // Simple block element
                else if (blockGroup.__n56b3eafa352b4c68384b71e1() == SimpleBlockId)
                {
                    block = blockGroup as BinaryValueProperty;
                }

                if (block != null)
                    FeedTrack(block, clusterBlockTimecode, blockDuration);
            }
        }
    }

    private void FeedTrack(BinaryValueProperty blockElement, ulong clusterBlockTimecode, ulong blockDuration)
    {
        var block = blockElement.GetRawValue() as TiffRecord;
        if (block == null)
            return;

        // Blocks for track numbers not registered in GetSubTitleGroups are skipped.
        ulong trackNumber = block.ReadLongValue();
        if (!_subtitles.ContainsKey(trackNumber))
            return;

        // Calculate the start time and the duration of this subtitle
        var startTime = TimeConverter.ComputeDuration(clusterBlockTimecode + (ulong)block.ReadShortValue(), _timecodeScale);
        var duration = TimeConverter.ComputeDuration(blockDuration, _timecodeScale);

        // Get the string representation
        var str = Encoding.UTF8.GetString(block.ReadByteValues());

        // Add a subtitle in the list of the corresponding track
        _subtitles[trackNumber].Add(new MatroskaSubtitle(startTime, duration, str));
    }

    /// <summary>
    /// Arrange the lists of subtitles into the corresponding tracks
    /// </summary>
    private void SetSubTitleGroups()
    {
        // A supported track with no blocks gets an empty array. An unsupported track has no entry
        // and keeps its current subtitles.
        foreach (var subTitleTrack in _subtitleTracks)
        {
            List<MatroskaSubtitle> subtitles;
            if (_subtitles.TryGetValue(subTitleTrack.TrackNumber, out subtitles))
                subTitleTrack.SetSubtitles(subtitles.ToArray());
        }
    }
}
