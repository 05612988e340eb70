using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Response from uploading a file.
/// </summary>
public class FileResponse : BaseResponse, IEntityId
{
	/// <summary>
	/// Id satisfies IEntityId, so code that works on any entity can read it without knowing the
	/// file type.
	/// </summary>
	private string id;

	/// <summary>
	/// An int, so sizes above 2,147,483,647 bytes cannot be held here and deserialization fails for
	/// them.
	/// </summary>
	private int bytes;

	/// <summary>
	/// Kept as a long because the service sends a numeric timestamp. No conversion to a date
	/// happens in this class.
	/// </summary>
	private long createdAt;

	private string filename;

	private string objectType;

	private string purpose;

	/// <summary>
	/// Gets or sets the unique identifier for the file.
	/// 
	/// Id.
	/// </summary>
	[JsonPropertyName("id")]
	public string Id
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}

	/// <summary>
	/// Gets or sets the size of the file in bytes.
	/// 
	/// Bytes.
	/// </summary>
	[JsonPropertyName("bytes")]
	public int Bytes
	{
		get
		{
			return bytes;
		}
		set
		{
			bytes = value;
		}
	}

	/// <summary>
	/// Gets or sets the timestamp when the file was created.
	/// 
	/// CreatedAt.
	/// </summary>
	[JsonPropertyName("created_at")]
	public long CreatedAt
	{
		get
		{
			return createdAt;
		}
		set
		{
			createdAt = value;
		}
	}

	/// <summary>
	/// Gets or sets the name of the file.
	/// 
	/// Filename.
	/// </summary>
	[JsonPropertyName("filename")]
	public string Filename
	{
		get
		{
			return filename;
		}
		set
		{
			filename = value;
		}
	}

	/// <summary>
	/// Gets or sets the type of object, which is always &quot;file&quot;.
	/// 
	/// Object.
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

	/// <summary>
	/// Gets or sets the purpose of the file.
	/// 
	/// Purpose.
	/// </summary>
	[JsonPropertyName("purpose")]
	public string Purpose
	{
		get
		{
			return purpose;
		}
		set
		{
			purpose = value;
		}
	}
}
