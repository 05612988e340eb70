/*
 * Maps the four FileIcon values to names from StringTable2 and back. GetIconName throws
 * NotSupportedException for any other value, while ParseIcon never fails and falls back to
 * PushPin.
 */
using System;
using DraneZo.Annotations;

internal sealed class FileIconNames
{
    public static string GetIconName(DraneZo.Annotations.FileIcon icon) => icon switch
    {
        FileIcon.PushPin => StringTable2.GetString2(2121759793),
        FileIcon.Graph => StringTable2.GetString2(2121759807),
        FileIcon.Paperclip => StringTable2.GetString2(2121759787),
        FileIcon.Tag => StringTable2.GetString2(2121759771),
        _ => throw new NotSupportedException(StringTable2.GetString2(2121746167))
    };

    public static FileIcon ParseIcon(string name)
    {
        // The == comparisons are ordinal and case-sensitive, so a name that differs only in case,
        // or a null name, also yields PushPin.
        if (name == StringTable2.GetString2(2121759793)) return FileIcon.PushPin;
        if (name == StringTable2.GetString2(2121759807)) return FileIcon.Graph;
        if (name == StringTable2.GetString2(2121759787)) return FileIcon.Paperclip;
        if (name == StringTable2.GetString2(2121759771)) return FileIcon.Tag;
        return FileIcon.PushPin;
    }
}
