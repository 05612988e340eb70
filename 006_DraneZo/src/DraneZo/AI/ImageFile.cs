using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Refers to an uploaded image by file ID, as an alternative to ImageUrl.
/// </summary>
public class ImageFile
{
	private string fileId;

	private string detail;

	/// <summary>
	/// Gets or sets the ID of the image file.
	/// 
	/// </summary>
	[JsonPropertyName("file_id")]
	public string FileId
	{
		get
		{
			return fileId;
		}
		set
		{
			fileId = value;
		}
	}

	/// <summary>
	/// Gets or sets the detail level of the image file.
	/// 
	/// </summary>
	[JsonPropertyName("detail")]
	public string Detail
	{
		get
		{
			return detail;
		}
		set
		{
			detail = value;
		}
	}
}
