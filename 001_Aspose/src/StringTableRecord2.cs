/*
 * Holds a list of 16-bit values and writes them as a record with tag 23, whose first field is the
 * item count divided by three. Lists too long for one record are split into a first chunk and
 * later chunks, each later chunk preceded by 60 written through WriteTruncatedShort.
 */
using System;
using System.Collections;

internal sealed class StringTableRecord2 : TaggedBlock
{
	internal ArrayList Items;

	internal StringTableRecord2()
	{
		SetTag((short)23);
		SetSize((short)2);
		Items = new ArrayList();
	}

	internal override void Serialize(BinaryStreamWriter dataStream)
	{
		SetSize((short)(2 + Items.Count * 2));
		// Below 4107 items, one chunk of size 2 + 2·count is written. From 4107 items on, the
		// first chunk holds 4104 items (size 8210) and each full later chunk 4110 (size 8220).
		// Example: 4107 items give 4104, then a chunk of size 6.
		if (Items.Count < 4107)
		{
			dataStream.WriteShort(GetTag());
			dataStream.WriteShort(GetSize());

			dataStream.WriteUShort(unchecked((ushort)(Items.Count / 3)));

			for (int i = 0; i < Items.Count; i++)
			{
				dataStream.WriteUShort(unchecked((ushort)Items[i]));
			}
		}
		else
		{
			dataStream.WriteShort(GetTag());
			dataStream.WriteShort(unchecked((short)8210));

			dataStream.WriteUShort(unchecked((ushort)(Items.Count / 3)));

			for (int i = 0; i < 4104; i++)
			{
				dataStream.WriteUShort(unchecked((ushort)Items[i]));
			}

			int start = 4104;
			int len = Items.Count - start;
			while (true)
			{

				dataStream.WriteTruncatedShort(60);
				if (len <= 4110)
				{
					break;
				}
				dataStream.WriteShort(unchecked((short)8220));

				for (int i = 0; i < 4110; i++)
				{
					dataStream.WriteUShort(unchecked((ushort)Items[start + i]));
				}
				start += 4110;
				len = Items.Count - start;

			}
			dataStream.WriteShort(unchecked((short)(len * 2)));

			for (int i = 0; i < len; i++)
			{
				dataStream.WriteUShort(unchecked((ushort)Items[start + i]));
			}

		}
	}
}
