using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class Hyperparameters
{
	/// <summary>
	/// Held as a string, so both a number written as text and a keyword value can round-trip
	/// unchanged.
	/// </summary>
	private string batchSize;

	/// <summary>
	/// Gets or sets the batch size.
	/// 
	/// </summary>
	[JsonPropertyName("batch_size")]
	public string BatchSize
	{
		get
		{
			return batchSize;
		}
		set
		{
			batchSize = value;
		}
	}
}
