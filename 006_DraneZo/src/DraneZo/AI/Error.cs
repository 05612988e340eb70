using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Error body returned by the service. All fields are strings and stay null when absent, so callers
/// must test for null before use.
/// </summary>
public class Error
{
	private string message;

	private string errorType;

	/// <summary>
	/// Named param to match the JSON key "param"; it names the request parameter tied to the error,
	/// when there is one.
	/// </summary>
	private string param;

	private string code;

	/// <summary>
	/// Gets or sets the message of the error.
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

	/// <summary>
	/// Gets or sets the type of the error.
	/// 
	/// </summary>
	[JsonPropertyName("type")]
	public string ErrorType
	{
		get
		{
			return errorType;
		}
		set
		{
			errorType = value;
		}
	}

	/// <summary>
	/// Gets or sets the param of the error.
	/// 
	/// </summary>
	[JsonPropertyName("param")]
	public string Param
	{
		get
		{
			return param;
		}
		set
		{
			param = value;
		}
	}

	/// <summary>
	/// Gets or sets the code of the error.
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
}
