/*
 * Serializes a Name into a block tagged 24 in two passes: the byte size is summed first, Data is
 * allocated at exactly that size, and then it is filled. Data opens with a 14-byte header holding
 * cfzc, cfzk, a text length, the first two bytes of cfze, SheetIndex and the lengths of cfzf,
 * cfzg, cfzh and cfzi. The header is followed by the name text (or the cfzu byte when cfzs() is
 * 0), the rest of cfze, and then each optional string behind a one-byte flag.
 */
using System;

internal sealed class DefinedNameRecord : TaggedBlock
{
	internal DefinedNameRecord(Aspose.Cells.Name name)
	{
		this.SetTag((short)24);
		string expression = name.Text;
		this.SetSize((short)14);
		if (name.cfze() != null)
		{
			// The first two bytes of cfze go to header offsets 4 and 5, so only the rest is
			// counted for the body.
			this.SetSize((short)(this.GetSize() + (name.cfze().Length - 2)));
		}

		// When cfzs() is 0, two bytes at offsets 14 and 15 take the place of the text.
		if ((int)name.cfzs() == 0)
		{
			this.SetSize((short)(this.GetSize() + 2));
		}
		else
		{
			// A string costs one flag byte plus one byte per char when acgz accepts it, else two;
			// e.g. an accepted "Ab" adds 3, giving 17 in all. acha below must produce that many
			// bytes, or the copies overrun or leave zero bytes.
			this.SetSize((short)(this.GetSize() + (StringCodec.acgz(name.Text) ? 1 + name.Text.Length : 1 + name.Text.Length * 2)));
		}

		if (name.cfzf() != null)
		{
			this.SetSize((short)(this.GetSize() + (StringCodec.acgz(name.cfzf()) ? 1 + name.cfzf().Length : 1 + name.cfzf().Length * 2)));
		}

		if (name.cfzg() != null)
		{
			this.SetSize((short)(this.GetSize() + (StringCodec.acgz(name.cfzg()) ? 1 + name.cfzg().Length : 1 + name.cfzg().Length * 2)));
		}

		if (name.cfzh() != null)
		{
			this.SetSize((short)(this.GetSize() + (StringCodec.acgz(name.cfzh()) ? 1 + name.cfzh().Length : 1 + name.cfzh().Length * 2)));
		}

		if (name.cfzi() != null)
		{
			this.SetSize((short)(this.GetSize() + (StringCodec.acgz(name.cfzi()) ? 1 + name.cfzi().Length : 1 + name.cfzi().Length * 2)));
		}

		this.Data = new byte[this.GetSize()];
		Array.Copy(BitConverter.GetBytes(name.cfzc()), this.Data, 2);
		this.Data[2] = name.cfzk();
		if ((int)name.cfzs() == 0)
		{
			this.Data[3] = 1;
		}
		else
		{
			this.Data[3] = (byte)name.Text.Length;
		}

		if (name.cfze() != null)
		{
			Array.Copy(name.cfze(), 0, this.Data, 4, 2);
		}

		// Bytes 6 and 7 are never written and stay zero.
		Array.Copy(BitConverter.GetBytes(name.SheetIndex), 0, this.Data, 8, 2);
		// Each length is stored in one byte, so only the low 8 bits of a length above 255 are
		// kept; the size casts to short likewise wrap past 32767.
		this.Data[10] = (byte)(name.cfzf() != null ? name.cfzf().Length : 0);
		this.Data[11] = (byte)(name.cfzg() != null ? name.cfzg().Length : 0);
		this.Data[12] = (byte)(name.cfzh() != null ? name.cfzh().Length : 0);
		this.Data[13] = (byte)(name.cfzi() != null ? name.cfzi().Length : 0);
		int index = 14;
		if ((int)name.cfzs() == 0)
		{
			this.Data[15] = name.cfzu();
			index = 16;
		}
		else
		{
			expression = name.Text;
			if (expression != string.Empty)
			{
				byte[] fromHex = StringCodec.acha(expression);
				// The flag is 0 when acha returned one byte per char and 1 otherwise; empty text
				// writes just the 0 flag, which matches the single byte counted above.
				this.Data[index++] = (byte)(fromHex.Length == expression.Length ? 0 : 1);
				Array.Copy(fromHex, 0, this.Data, index, fromHex.Length);
				index += fromHex.Length;
			}
			else
			{
				this.Data[index++] = 0;
			}
		}

		if (name.cfze() != null)
		{
			Array.Copy(name.cfze(), 2, this.Data, index, name.cfze().Length - 2);
			index += name.cfze().Length - 2;
		}

		if (name.cfzf() != null)
		{
			expression = name.cfzf();
			byte[] bytes = StringCodec.acha(expression);
			this.Data[index++] = (byte)(bytes.Length == expression.Length ? 0 : 1);
			Array.Copy(bytes, 0, this.Data, index, bytes.Length);
			index += bytes.Length;
		}

		if (name.cfzg() != null)
		{
			expression = name.cfzg();
			byte[] bytes = StringCodec.acha(expression);
			this.Data[index++] = (byte)(bytes.Length == expression.Length ? 0 : 1);
			Array.Copy(bytes, 0, this.Data, index, bytes.Length);
			index += bytes.Length;
		}

		if (name.cfzh() != null)
		{
			expression = name.cfzh();
			byte[] bytes = StringCodec.acha(expression);
			this.Data[index++] = (byte)(bytes.Length == expression.Length ? 0 : 1);
			Array.Copy(bytes, 0, this.Data, index, bytes.Length);
			index += bytes.Length;
		}

		if (name.cfzi() != null)
		{
			expression = name.cfzi();
			byte[] bytes = StringCodec.acha(expression);
			this.Data[index++] = (byte)(bytes.Length == expression.Length ? 0 : 1);
			Array.Copy(bytes, 0, this.Data, index, bytes.Length);
			index += bytes.Length;
		}
	}
}
