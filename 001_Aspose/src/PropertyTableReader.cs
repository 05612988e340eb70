/*
 * Parses a byte array of id-tagged entries into three Hashtables. A count is read at offset 8, and
 * entries start at offset 12. Each entry has a 4-byte id and a 4-byte size that includes those 8
 * bytes. MessageTable lookups decide whether the payload is kept as UTF-8 text, a number or a hex
 * string. Parsing stops early at a truncated entry or a size below 8.
 */
using System.Collections;
using System.Text;

internal sealed class PropertyTableReader
{
	public Hashtable NumericProperties;

	public Hashtable StringProperties;

	public Hashtable BinaryProperties;

	public PropertyTableReader(byte[] data)
	{
		NumericProperties = new Hashtable();
		StringProperties = new Hashtable();
		BinaryProperties = new Hashtable();
		BinaryHelper2.ReadUInt32BE(data, 4);
		uint count;
		count = BinaryHelper2.ReadUInt32BE(data, 8);
		int offset = 12;
		for (int i = 0; i < (long)count; i++)
		{
			if ((long)offset + 8 > data.Length)
			{
				break;
			}
			int id = (int)BinaryHelper2.ReadUInt32BE(data, offset);
			int size = (int)BinaryHelper2.ReadUInt32BE(data, offset + 4);
			if (size < 8 || (long)offset + size > data.Length)
			{
				break;
			}
			if (MessageTable.GetPrimaryMessage(id) != null)
			{
				string text = Encoding.UTF8.GetString(BinaryHelper2.SliceBytes(data, offset + 8, size - 8));
				if (StringProperties.ContainsKey(id))
				{
					// Repeats of ids 100 and 517 are appended after a separator, with any '&' in
					// the new text turned into a full-width ampersand; repeats of other ids are
					// dropped.
					if (id == 100 || id == 517)
					{
						StringProperties[id] = StringProperties[id]?.ToString() + StringTable.xjd(-301358165) + text.Replace('&', '＆');
					}
				}
				else
				{
					StringProperties.Add(id, text);
				}
			}
			else if (MessageTable.GetSecondaryMessage(id) != null)
			{
				long number = 0L;
				switch (size)
				{
				case 9:
					number = BinaryHelper2.GetByte(data, offset + 8);
					break;
				case 10:
					number = BinaryHelper2.ReadUInt16BE(data, offset + 8);
					break;
				case 12:
					number = BinaryHelper2.ReadUInt32BE(data, offset + 8);
					break;
				case 16:
					number = BinaryHelper2.ReadInt64BE(data, offset + 8);
					break;
				case 11:
					break;
				}
				// Only the first value seen for an id is kept.
				if (!NumericProperties.ContainsKey(id))
				{
					NumericProperties.Add(id, number);
				}
			}
			else if (MessageTable.GetTertiaryMessage(id) != null)
			{
				string value = BinaryHelper2.ToHexString(data, offset + 8, size - 8);
				if (!BinaryProperties.ContainsKey(id))
				{
					BinaryProperties.Add(id, value);
				}
			}
			offset += size;
		}
	}
}
