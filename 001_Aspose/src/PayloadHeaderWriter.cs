/*
 * Builds a record of type 1037 whose Data holds four zero bytes and the field kind at offset 4.
 * When Indexes is set, its count follows, then each index as a 4-byte BitConverter value.
 */
using System;
using System.Text;
using System.Data;

internal sealed class PayloadHeaderWriter : RecordBase {
	internal PayloadHeaderWriter(CacheFieldInfo field) {
		RecordType = 1037;
		int size = 9;
		if (field.Indexes != null) {
			size += 4 * field.Indexes.Length;
		}
		Data = new byte[size];
		int offset = 4;
		Data[offset] = (byte)field.Kind;
		offset++;
		if (field.Indexes != null) {
			Array.Copy(BitConverter.GetBytes(field.Indexes.Length), 0, Data, offset, 4);
			offset += 4;
			for (int i = 0; i < field.Indexes.Length; i++) {
				Array.Copy(BitConverter.GetBytes(field.Indexes[i]), 0, Data, offset, 4);
				offset += 4;
			}
		}
	}
}
