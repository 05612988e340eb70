/// <summary>
/// Tries to get the bytes and media type of a read-only file for the stream's current reference. If
/// any check or lookup fails, it returns false and leaves both outputs null.
/// </summary>
internal static class PictureHelper
{
	public static bool TryGetPicture(StreamContext stream, out MediaType mediaType, out byte[] data)
	{
		mediaType = null;
		data = null;
		if (!stream.GetContext().gcby())
		{
			return false;
		}
		IFileInfo file = stream.GetScope().cetz().dzpr()[stream.GetContext().gcbs().Href];
		if (file == null || !file.IsReadOnly())
		{
			return false;
		}
		MediaType type = file.GetDirectory();
		if (type == null || type != file.GetParentDirectory())
		{
			return false;
		}
		byte[] content = file.GetContent();
		if (content == null)
		{
			return false;
		}
		mediaType = type;
		data = content;
		return true;
	}
}
