using System.IO;
using System.Text;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Audio;

/// <summary>
/// Reads, writes and removes the ID3v1 tag at the end of an audio stream.
/// </summary>
internal sealed class Id3V1Handler : MetadataBase, IId3TagHandler, IBlockSource
{
    internal static readonly Encoding Utf8Encoding = new UTF8Encoding();

    private readonly Lyrics3Detector detector;
    private readonly ITagValidator validator;

    /// <summary>
    /// Initializes a new instance of the <see cref="Id3V1Handler"/> class.
    /// </summary>
    /// <param name="stream">The audio stream.</param>
    public Id3V1Handler(Stream stream) : base(MetadataType.ID3V1, stream, Utf8Encoding)
    {
        detector = new Lyrics3Detector(GetConverter());
        validator = new Id3V1Validator();
    }

    /// <summary>
    /// Gets a value indicating whether the stream contains the tag.
    /// </summary>
    public bool HasTag()
    {
        return detector.IsPresent(this.ActiveStream);
    }

    /// <summary>
    /// Reads the tag.
    /// </summary>
    /// <returns>The tag, or null if there is none.</returns>
    public ID3Tag ReadTag()
    {
        // No seek happens here, so the field reads below start wherever HasTag leaves the stream.
        if (!HasTag())
        {
            return null;
        }

        int? trackNumber = null;
        string title = GetConverter().ReadString(this.ActiveStream, 30);
        string artist = GetConverter().ReadString(this.ActiveStream, 30);
        string album = GetConverter().ReadString(this.ActiveStream, 30);
        string year = GetConverter().ReadString(this.ActiveStream, 4);
        byte[] commentBytes = GetConverter().ReadBytes(this.ActiveStream, 30);
        string comment;
        // A zero at byte 28 with a non-zero byte 29 means the last byte holds a track number and
        // the comment is only 28 bytes. A track number of 0 therefore reads back as no track
        // number.
        if (commentBytes[28] == 0 && commentBytes[29] != 0)
        {
            comment = GetConverter().GetString(commentBytes, 0, 28);
            trackNumber = commentBytes[29];
        }
        else
        {
            comment = GetConverter().GetString(commentBytes);
        }

        int genre = this.ActiveStream.ReadByte();
        ID3V1Tag tag = new ID3V1Tag();
        tag.Album = ArrayHelper.StripMarker(album);
        tag.Artist = ArrayHelper.StripMarker(artist);
        tag.Comment = ArrayHelper.StripMarker(comment);
        tag.SetGenreValue((ID3V1Genre)(byte)genre);
        tag.Title = ArrayHelper.StripMarker(title);
        tag.Year = ArrayHelper.StripMarker(year);
        if (trackNumber.HasValue)
        {
            tag.TrackNumber = trackNumber;
        }

        return tag;
    }

    /// <summary>
    /// Validates and writes the specified tag.
    /// </summary>
    public ValidationResult ValidateTag(ID3Tag tag)
    {
        // This writes the tag as well as validating it. A tag that is not an ID3V1Tag arrives as
        // null and is rejected by the guard in WriteTag.
        return WriteTag(tag as ID3V1Tag);
    }

    /// <summary>
    /// Removes the tag from the stream.
    /// </summary>
    public override void RemoveMetadata()
    {
        if (!HasTag())
        {
            return;
        }

        // The tag is the fixed last 128 bytes: the marker in 3, then 30, 30, 30, 4 and 30, plus 1
        // genre byte.
        long start = this.ActiveStream.Length - 128L;
        GetConverter().RemoveRange(this.ActiveStream, start, 128L);
    }

    /// <summary>
    /// Writes the specified tag at the end of the stream.
    /// </summary>
    /// <param name="tag">The tag to write.</param>
    /// <returns>The validation result.</returns>
    public ValidationResult WriteTag(ID3V1Tag tag)
    {
        ArgumentGuard.ThrowIfNull(tag, StringTable.GetTagName(-510282729));
        ValidationResult result = validator.Validate(tag);
        if (!result.GetIsValid())
        {
            return result;
        }

        // The old tag is removed before appending, so the stream never ends up with two trailers.
        this.RemoveMetadata();
        this.ActiveStream.Seek(0L, SeekOrigin.End);
        GetConverter().WriteString(this.ActiveStream, StringTable.GetTagName(-510282698));
        GetConverter().WriteBytes(this.ActiveStream, ToFixedBytes(tag.Title, 30));
        GetConverter().WriteBytes(this.ActiveStream, ToFixedBytes(tag.Artist, 30));
        GetConverter().WriteBytes(this.ActiveStream, ToFixedBytes(tag.Album, 30));
        GetConverter().WriteBytes(this.ActiveStream, ToFixedBytes(tag.Year, 4));
        // Writing a track number uses the layout ReadTag detects: a 28-byte comment, a zero byte,
        // then the track byte. A track number of 0 written this way reads back as absent.
        if (!tag.TrackNumber.HasValue)
        {
            GetConverter().WriteBytes(this.ActiveStream, ToFixedBytes(tag.Comment, 30));
        }
        else
        {
            GetConverter().WriteBytes(this.ActiveStream, ToFixedBytes(tag.Comment, 28));
            this.ActiveStream.WriteByte(0);
            this.ActiveStream.WriteByte((byte)tag.TrackNumber.Value);
        }

        this.ActiveStream.WriteByte((byte)tag.GenreValue);
        return ValidationResult.Empty();
    }

    /// <summary>
    /// The value is zero-padded or cut to exactly the given length in bytes; for example, "ab" with
    /// length 4 becomes 'a', 'b', 0, 0.
    /// </summary>
    private byte[] ToFixedBytes(string value, int length)
    {
        byte[] bytes = GetConverter().GetBytes(value);
        byte[] result = new byte[length];
        for (int count = System.Math.Min(bytes.Length, length), i = 0; i < count; i++)
        {
            result[i] = bytes[i];
        }

        return result;
    }
}
