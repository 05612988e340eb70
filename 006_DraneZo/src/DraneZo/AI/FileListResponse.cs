using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Response for file list.
/// </summary>
public class FileListResponse : DataResponse<List<FileResponse>>
{
	/// <summary>
	/// Carries the list-level "object" field. The files themselves come through the data member of
	/// the base class.
	/// </summary>
	private string objectType;

	/// <summary>
	/// Gets or sets the object of the file response.
	/// 
	/// </summary>
	[JsonPropertyName("object")]
	public string Object
	{
		get
		{
			return objectType;
		}
		set
		{
			objectType = value;
		}
	}
}
