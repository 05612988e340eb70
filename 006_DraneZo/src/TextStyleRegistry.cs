/*
 * Holds four offsets and a name-to-shape map that starts with a null entry for each name in
 * KnownNames.
 */
using System.Collections.Generic;

internal class TextStyleRegistry
{
	internal float LeftOffset;

	public float TopOffset;

	internal float RightOffset;

	internal float BottomOffset;

	public Dictionary<string, ShapeElement2> Entries = new Dictionary<string, ShapeElement2>();

	/// <summary>
	/// Shared by all instances; a duplicate name makes the constructor's Dictionary.Add throw.
	/// </summary>
	public static List<string> KnownNames = new List<string> { StringDecoder2.GetString(1580728209), StringDecoder2.GetString(1580224417), StringDecoder2.GetString(1580498014) };

	public TextStyleRegistry()
	{
		foreach (string item in KnownNames)
		{
			Entries.Add(item, null);
		}
	}
}
