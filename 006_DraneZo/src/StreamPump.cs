/*
 * Reads a content stream one command byte at a time and routes each block to the page, image, font
 * or XObject writer by that byte. Refresh drives the loop and always ends by putting a terminator
 * into the output queue.
 */
using System;
using System.IO;
using System.Threading;

internal sealed class StreamPump : ContentStreamBase
{
    public override void Refresh()
    {
        try
        {
            using (BufferedStream input = new BufferedStream(ContentStream))
            {
                int command;
                // ReadByte returns -1 only at end of stream, so every value seen here lies in 0 to
                // 255. The writer is handed the same stream to read the block's body.
                while ((command = input.ReadByte()) != -1)
                {
                    DispatchCommand(command, input);
                    // Sleep(0) gives up the rest of the time slice after each command so other
                    // threads can run during a long stream.
                    Thread.Sleep(0);
                }
                input.Close();
            }
        }
        finally
        {
            // Being in finally, the terminator is queued whether the loop ends normally or by an
            // exception, so the queue's reader always sees an end marker.
            IBinaryData terminator = new EmptyTerm();
            try
            {
                Output.GetQueue().Enqueue(terminator);
            }
            catch (ThreadInterruptedException e)
            {
                throw new SystemException(StringDecoder2.GetString(1581242492), e);
            }
        }
    }

    internal void DispatchCommand(int command, Stream input)
    {
        // Bytes 8 to 15 are page blocks, 27 is an image block and 64 is tried as a font block.
        // Each of these first flushes pending XObject data.
        if (command > 7 && command < 16)
        {
            FlushPending(input);
            PageWriter.ReadBlock(command, input);
            return;
        }
        if (command == 27)
        {
            FlushPending(input);
            ImageWriter.ReadBlock(command, input);
            return;
        }
        if (command == 64)
        {
            FlushPending(input);
            // When FontWriter rejects the block, the same 64 byte is handed to XObjectWriter
            // instead.
            if (!FontWriter.ReadBlock(command, input))
            {
                XObjectWriter.ReadBlock(command, input);
                return;
            }
        }
        else
        {
            // Every other byte goes to XObjectWriter directly, with no flush first.
            XObjectWriter.ReadBlock(command, input);
        }
    }

    private void FlushPending(Stream input)
    {
        if (!XObjectWriter.IsEmpty())
        {
            // The flush is a ReadBlock call with -1 in place of a command byte, made only when
            // XObjectWriter is not empty.
            XObjectWriter.ReadBlock(-1, input);
        }
    }
}
