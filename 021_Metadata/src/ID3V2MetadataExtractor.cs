using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
///     Processor of ID3V2 tags.
/// </summary>
internal sealed class ID3V2MetadataExtractor : MetadataExtractorBase
{
    /// <summary>Checks a metadata package and returns the problems found in it.</summary>
    /// <param name="package"><see cref="T:GalnoRas.Metadata.Common.MetadataPackage" /> instance.</param>
    /// <returns>Collection of found problems.</returns>
    protected override NamedValue[] ExtractFrames(GalnoRas.Metadata.Common.MetadataPackage package)
    {
        // A package of any other type becomes null here and reaches the null check in ValidateTag.
        return this.ValidateTag(package as GalnoRas.Metadata.Formats.Audio.ID3V2Tag);
    }

    /// <summary>Checks every frame of a tag and returns the problems found in it.</summary>
    /// <param name="tag">The ID3V2 tag.</param>
    /// <returns>Collection of found problems.</returns>
    private NamedValue[] ValidateTag(GalnoRas.Metadata.Formats.Audio.ID3V2Tag tag)
    {
        ArgumentGuard.ThrowIfNull(tag, StringTable.GetTagName(-510282729));

        var properties = new List<NamedValue>();

        // Frames without a problem give null and are left out, so a tag with no problems gives an
        // empty array.
        foreach (GalnoRas.Metadata.Formats.Audio.ID3V2TagFrame frame in tag.ToList())
        {
            var property = this.ValidateFrame(frame);
            if (property != null)
            {
                properties.Add(property);
            }
        }

        return properties.ToArray();
    }

    /// <summary>Checks a tag frame and returns the problem found in it.</summary>
    /// <param name="frame">The tag frame.</param>
    /// <returns>The found problem, or <c>null</c>.</returns>
    private NamedValue ValidateFrame(GalnoRas.Metadata.Formats.Audio.ID3V2TagFrame frame)
    {
        ArgumentGuard.ThrowIfNull(frame, StringTable.GetTagName(-510283763));

        // Picture frames are matched by id before the general check, so they never take the text
        // path. Each frame gives at most one problem.
        if (frame.Id == StringTable.GetTagName(-510283119))
        {
            return this.ValidatePictureFrame(frame as GalnoRas.Metadata.Formats.Audio.ID3V2AttachedPictureFrame);
        }

        if (FrameIdValidator.IsValidFrame(frame))
        {
            // A frame that is not a text frame gives no result.
            var textFrame = frame as GalnoRas.Metadata.Formats.Audio.ID3V2TextFrame;
            return textFrame == null ? null : this.ValidateTextFrame(textFrame);
        }

        return null;
    }

    /// <summary>Checks a text frame and returns the problem found in it.</summary>
    /// <param name="frame">The text frame.</param>
    /// <returns>The found problem, or <c>null</c>.</returns>
    private NamedValue ValidateTextFrame(GalnoRas.Metadata.Formats.Audio.ID3V2TextFrame frame)
    {
        ArgumentGuard.ThrowIfNull(frame, StringTable.GetTagName(-510283763));
        var id = frame.Id;
        // Three ids share the limit 4 and one id uses 12. Any other id gives no result.
        if (id == StringTable.GetTagName(-510283585)
            || id == StringTable.GetTagName(-510283545)
            || id == StringTable.GetTagName(-510283540))
        {
            return this.ValidateTextLength(frame, 4);
        }

        if (id == StringTable.GetTagName(-510283611))
        {
            return this.ValidateTextLength(frame, 12);
        }

        return null;
    }

    private NamedValue ValidateTextLength(GalnoRas.Metadata.Formats.Audio.ID3V2TextFrame frame, int maxLength)
    {
        // Text problems are warnings, while unreadable pictures are errors. The id and the limit
        // are the format arguments, formatted with the invariant culture so the number does not
        // depend on the current culture.
        return IsValidText(frame.Text, maxLength) == false
            ? new ValidationWarning(frame.Id,
                string.Format(CultureInfo.InvariantCulture, StringTable.GetTagName(-510280974), frame.Id,
                    maxLength))
            : null;
    }

    /// <summary>Checks an attached picture frame and returns the problem found in it.</summary>
    /// <param name="frame">The attached picture frame.</param>
    /// <returns>The found problem, or <c>null</c>.</returns>
    private NamedValue ValidatePictureFrame(GalnoRas.Metadata.Formats.Audio.ID3V2AttachedPictureFrame frame)
    {
        var data = frame.PictureData;
        // Missing or empty picture data is not reported. Only data that is present but fails
        // IsValidImage is reported.
        if (data == null || data.Length == 0)
        {
            return null;
        }

        if (IsValidImage(data) == false)
        {
            return new ErrorMessage(frame.Id, StringTable.GetTagName(-510281002));
        }

        return null;
    }
}
