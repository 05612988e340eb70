/*
 * Holds an assembly name, version, location and kind for a resource. For one kind value, a
 * location that starts with a drive letter, a colon and a slash, such as "C:/data", gets a prefix
 * from the string table.
 */
using System;

internal sealed class ResourcePath
{
	internal string AssemblyName;

	internal string Version;

	internal string Location;

	internal string Kind;

	internal ResourcePath()
	{
		AssemblyName = null;
		Version = null;
		Location = null;
		Kind = null;
	}

	internal ResourcePath(string name, string version, string location, string kind)
	{
		AssemblyName = name;
		Version = version;
		// The location must be longer than 3 characters, so a bare "C:/" is left unchanged. Both
		// '/' and '\' count as the slash, and the drive letter may be upper or lower case.
		if (kind != null && kind.Equals(StringTable2.fmp(1901558616)) && location != null && location.Length > 3 && location[1] == ':' && (location[2] == '/' || location[2] == '\\') && ((location[0] >= 'a' && location[0] <= 'z') || (location[0] >= 'A' && location[0] <= 'Z')))
		{
			location = StringTable2.fmp(1901544192) + location;
		}
		Location = location;
		Kind = kind;
	}
}
