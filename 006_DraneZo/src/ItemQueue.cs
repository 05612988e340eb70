/*
 * Keeps a FIFO of pending tnc items next to a source. NextReadyItem gets an hcx and a gbi from the
 * source and drops front items while the gbi test on that hcx and the front item holds. It then
 * drops one more item if that one is a wuy, and returns the hcx only when its count is above zero,
 * else null.
 */
using System.Collections.Generic;

internal sealed class ItemQueue
{
	protected arc source;

	protected Queue<tnc> pending = new Queue<tnc>();

	public ItemQueue(arc source)
	{
		this.source = source;
	}

	public bool IsEmpty()
	{
		return pending.Count == 0;
	}

	public void Enqueue(tnc item)
	{
		pending.Enqueue(item);
	}

	public tnc Dequeue()
	{
		return pending.Dequeue();
	}

	public hcx NextReadyItem()
	{
		hcx hcx2 = source.__n58f7943d3e488ee920c1bf13();
		gbi gbi2 = source.aphf();
		while (pending.Count > 0 && gbi2.__n74c8c3358ebb9c02eda69f48(hcx2, pending.Peek()))
		{
			Dequeue();
		}
		if (pending.Count > 0 && (object)pending.Peek() is wuy)
		{
			Dequeue();
		}
		if (hcx2.__nae3d29fa9eff9c3e7a85b187() > 0)
		{
			return hcx2;
		}
		return null;
	}
}
