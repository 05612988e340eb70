/*
 * Writes a list of expression nodes and an optional trailer map to a stream. Each part is written
 * as an int length prefix followed by its bytes, and 0 stands for an absent or empty part.
 */
using System;
using System.IO;
using System.Collections.Generic;

#pragma warning disable 1591

internal sealed class ObjectSerializer
{
	public ObjectSerializer(IList<ExpressionNode> items, OrderedKeyMap trailer)
	{
		this.items = items;
		this.trailer = trailer;
	}

	public IList<ExpressionNode> Items()
	{
		return items;
	}

	public OrderedKeyMap Trailer()
	{
		return trailer;
	}

	public void WriteTo(Stream stream)
	{
		if (items == null || items.Count < 1)
		{
			BinaryHelper3.Write(0, stream);
		}
		else
		{
			// Nodes are encoded into a buffer first so the total length can be written ahead of
			// them. Convert.ToInt32 throws if that length exceeds the int range.
			MemoryStream memoryStream = new MemoryStream();
			using (IEnumerator<ExpressionNode> enumerator = items.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ExpressionNode node = enumerator.Current;
					BinaryHelper3.Write(node.ToBytesOf(StringTable.Get(-301979465)), memoryStream);
				}
			}
			BinaryHelper3.Write(memoryStream.Length);
			BinaryHelper3.Write(Convert.ToInt32(memoryStream.Length), stream);
			memoryStream.WriteTo(stream);
		}
		if (trailer != null)
		{
			byte[] array = trailer.ToBytesOf(StringTable.Get(-301979465));
			BinaryHelper3.Write(array.Length);
			BinaryHelper3.Write(array.Length, stream);
			stream.Write(array, 0, array.Length);
			return;
		}
		BinaryHelper3.Write(0, stream);
	}

	private readonly IList<ExpressionNode> items;

	private readonly OrderedKeyMap trailer;
}
#pragma warning restore 1591
