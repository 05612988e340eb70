/*
 * Splits a byte buffer into length-prefixed UTF-8 strings, storing each under its start offset in
 * stringsByOffset; ReadLengthPrefix returns its results through the stringLength and prefixLength
 * fields, which the constructor reads right after each call.
 */
using System;
using System.Collections;
using System.Text;


namespace Aspose.Cells
{
	internal sealed class StringHeapReader : ArchiveEntryBase
	{
		internal System.Collections.Hashtable stringsByOffset;

		private int stringLength;

		private int prefixLength;

		internal StringHeapReader(byte[] c) : base(c)
		{
			this.aauq = StringTable.xjd(-301275631);
			this.stringsByOffset = new Hashtable();
			int num = 0;
			while (num < c.Length)
			{
				// A zero lead byte ends the table; any other byte yields a prefix of at least one
				// byte, so the loop always advances.
				if (c[num] == 0)
				{
					break;
				}
				int num2 = num;
				this.ReadLengthPrefix(num);
				num += this.prefixLength;
				// A string that would run past the buffer end stops parsing instead of being
				// truncated.
				if (num + this.stringLength > c.Length)
				{
					break;
				}
				string value = Encoding.UTF8.GetString(c, num, this.stringLength);
				num += this.stringLength;
				this.stringsByOffset[num2] = value;
			}
		}

		private void ReadLengthPrefix(int c)
		{
			this.prefixLength = 0;
			this.stringLength = 0;
			bool flag = false;
			while (!flag && c + this.prefixLength < this.aaur.Length)
			{
				byte b = this.aaur[c + this.prefixLength];
				this.prefixLength++;
				if ((b & 128) > 0)
				{
					flag = true;
				}
				// Big-endian 7-bit groups where a set high bit marks the last byte: 0x01 0x85
				// gives (1<<7)|5 = 133 with prefixLength 2.
				this.stringLength = ((this.stringLength << 7) | (b & 127));
			}
			this.stringLength = System.Math.Max(0, this.stringLength);
		}
	}
}
