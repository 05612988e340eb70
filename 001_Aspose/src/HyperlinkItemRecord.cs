/*
 * Packs an entry into a 48-byte record of type 423. The record holds 16 bytes from avgc, three
 * 4-byte integers and a 4-byte flag word, followed at offset 32 by a cell area whose two corners
 * are both the cell avgw/avgx.
 */
using System;
using Aspose.Cells;

internal sealed class HyperlinkItemRecord : RecordBase
{
	internal HyperlinkItemRecord(AutoFilterEntry entry)
	{
		syh = 423;
		syg = new byte[48];
		int offset = 0;
		Array.Copy(entry.avgc.ToByteArray(), 0, syg, offset, 16);
		offset += 16;
		Array.Copy(BitConverter.GetBytes(entry.avgj), 0, syg, offset, 4);
		offset += 4;
		Array.Copy(BitConverter.GetBytes(entry.avhd()), 0, syg, offset, 4);
		offset += 4;
		Array.Copy(BitConverter.GetBytes(entry.avhh()), 0, syg, offset, 4);
		offset += 4;
		// Each true option sets one bit; for example, CenterHorizontally and PrintGridlines alone
		// give 64 | 512 = 576.
		int flags = 0;
		flags |= entry.avhb() ? 1 : 0;
		flags |= entry.avhn() ? 2 : 0;
		flags |= entry.avho() ? 4 : 0;
		flags |= entry.avhp() ? 8 : 0;
		flags |= entry.avhu() ? 16 : 0;
		flags |= entry.avhs() ? 32 : 0;
		flags |= entry.avgr().CenterHorizontally ? 64 : 0;
		flags |= entry.avgr().CenterVertically ? 128 : 0;
		flags |= entry.avgr().PrintHeadings ? 256 : 0;
		flags |= entry.avgr().PrintGridlines ? 512 : 0;
		flags |= entry.avgr().IsPercentScale ? 1024 : 0;
		flags |= entry.avhi() ? 2048 : 0;
		flags |= entry.avhj() ? 4096 : 0;
		flags |= entry.avhe() ? 8192 : 0;
		flags |= entry.avhc() ? 16384 : 0;
		flags |= entry.avhl() ? 131072 : 0;
		flags |= entry.avhk() ? 262144 : 0;
		flags |= entry.avgy() ? 524288 : 0;
		flags |= entry.avgz() ? 2097152 : 0;
		// Hidden sets 4194304 and VeryHidden sets 8388608; any other visibility sets neither bit.
		switch (entry.avhz())
		{
		case VisibilityType.Hidden:
			flags |= 4194304;
			break;
		case VisibilityType.VeryHidden:
			flags |= 8388608;
			break;
		}
		flags |= entry.avhg() ? 33554432 : 0;
		// Only the two listed views set a bit, so any other view leaves bits 26 and 27 clear.
		switch (entry.avhx())
		{
		case ViewType.PageBreakPreview:
			flags |= 67108864;
			break;
		case ViewType.PageLayoutView:
			flags |= 134217728;
			break;
		}
		flags |= entry.avib() ? 536870912 : 0;
		Array.Copy(BitConverter.GetBytes(flags), 0, syg, offset, 4);
		offset += 4;
		BinaryRecordCodec.WriteCellArea(CellArea.CreateCellArea(entry.avgw(), entry.avgx(), entry.avgw(), entry.avgx()), syg, offset);
	}
}
