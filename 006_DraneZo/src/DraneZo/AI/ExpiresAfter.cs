using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Retention policy sent or received as JSON. Days is an int, so a missing "days" field reads as
/// zero.
/// </summary>
public class ExpiresAfter
{
	private string anchor;

	private int days;

	/// <summary>
	/// Gets or sets the anchor timestamp after which the expiration policy applies.
	/// 
	/// </summary>
	[JsonPropertyName("anchor")]
	public string Anchor
	{
		get
		{
			return anchor;
		}
		set
		{
			anchor = value;
		}
	}

	/// <summary>
	/// Gets or sets the number of days to retain the object.
	/// 
	/// </summary>
	[JsonPropertyName("days")]
	public int Days
	{
		get
		{
			return days;
		}
		set
		{
			days = value;
		}
	}
}
