/// <summary>
/// Holds the location, media type, loaded bytes and image source of one referenced file. The
/// default constructor leaves index and usageCount at -1.
/// </summary>
internal sealed class FilePathInfo
{
	internal int index = -1;

	internal string fileName;

	internal string displayName;

	internal string rootPath;

	internal string linkPath;

	internal string resolvedPath;

	internal string mediaType;

	internal int usageCount;

	internal ImageSource2 imageSource;

	internal byte[] data;

	internal bool isLoaded;

	internal FilePathInfo()
	{
		rootPath = null;
		linkPath = null;
		resolvedPath = null;
		mediaType = null;
		usageCount = -1;
	}

	internal FilePathInfo(string root, string link, string path, string type)
	{
		rootPath = root;
		linkPath = link;
		// When the type matches one StringTable entry and the path is longer than three characters
		// and starts with a drive letter, a colon and a slash, another StringTable entry is put in
		// front of the path.
		if (type != null && type.Equals(StringTable.xjd(-301383537)) && path != null && path.Length > 3 && path[1] == ':' && (path[2] == '/' || path[2] == '\\') && ((path[0] >= 'a' && path[0] <= 'z') || (path[0] >= 'A' && path[0] <= 'Z')))
		{
			path = StringTable.xjd(-301439085) + path;
		}
		resolvedPath = path;
		mediaType = type;
	}

	internal int Acquire(bool track)
	{
		if (track && imageSource != null)
		{
			imageSource.ReadIndex(1);
		}
		return usageCount;
	}
}
