/*
 * Holds a name, an enabled flag and a list of ValueTag items that CopyFrom copies from another
 * snapshot.
 */
using System.Collections.Generic;

internal sealed class RuleSnapshot
{
	internal string Name;

	internal bool IsEnabled;

	internal List<ValueTag> Items;
	public RuleSnapshot()
	{
	}

	/// <summary>
	/// The list is rebuilt only when the source has one; a null source list leaves Items as it was.
	/// </summary>
	internal void CopyFrom(RuleSnapshot source)
	{
		Name = source.Name;
		IsEnabled = source.IsEnabled;
		if (source.Items != null)
		{
			Items = new List<ValueTag>();
			foreach (ValueTag item in source.Items)
			{
				Items.Add(item);
			}
		}
	}
}
