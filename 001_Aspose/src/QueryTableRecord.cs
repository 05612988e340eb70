/*
 * Packs a QueryTable into record type 447: 4, 2 and 4 bytes from cgwd, cgwe and cgwf, then cgwg
 * via WriteEmptyableString. The buffer reserves 4 more bytes plus two per character for cgwg.
 */
using System;
using System.Text;
using Aspose.Cells;

internal sealed class QueryTableRecord : RecordBase
{
	internal QueryTableRecord(QueryTable A_0)
	{
		syh = 447;
		syg = new byte[14 + A_0.cgwg.Length * 2];
		int i = 0;
		Array.Copy(BitConverter.GetBytes(A_0.cgwd), 0, syg, i, 4);
		i += 4;
		Array.Copy(BitConverter.GetBytes(A_0.cgwe), 0, syg, i, 2);
		i += 2;
		Array.Copy(BitConverter.GetBytes(A_0.cgwf), 0, syg, i, 4);
		i += 4;
		BinaryRecordCodec.WriteEmptyableString(syg, i, A_0.cgwg);
	}
}
