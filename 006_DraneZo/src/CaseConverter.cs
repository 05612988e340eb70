/*
 * Converts SoundAnnotationState.ModeKind values to and from stored texts, each fetched through
 * StringDecoder2.GetString by numeric id. ToText and TryParse share the same four ids for Default,
 * Compact, Expanded and Custom, so parsing the text of one of these gives that value back. All has
 * no text going out but is parsed from a further id of its own.
 */
using System;

internal static class CaseConverter
{
    /// <summary>
    /// Values outside the five named members reach the default branch and throw ArgumentException.
    /// All gives null rather than a text.
    /// </summary>
    public static string ToText(SoundAnnotationState.ModeKind kind)
    {
        switch (kind)
        {
        default:
            throw new ArgumentException(StringDecoder2.GetString(1580446610));
        case SoundAnnotationState.ModeKind.Default:
            return StringDecoder2.GetString(1580689217);
        case SoundAnnotationState.ModeKind.Compact:
            return StringDecoder2.GetString(1580693753);
        case SoundAnnotationState.ModeKind.Expanded:
            return StringDecoder2.GetString(1580663181);
        case SoundAnnotationState.ModeKind.Custom:
            return StringDecoder2.GetString(1580718622);
        case SoundAnnotationState.ModeKind.All:
            return null;
        }
    }

    /// <summary>
    /// Comparison uses string ==, which is ordinal and case-sensitive. On no match the out value is
    /// set to Default and false is returned, so callers must test the return value, not the out
    /// value.
    /// </summary>
    public static bool TryParse(string value, out SoundAnnotationState.ModeKind result)
    {
        if (value == StringDecoder2.GetString(1580689217))
        {
            result = SoundAnnotationState.ModeKind.Default;
            return true;
        }
        if (value == StringDecoder2.GetString(1580693753))
        {
            result = SoundAnnotationState.ModeKind.Compact;
            return true;
        }
        if (value == StringDecoder2.GetString(1580663181))
        {
            result = SoundAnnotationState.ModeKind.Expanded;
            return true;
        }
        if (value == StringDecoder2.GetString(1580718622))
        {
            result = SoundAnnotationState.ModeKind.Custom;
            return true;
        }
        if (value == StringDecoder2.GetString(1580666726))
        {
            result = SoundAnnotationState.ModeKind.All;
            return true;
        }
        result = SoundAnnotationState.ModeKind.Default;
        return false;
    }

    public static bool TryParseIgnoreCase(string value, out SoundAnnotationState.ModeKind result)
    {
        // ToLower uses the current culture, and a null value throws NullReferenceException here.
        // The lowered input is compared with the same ids as TryParse, so a stored text containing
        // capitals cannot match.
        string lower = value.ToLower();
        if (lower == StringDecoder2.GetString(1580689217))
        {
            result = SoundAnnotationState.ModeKind.Default;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580693753))
        {
            result = SoundAnnotationState.ModeKind.Compact;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580663181))
        {
            result = SoundAnnotationState.ModeKind.Expanded;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580718622))
        {
            result = SoundAnnotationState.ModeKind.Custom;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580666726))
        {
            result = SoundAnnotationState.ModeKind.All;
            return true;
        }
        result = SoundAnnotationState.ModeKind.Default;
        return false;
    }
}
