/*
 * A string list written raw to a ContentWriter8 between opening and closing fragments, with a
 * separator only between adjacent items.
 */
using System.Collections.Generic;using System;




internal sealed class SerializableStringList : List<string>
{
	internal void WriteItems(ContentWriter8 writer)
	{
		writer.WriteRaw(StringDecoder2.GetString(1580709942));
		for (int num = 0; num < Count; num++)
		{
			writer.WriteRaw(this[num]);
			if (num != Count - 1)
			{
				writer.WriteRaw(StringDecoder2.GetString(1580706615));
			}
		}
		writer.WriteRaw(StringDecoder2.GetString(1580709332));
	}
}
