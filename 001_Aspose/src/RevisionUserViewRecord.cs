/*
 * Builds record 398 with a fixed 46-byte payload from a RevisionLogCollection's fields. The
 * payload is laid out as a flags word, two 16-byte ids, two 4-byte values, an options word and a
 * final 2-byte value.
 */
using System;
using System.Text;

using Aspose.Cells.Revisions;

internal sealed class RevisionUserViewRecord : RecordBase
{
    internal RevisionUserViewRecord(RevisionLogCollection revisions)
    {
        syh = 398;
        syg = new byte[46];
        int a = 0;
        syg[a] = 13;
        // Bit 0x02 is added to the base value 13 when chml is set, giving 15.
        if (revisions.chml)
        {
            syg[a] |= 0x02;
        }
        a += 2;
        byte[] id = revisions.chmw;
        Array.Copy(revisions.chmw, 0, this.syg, a, 16);

        a += 16;
        id = revisions.chmx;
        // When chmx is null, the first id is repeated in bytes 18 to 33.
        if (id == null) id = revisions.chmw;
        Array.Copy(id, 0, this.syg, a, 16);
        a += 16;

        Array.Copy(BitConverter.GetBytes(revisions.chmt), 0, this.syg, a, 4);
        a += 4;

        Array.Copy(BitConverter.GetBytes(2), 0, this.syg, a, 4);//user view type 
        a += 4;

        int objectOptions = 0;
        // Bit 1 is set when chmo is false and bit 2 when chmq is true, so both together give 3.
        if (!revisions.chmo)
        {
            objectOptions |= 1;
        }
        if (revisions.chmq)
        {
            objectOptions |= 2;
        }
        syg[a] = (byte)(objectOptions);
        a += 2;

        // Copies the first two bytes of chmp's BitConverter form into bytes 44 and 45, filling the
        // payload exactly.
        Array.Copy(BitConverter.GetBytes(revisions.chmp), 0, this.syg, a, 2);
        a += 2;
    }
}
