/*
 * Rejects a record header with a FormatException unless four fields hold fixed values: zero,
 * 0xF017, zero and 8.
 */
using System;

internal sealed class HeaderValidator : RecordHeaderReader
{
    protected override void ValidateHeader()
    {
        // Checks run in order and stop at the first mismatch. All four use the same message, so it
        // does not say which field failed.
        if (GetHeader().fusd() != 0)
            throw new FormatException(StringDecoder2.GetString(1579471901));
        if (GetHeader().fusb() != 0xF017)
            throw new FormatException(StringDecoder2.GetString(1579471901));
        if (GetHeader().furx() != 0)
            throw new FormatException(StringDecoder2.GetString(1579471901));
        if (GetHeader().furz() != 8)
            throw new FormatException(StringDecoder2.GetString(1579471901));
    }
}
