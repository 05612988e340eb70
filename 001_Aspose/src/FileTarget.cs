/*
 * Holds a file's name, folder, label, index and state flags.
 */
using System;

internal sealed class FileTarget
{
	internal string Label;

	internal bool IsEnabled;

	internal bool IsHidden;

	internal bool IsLocked;

	internal string FileName;

	internal string FolderPath;

	internal int Index;

	/// <summary>
	/// Any dot counts, so ".hidden" returns true. A null FileName throws.
	/// </summary>
	internal bool HasExtension()
	{
		return FileName.IndexOf('.') != -1;
	}
}
