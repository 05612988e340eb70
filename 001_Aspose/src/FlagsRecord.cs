/*
 * Builds a 4-byte record tagged 259: bytes 0–1 stay zero, and bytes 2–3 hold the page number cast
 * to short.
 */
using System;

internal sealed class FlagsRecord : TaggedBlock
{
    internal FlagsRecord(PageRef page)
    {
        this.SetTag(259);
        this.SetSize(4);
        this.Data = new byte[(int)this.GetSize()];
        Array.Copy(BitConverter.GetBytes((short)page.PageNumber), 0, this.Data, 2, 2);
    }
}
