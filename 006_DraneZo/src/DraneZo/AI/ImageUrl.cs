using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Refers to an image by URL. Detail is passed through as text with no checks.
/// </summary>
public class ImageUrl
{
	private string url;

	private string detail;

	/// <summary>
	/// Gets or sets the url.
	/// 
	/// </summary>
	[JsonPropertyName("url")]
	public string Url
	{
		get
		{
			return url;
		}
		set
		{
			url = value;
		}
	}

	/// <summary>
	/// Gets or sets the detail.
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
