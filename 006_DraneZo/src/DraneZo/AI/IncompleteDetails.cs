using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Holds the reason text sent when a run ended incomplete.
/// </summary>
public class IncompleteDetails
{
	private string reason;

	/// <summary>
	/// Gets or sets the reason.
	/// </summary>
	[JsonPropertyName("reason")]
	public string Reason
	{
		get
		{
			return reason;
		}
		set
		{
			reason = value;
		}
	}
}
