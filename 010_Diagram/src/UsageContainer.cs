using Aspose.Diagram;
using System.Collections.Generic;

/// <summary>
/// Holds a list of usage items.
/// </summary>
internal sealed class UsageContainer
{

    /// <summary>
    /// Initializes new instance of <see cref="T:UsageContainer"/> class.
    /// </summary>
	public UsageContainer()
	{
	}

    /// <summary>
    /// Collection of usages.
    /// </summary>
	public List<UsageItem> Usages
	{
		// Returns the list itself, not a copy, so callers that change it change this container.
		get
		{
			return this.usages;
		}
		set
		{
			this.usages = value;
		}
	}

	/// <summary>
	/// Null until a list is assigned; nothing in this class creates one.
	/// </summary>
	private List<UsageItem> usages;
}
