/// <summary>
/// Describes an image by name, default flag, content type, raw bytes and thumbnail content type.
/// </summary>
internal interface IImageResource
{
	string GetName();

	bool IsDefault();

	ContentTypeValue GetContentType();

	byte[] GetData();

	ContentTypeValue GetThumbnail();
}
