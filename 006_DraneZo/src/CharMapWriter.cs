/*
 * Writes a reverse character map: a zero byte, then the largest nonzero value in tables.lowBytes,
 * then, for each code from 1 to that value, the index whose entry holds it, or zero when none
 * does.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class CharMapWriter : IRefreshable4 {
    private ProbabilityTables tables;
    private StreamWrapper output;

    public CharMapWriter(ProbabilityTables tables, StreamWrapper output) {
        this.tables = tables;
        this.output = output;
    }

    public void Refresh() {
        output.WriteUInt8(0);
        SortedDictionary<ushort, ushort> codes = new SortedDictionary<ushort, ushort>();

        for (ushort index = 1; index < tables.lowBytes.Length; index++) {
            if (tables.lowBytes[index] != 0) codes.Add(tables.lowBytes[index], index);
        }

        // With no nonzero entries only two zero bytes are written; a value repeated at two indexes
        // makes Add throw.
        if (codes.Count == 0) {
            output.WriteUInt8(0);
            return;
        }

        ushort maxCode = GetMaxKey(codes);

        output.WriteUInt8((byte)maxCode);

        for (ushort code = 1; code < maxCode + 1; code++) {
            if (codes.ContainsKey(code))
                output.WriteUInt8((byte)codes[code]);
            else
                output.WriteUInt8(0);
        }
    }

    ushort GetMaxKey(SortedDictionary<ushort, ushort> codes) {
        return codes.Keys.Max();
    }
}
