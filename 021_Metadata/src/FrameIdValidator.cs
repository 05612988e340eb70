/*
 * Checks ID3v2 frame and tag identifiers. An id passes only if it is exactly four characters long,
 * differs from one excluded table string, and starts with a required table prefix.
 */
using GalnoRas.Metadata.Formats.Audio;

internal static class FrameIdValidator
{
    public static bool IsValidFrame(ID3V2TagFrame frame)
    {
        return IsValidFrameId(frame.Id);
    }

    public static bool IsValidFrameId(string id)
    {
        if (id is null || id.Length != 4 || id == StringTable.GetTagName(-510282234))
        {
            return false;
        }
        return id.StartsWith(StringTable.GetTagName(-510281093));
    }

    public static bool IsValidTagId(string id)
    {
        if (id is null || id.Length != 4 || id == StringTable.GetTagName(-510282294))
        {
            return false;
        }
        return id.StartsWith(StringTable.GetTagName(-510281149));
    }
}
