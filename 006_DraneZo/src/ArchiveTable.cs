/*
 * Builds a byte blob from only the entries that the DependencyNode passed to SetTable keeps, as
 * decided by ezwn().bgkp(index). For an excluded index, lookups return false or null instead of
 * reaching the source behind bvdh().elhq().flzp(). WriteData reads each kept entry's byte span
 * from the input behind bvdh(), using the offset list from bvdg().flzn(), and appends the spans in
 * index order. It then passes the stream to bvdr, which produces the data, length and checksum.
 * SetTable must be called first, because every member reads table.
 */
using System;
using System.IO;

internal sealed class ArchiveTable : zmm
{
    DependencyNode table;

    internal void SetTable(DependencyNode table)
    {
        this.table = table;
    }

    public override bool __ndfa46f6baa44376e1eae8e41(int index)
    {
        if (this.table.ezwn().bgkp(index))
        {
            return this.bvdh().elhq().flzp().__ndfa46f6baa44376e1eae8e41(index);
        }
        return false;
    }

    public override GlyphMetrics GetItem(uint index)
    {
        if (this.table.ezwn().bgkp((int)index))
        {
            return this.bvdh().elhq().flzp().GetItem(index);
        }
        return null;
    }

    internal override void WriteData(out byte[] data, out uint length, out uint checksum)
    {
        int index;
        BinaryInput input = new BinaryInput(this.bvdh().__naffcd3158c5f993a05b3f88d());
        try
        {
            length = 0u;
            using (var enumerator = this.table.ezwn().Keys.GetEnumerator())
            {
                int key = 0;
                uint start = 0u;
                while (enumerator.MoveNext())
                {
                    int current = enumerator.Current;
                    key = current;
                    // Entry key spans from offsets[key] to offsets[key + 1]. With offsets 0, 12,
                    // 12, 40, key 1 adds 0 bytes and key 2 adds 28.
                    start = bvdg().flzn().__nb97eff7fcf438e913df5de7f()[key];
                    uint end = bvdg().flzn().__nb97eff7fcf438e913df5de7f()[key + 1];
                    length += (uint)System.Math.Abs((int)(end - start));
                }
            }
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryStreamWriter writer = new BinaryStreamWriter(stream, true))
                {
                    // The 256-byte buffer is reused and only replaced by a larger one, so each
                    // write passes count to copy just that entry's bytes.
                    byte[] buffer = new byte[0x100];
                    uint start = 0u;
                    for (index = 0; index < bvdg().flzn().__nb97eff7fcf438e913df5de7f().Count; index++)
                    {
                        if (this.table.ezwn().bgkp(index))
                        {
                            start = bvdg().flzn().__nb97eff7fcf438e913df5de7f()[index];
                            uint end = bvdg().flzn().__nb97eff7fcf438e913df5de7f()[index + 1];
                            // Offsets are relative, so the seek adds them to the base position
                            // from bvdg().flzp().bvdn().
                            input.fanu(bvdg().flzp().bvdn() + start);
                            int count = (int)System.Math.Abs((int)(end - start));
                            if (buffer.Length < count)
                            {
                                buffer = new byte[count];
                            }
                            input.fanx(count, buffer, 0);
                            writer.WriteBytes(buffer, count);
                        }
                    }
                    this.bvdr(writer, stream, out data, out length, out checksum);
                }
            }
        }
        finally
        {
            // The input is disposed even when reading or writing throws.
            input.Dispose();
        }
    }
}
