/*
 * Maps integer codes to names for an int enum value interpreter, covering audio, video, command,
 * index, text and other entries.
 */
using System.Collections.Generic;

#region Class TagNameTable5

internal sealed class TagNameTable5 : EnumValueInterpreter<int>
{
	/// <summary>
	/// Keys run 0 to 14, with no entry for 3.
	/// </summary>
	private static readonly Dictionary<int, string> _names = new Dictionary<int, string>()
	{
		{ 0, "Audio" },
		{ 1, "Video" },
		{ 2, "Command" },
		{ 4, "FileTransfer" },
		{ 5, "Image Media" },
		{ 6, "Crypto Key" },
		{ 7, "Extended Content Encryption Object" },
		{ 8, "Timecode" },
		{ 9, "Unserialized Digital Picture Object" },
		{ 10, "Wide Unserialized Digital Picture Object" },
		{ 11, "Index" },
		{ 12, "Media Index2" },
		{ 13, "Text" },
		{ 14, "Unknown" }
	};
}

#endregion Class TagNameTable5
