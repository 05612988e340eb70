/*
 * Serializes an ExternName into the body of record 35. The body holds a two-byte option word and
 * four bytes: the sheet index for external supbooks, a reserved value otherwise. A length byte and
 * a flag byte follow, then the name (or one built-in index byte), then any additional data.
 */
using System;
using System.Text;
namespace Aspose.Cells.Record
{
	internal class ExternNameRecord : BIFFRecord
	{
		internal ExternNameRecord()
		{
			this.Identifier = 35;
		}

		internal void SetExternName(ExternName externName)
		{
			byte[] nameData = null;
			if (externName.IsBuiltIn)
				nameData = new byte[]{(byte)externName.BuiltInIndex};
			else
				nameData = BiffStringHelper.GetStringData(externName.Name);
			this.Length = (short)(8 + nameData.Length);
			if (externName.AdditionalData != null)
			{
				this.Length += (short)externName.AdditionalData.Length;
			}
			else if (externName.SupbookData.Type == SupbookType.External)
			{
				// External supbooks without additional data get two trailing bytes that stay zero.
				this.Length += 2;
			}
			this.data = new byte[(int)this.Length];
			Array.Copy(BitConverter.GetBytes(externName.Grbit), 0, this.data, 0, 2);
			if (externName.SupbookData.Type == SupbookType.External)
			{
				Array.Copy(BitConverter.GetBytes(externName.SheetIndex), 0, this.data, 2, 4);
			}
			else
			{
				Array.Copy(BitConverter.GetBytes(externName.ReServed), 0, this.data, 2, 4);
			}
			if (externName.IsBuiltIn)
			{
				// A built-in name counts as length 1 for its single index byte.
				this.data[6] = 1;
			}
			else
			{
				this.data[6] = (byte)externName.Name.Length;
				// The flag is 0 when the string data has one byte per character, 1 otherwise.
				this.data[7] = (byte)((nameData.Length == externName.Name.Length) ? 0 : 1);
			}
			Array.Copy(nameData, 0, this.data, 8, nameData.Length);
			if (externName.AdditionalData != null)
			{
				Array.Copy(externName.AdditionalData, 0, this.data, 8 + nameData.Length, externName.AdditionalData.Length);
			}
		}
	}
}
