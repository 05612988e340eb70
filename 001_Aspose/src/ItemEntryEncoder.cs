/*
 * Encodes a settings object into the data of a block tagged 197. The data holds five 16-bit
 * fields, each written in BitConverter byte order. Then comes either a 0xFF 0xFF marker, or a
 * 16-bit length followed by text encoded through StringCodec.
 */
using System;


internal sealed class ItemEntryEncoder : TaggedBlock
{
	internal ItemEntryEncoder()
	{
		SetTag(197);
	}

	internal void WriteHeader(DataFieldSettings settings)
	{
		// 14 bytes cover ten bytes of fields, two more bytes, and the 2-byte length or marker
		// slot. Encoded text adds acgy's count, and only when arfu is set.
		int num = 14 + ((settings.arfu == null) ? 0 : StringCodec.acgy(settings.argd()));
		base.SetSize((short)num);
		base.Data = new byte[(int)base.GetSize()];
		int num2 = 0;
		Array.Copy(BitConverter.GetBytes((short)settings.arfv.cgkq), 0, base.Data, num2, 2);
		Array.Copy(BitConverter.GetBytes((short)settings.arfo), 0, base.Data, num2 + 2, 2);
		Array.Copy(BitConverter.GetBytes((ushort)settings.arfp), 0, base.Data, num2 + 4, 2);
		Array.Copy(BitConverter.GetBytes((short)settings.arfq), 0, base.Data, num2 + 6, 2);
		int baseItemIndex = settings.arfv.ShowValuesSetting.BaseItemIndex;
		// A base item index of -1 is stored as 32763 and -2 as 32764. Any other index writes arfr
		// instead. Only the first two bytes of each 4-byte int are copied.
		if (baseItemIndex == -1)
		{
			Array.Copy(BitConverter.GetBytes(32763), 0, base.Data, num2 + 8, 2);
		}
		else if (baseItemIndex == -2)
		{
			Array.Copy(BitConverter.GetBytes(32764), 0, base.Data, num2 + 8, 2);
		}
		else
		{
			Array.Copy(BitConverter.GetBytes((short)settings.arfr), 0, base.Data, num2 + 8, 2);
		}
		Array.Copy(BitConverter.GetBytes(settings.arfs), 0, base.Data, num2 + 10, 2);
		num2 += 12;
		// A null arfu is marked by 0xFF 0xFF in the length slot, and nothing follows it.
		if (settings.arfu == null)
		{
			base.Data[num2++] = 255;
			base.Data[num2++] = 255;
			return;
		}
		string text = settings.argd();
		Array.Copy(BitConverter.GetBytes((short)text.Length), 0, base.Data, num2, 2);
		num2 += 2;
		num2 += StringCodec.acgz(base.Data, num2, text);
	}
}
