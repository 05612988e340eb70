using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class Function
{
	private string name;

	private string description;

	/// <summary>
	/// Typed as object so any JSON-serializable schema shape can be passed. The serializer writes
	/// it using its runtime type.
	/// </summary>
	private object parameters;

	/// <summary>
	/// Gets or sets the name of the function.
	/// 
	/// </summary>
	[JsonPropertyName("name")]
	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	/// <summary>
	/// Gets or sets the description of the function.
	/// 
	/// </summary>
	[JsonPropertyName("description")]
	public string Description
	{
		get
		{
			return description;
		}
		set
		{
			description = value;
		}
	}

	/// <summary>
	/// Gets or sets the parameters of the function.
	/// 
	/// </summary>
	[JsonPropertyName("parameters")]
	public object Parameters
	{
		get
		{
			return parameters;
		}
		set
		{
			parameters = value;
		}
	}
}
