/*
 * Stream base whose subclasses must also let callers set their buffer size.
 */
using Microsoft.Win32.SafeHandles;
using System.Drawing.Imaging;

#pragma warning disable
internal abstract class BufferedStreamBase: System.IO.Stream
{
    public abstract void SetBufferSize(int size);
}
