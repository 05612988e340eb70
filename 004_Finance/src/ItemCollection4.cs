/*
 * Collection of FieldDescriptor values built on CollectionBase.
 */
using System.Collections;

internal sealed class ItemCollection4: System.Collections.CollectionBase
{
	private bool enabled = true;

	internal ItemCollection4(bool enabled)
		{
			this.enabled = enabled;
		}

	internal ItemCollection4()
		: this(true)
		{
		}

	internal void Add(FieldDescriptor value)
		{
			InnerList.Add(value);
		}

	/// <summary>
	/// Linear scan: the value is not added if MatchesDescriptor returns true for it on any non-null
	/// stored descriptor, so the cost grows with Count.
	/// </summary>
	internal void AddIfAbsent(FieldDescriptor value)
		{
			for (int i = 0;i < Count; i++)
			{
				if (this[i] != null && this[i].MatchesDescriptor(value))
					return;

			}

			InnerList.Add(value);
		}

	/// <summary>
	/// Casts each stored object back to FieldDescriptor, and null entries come back as null.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerNameAttribute("Item")]
	public FieldDescriptor this[int index]
		{
			get
				{
					return (FieldDescriptor) InnerList[index];
				}
		}
}
