/*
 * Maps the four FileIcon values to names and back, with each direction comparing against the same
 * four decoded string keys.
 */
using System;

internal sealed class FileIconMapper
{
    public static string FileIconToName(DraneZo.Annotations.FileIcon icon)
    {
        switch (icon)
        {
            case DraneZo.Annotations.FileIcon.PushPin:

                return StringDecoder2.GetString(1581204690);
            case DraneZo.Annotations.FileIcon.Graph:

                return StringDecoder2.GetString(1581204704);
            case DraneZo.Annotations.FileIcon.Paperclip:

                return StringDecoder2.GetString(1581204724);
            case DraneZo.Annotations.FileIcon.Tag:

                return StringDecoder2.GetString(1581204612);
        }
        // Reached for any FileIcon value outside the four handled cases.
        throw new System.NotSupportedException(StringDecoder2.GetString(1581219492));
    }

    public static DraneZo.Annotations.FileIcon NameToFileIcon(string name)
    {
        if (name == StringDecoder2.GetString(1581204690))
        {
            return DraneZo.Annotations.FileIcon.PushPin;
        }
        if (name == StringDecoder2.GetString(1581204704))
        {
            return DraneZo.Annotations.FileIcon.Graph;
        }
        if (name == StringDecoder2.GetString(1581204724))
        {
            return DraneZo.Annotations.FileIcon.Paperclip;
        }
        if (name == StringDecoder2.GetString(1581204612))
        {
            return DraneZo.Annotations.FileIcon.Tag;
        }
        // A name matching none of the keys falls back to PushPin instead of throwing, so this
        // direction never fails on unknown input.
        return DraneZo.Annotations.FileIcon.PushPin;
    }

}
