using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Represents a paginated data response containing a list of items and pagination metadata.
/// </summary>
/// <typeparam name="T">The type of items contained in the list.</typeparam>
public class ListDataResponse<T> : DataResponse<T>
{
	/// <summary>
	/// Page cursors. Pass LastId as the starting point for the next request while HasMore is true.
	/// </summary>
	private string firstId;

	private string lastId;

	/// <summary>
	/// Defaults to false when the field is absent, so paging stops rather than loops.
	/// </summary>
	private bool hasMore;

	/// <summary>
	/// Gets or sets the ID of the first item in the list (for pagination).
	/// 
	/// </summary>
	[JsonPropertyName("first_id")]
	public string FirstId
	{
		get
		{
			return firstId;
		}
		set
		{
			firstId = value;
		}
	}

	/// <summary>
	/// Gets or sets the ID of the last item in the list (for pagination).
	/// 
	/// </summary>
	[JsonPropertyName("last_id")]
	public string LastId
	{
		get
		{
			return lastId;
		}
		set
		{
			lastId = value;
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether there are more items available.
	/// 
	/// </summary>
	[JsonPropertyName("has_more")]
	public bool HasMore
	{
		get
		{
			return hasMore;
		}
		set
		{
			hasMore = value;
		}
	}
}
