/// <summary>
/// Maps each MediaKind value to a decoded name and back. GetKindName and both TryParse methods ask
/// StringDecoder2 for the same key per kind, so a name returned for a kind parses back to that
/// kind. Custom is the exception: it has no name on output but is recognised on input from a
/// separate decoded string.
/// </summary>
internal static class KindConverter5
{
    public static string GetKindName(DocumentSettings.MediaKind kind)
    {
        switch (kind)
        {
            // Each case calls the decoder on every call; nothing is cached here.
            case DocumentSettings.MediaKind.Text:
                return StringDecoder2.GetString(1580699529);

            case DocumentSettings.MediaKind.Image:
                return StringDecoder2.GetString(1580454572);

            case DocumentSettings.MediaKind.Audio:
                return StringDecoder2.GetString(1580454560);

            case DocumentSettings.MediaKind.Video:
                return StringDecoder2.GetString(1580596740);

            case DocumentSettings.MediaKind.Document:
                return StringDecoder2.GetString(1580296686);

            // Custom yields null rather than a name, so callers must handle a null return.
            case DocumentSettings.MediaKind.Custom:
                return null;

            // Values outside the six listed members, such as an integer cast to the enum, reach
            // this throw.
            default:
                throw new System.ArgumentException(StringDecoder2.GetString(1580446610));
        }
    }

    public static bool TryParseKind(string value, out DocumentSettings.MediaKind result)
    {
        // String == is an ordinal, case-sensitive comparison; the checks run in order and the
        // first match wins.
        if (value == StringDecoder2.GetString(1580699529))
        {
            result = DocumentSettings.MediaKind.Text;
            return true;
        }
        if (value == StringDecoder2.GetString(1580454572))
        {
            result = DocumentSettings.MediaKind.Image;
            return true;
        }
        if (value == StringDecoder2.GetString(1580454560))
        {
            result = DocumentSettings.MediaKind.Audio;
            return true;
        }
        if (value == StringDecoder2.GetString(1580596740))
        {
            result = DocumentSettings.MediaKind.Video;
            return true;
        }
        if (value == StringDecoder2.GetString(1580296686))
        {
            result = DocumentSettings.MediaKind.Document;
            return true;
        }
        if (value == StringDecoder2.GetString(1580666726))
        {
            result = DocumentSettings.MediaKind.Custom;
            return true;
        }

        // The out parameter must be assigned even on failure, so Text is filled in; callers must
        // check the return value rather than result.
        result = DocumentSettings.MediaKind.Text;
        return false;
    }

    public static bool TryParseKindIgnoreCase(string value, out DocumentSettings.MediaKind result)
    {
        // Unlike TryParseKind, this throws NullReferenceException on a null value; ToLower also
        // uses the current culture's casing rules.
        string lower = value.ToLower();
        if (lower == StringDecoder2.GetString(1580699529))
        {
            result = DocumentSettings.MediaKind.Text;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580454572))
        {
            result = DocumentSettings.MediaKind.Image;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580454560))
        {
            result = DocumentSettings.MediaKind.Audio;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580596740))
        {
            result = DocumentSettings.MediaKind.Video;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580296686))
        {
            result = DocumentSettings.MediaKind.Document;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580666726))
        {
            result = DocumentSettings.MediaKind.Custom;
            return true;
        }

        result = DocumentSettings.MediaKind.Text;
        return false;
    }
}
