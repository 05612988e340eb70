using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Holds the most recent failure of a run. Both fields are null when the service sends none.
/// </summary>
public class LastError
{
	private string code;

	private string message;

	/// <summary>
	/// Gets or sets the code.
	/// 
	/// </summary>
	[JsonPropertyName("code")]
	public string Code
	{
		get
		{
			return code;
		}
		set
		{
			code = value;
		}
	}

	/// <summary>
	/// Gets or sets the message.
	/// 
	/// </summary>
	[JsonPropertyName("message")]
	public string Message
	{
		get
		{
			return message;
		}
		set
		{
			message = value;
		}
	}
}
