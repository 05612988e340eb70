/*
 * Passes the buffer from depo() and a row count to the writer from depp(); the other override does
 * nothing.
 */
#pragma warning disable
internal sealed class PixelBufferWriter : lpg
{
    protected override void WriteRows(int rowCount)
    {
        wzm writer = depp();
        byte[] buffer = depo();
        writer.__n7f7517d7688a6f972dcdb66c(buffer, rowCount);
    }

    protected override void __ncceeac5687589dd66864bf7a()
    {
    }
}
#pragma warning restore
