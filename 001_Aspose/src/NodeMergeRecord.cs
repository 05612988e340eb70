/*
 * Holds two lists of StyleRecord2 entries, each paired with a Hashtable keyed by the entry's cbeg,
 * and merges another NodeMerge record into itself. A merge adds copies of entries whose cbeg is
 * new and, unless keepExisting is set, overwrites matching entries in place through CopyFrom.
 * CreateDefault builds an already closed record with two primary entries that share every field
 * except cbeg.
 */
using System.Collections;

internal sealed class NodeMergeRecord : RegisteredState
{
	internal string label = string.Empty;

	internal ArrayList primaryNodes = new ArrayList();

	internal ArrayList secondaryNodes = new ArrayList();

	/// <summary>
	/// Kept in step with primaryNodes: every entry added to the list is also stored here under its
	/// cbeg, and the merge looks up duplicates here.
	/// </summary>
	internal Hashtable primaryIndex = new Hashtable();

	internal Hashtable secondaryIndex = new Hashtable();

	internal NodeMergeRecord()
		: base(ItemKind.NodeMerge)
	{
	}

	internal override void Close(Context3 context)
	{
		if (!Closed)
		{
			Closed = true;
		}
	}

	internal override void CopyFrom(RegisteredState source)
	{
		if (source != null)
		{
			_ = source.State;
		}
	}

	internal override void Close(RegisteredState source, bool keepExisting)
	{
		if (source == null || source.State != ItemKind.NodeMerge)
		{
			return;
		}
		// A source that reports State NodeMerge but is not a NodeMergeRecord is ignored.
		NodeMergeRecord other = source as NodeMergeRecord;
		if (other != null)
		{
			foreach (StyleRecord2 item in other.primaryNodes)
			{
				if (primaryIndex.Contains(item.cbeg))
				{
					if (!keepExisting)
					{
						((StyleRecord2)primaryIndex[item.cbeg]).CopyFrom(item);
					}
					continue;
				}
				// A new StyleRecord2 filled by CopyFrom is added, not the source's own instance.
				StyleRecord2 copy = new StyleRecord2();
				copy.CopyFrom(item);
				primaryNodes.Add(copy);
				primaryIndex[copy.cbeg] = copy;
			}
			foreach (StyleRecord2 item2 in other.secondaryNodes)
			{
				if (secondaryIndex.Contains(item2.cbeg))
				{
					if (!keepExisting)
					{
						((StyleRecord2)secondaryIndex[item2.cbeg]).CopyFrom(item2);
					}
					continue;
				}
				StyleRecord2 copy2 = new StyleRecord2();
				copy2.CopyFrom(item2);
				secondaryNodes.Add(copy2);
				secondaryIndex[copy2.cbeg] = copy2;
			}
		}
	}

	internal static NodeMergeRecord CreateDefault()
	{
		NodeMergeRecord record = new NodeMergeRecord
		{
			Closed = true
		};
		StyleRecord2 style = new StyleRecord2
		{
			cbeg = StringTable.xjd(-301261523),
			DefaultFormat = StringTable.xjd(-301354354),
			DefaultPattern = StringTable.xjd(-301355666),
			cbel = StringTable.xjd(-301244090),
			cben = StringTable.xjd(-301416426)
		};
		record.primaryNodes.Add(style);
		record.primaryIndex[style.cbeg] = style;
		style = new StyleRecord2
		{
			cbeg = StringTable.xjd(-301452380),
			DefaultFormat = StringTable.xjd(-301354354),
			DefaultPattern = StringTable.xjd(-301355666),
			cbel = StringTable.xjd(-301244090),
			cben = StringTable.xjd(-301416426)
		};
		record.primaryNodes.Add(style);
		record.primaryIndex[style.cbeg] = style;
		return record;
	}
}
