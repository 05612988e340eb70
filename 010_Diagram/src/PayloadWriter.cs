/*
 * Subclasses write their payload through a block writer; ToStream gathers that output into a new
 * memory stream and returns it.
 */
using System.IO;

internal abstract class PayloadWriter
{
    [ConditionalWriteAttribute(true)]
    internal abstract void WriteTo(BlockWriter2 xtw);

    protected PayloadWriter()
    { }

    internal MemoryStream ToStream()
    {
        MemoryStream ms = new MemoryStream();
        BlockWriter2 xtw = new BlockWriter2(ms);

        WriteTo(xtw);

        return ms;
    }
}
