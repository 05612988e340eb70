/*
 * Maps integer codes to application names for an int enum value interpreter; keys run 0 to 10,
 * with no entry for 7.
 */
using System.Collections.Generic;

#region Class ChunkNameTable

internal sealed class ChunkNameTable : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> _names = new Dictionary<int, string>()
	{
		{ 0, "Adobe PDF"},
		{ 1, "Adobe Indesign" },
		{ 2, "Adobe Photoshop"},
		{ 3, "Adobe Illustrator" },
		{ 4, "Adobe InCopy" },
		{ 5, "Microsoft Word" },
		{ 6, "Microsoft Excel" },
		{ 8, "Microsoft PowerPoint" },
		{ 9, "Microsoft Outlook" },
		{ 10, "Microsoft OneNote" }
	};


}

#endregion Class ChunkNameTable
