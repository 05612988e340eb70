using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Citation annotation pointing back to an uploaded file by its ID.
/// </summary>
public class FileCitation
{
	private string fileId;

	/// <summary>
	/// Gets or sets the ID of the specific File the citation is from.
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
}
