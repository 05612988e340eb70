/*
 * Packs positions into syg as a 4-byte count, then a 4-byte Row and a 4-byte Column per entry, in
 * BitConverter's machine byte order; three positions give 28 bytes.
 */
using System;
using System.Collections.Generic;

internal sealed class CellPositionListRecord : RecordBase
{
public CellPositionListRecord(List<CellPosition> positions)
{
syh = 51;
int length = 4 + positions.Count * 8;

syg = new byte[length];

int offset = 0;
Array.Copy(BitConverter.GetBytes(positions.Count), 0, syg, offset, 4);
offset += 4;

foreach (CellPosition position in positions)
{
Array.Copy(BitConverter.GetBytes(position.Row), 0, syg, offset, 4);
offset += 4;
Array.Copy(BitConverter.GetBytes(position.Column), 0, syg, offset, 4);
offset += 4;
}
}
}
