using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Per-status file counters. The shown code does not enforce that Total equals the sum of the other
/// four, so read each value as the service sent it.
/// </summary>
public class FileCounts
{
	private int inProgress;

	private int completed;

	private int failed;

	private int cancelled;

	/// <summary>
	/// Zero when the field is missing, the same as a real count of zero.
	/// </summary>
	private int total;

	/// <summary>
	/// Gets or sets the number of files that are currently being processed.
	/// 
	/// </summary>
	[JsonPropertyName("in_progress")]
	public int InProgress
	{
		get
		{
			return inProgress;
		}
		set
		{
			inProgress = value;
		}
	}

	/// <summary>
	/// Gets or sets the number of files that have been successfully processed.
	/// 
	/// </summary>
	[JsonPropertyName("completed")]
	public int Completed
	{
		get
		{
			return completed;
		}
		set
		{
			completed = value;
		}
	}

	/// <summary>
	/// Gets or sets the number of files that failed to process.
	/// 
	/// </summary>
	[JsonPropertyName("failed")]
	public int Failed
	{
		get
		{
			return failed;
		}
		set
		{
			failed = value;
		}
	}

	/// <summary>
	/// Gets or sets the number of files that were cancelled.
	/// 
	/// </summary>
	[JsonPropertyName("cancelled")]
	public int Cancelled
	{
		get
		{
			return cancelled;
		}
		set
		{
			cancelled = value;
		}
	}

	/// <summary>
	/// Gets or sets the total number of files.
	/// 
	/// </summary>
	[JsonPropertyName("total")]
	public int Total
	{
		get
		{
			return total;
		}
		set
		{
			total = value;
		}
	}
}
