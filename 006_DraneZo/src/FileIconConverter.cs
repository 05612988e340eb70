/*
 * Maps the four FileIcon values to names from the string table, and maps those names back to the
 * values.
 */
using System;
using DraneZo.Annotations;

internal sealed class FileIconConverter
{
	public static string ToName(FileIcon icon)
	{
		switch (icon)
		{
		case FileIcon.PushPin:
			return StringTable5.Lookup(-844185666);
		case FileIcon.Graph:
			return StringTable5.Lookup(-844187584);
		case FileIcon.Paperclip:
			return StringTable5.Lookup(-844187564);
		case FileIcon.Tag:
			return StringTable5.Lookup(-844187548);
		default:
			// Any other value, including an undefined value cast to the enum, throws.
			throw new NotSupportedException(StringTable5.Lookup(-844188936));
		}
	}

	public static FileIcon FromName(string name)
	{
		if (name == StringTable5.Lookup(-844185666))
		{
			return FileIcon.PushPin;
		}
		if (name == StringTable5.Lookup(-844187584))
		{
			return FileIcon.Graph;
		}
		if (name == StringTable5.Lookup(-844187564))
		{
			return FileIcon.Paperclip;
		}
		if (name == StringTable5.Lookup(-844187548))
		{
			return FileIcon.Tag;
		}
		// Unmatched names, including null, fall back to PushPin rather than throwing.
		return FileIcon.PushPin;
	}
}
