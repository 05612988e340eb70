/// <summary>
/// On Release, writes buffers taken from Source to the stream between two ESC 'E' pairs (bytes 27,
/// 69). Each buffer contributes its ToString text as ASCII, followed by its raw GetData bytes,
/// until a closed buffer is reached. The stream is flushed and closed afterwards, whether or not
/// the writes succeeded.
/// </summary>
internal sealed class EscapeSequenceWriter : IReleasable
{
    internal System.IO.Stream OutputStream;

    internal Queue2<IByteBuffer> Source;

    public EscapeSequenceWriter(System.IO.Stream outputStream, Queue2<IByteBuffer> source)
    {
        OutputStream = outputStream;
        Source = source;
    }

    public void Release()
    {
        System.IO.Stream stream = OutputStream;
        try
        {
            stream.WriteByte(27);
            stream.WriteByte(69);
            IByteBuffer buffer = Source.ectd();
            byte[] array = null;
            while (true)
            {
                array = System.Text.Encoding.ASCII.GetBytes(buffer.ToString());
                stream.Write(array, 0, array.Length);
                if (buffer.GetData() != null)
                {
                    stream.Write(buffer.GetData(), 0, buffer.GetData().Length);
                }
                IByteBuffer next = Source.ectd();
                buffer = next;
                // The closed buffer ends the run: it is dequeued, but neither its text nor its
                // data is written.
                if (next.IsClosed())
                {
                    break;
                }
            }
            stream.WriteByte(27);
            stream.WriteByte(69);
        }
        catch (System.Exception ex)
        {
            // Any failure, including a stream IOException, is rethrown wrapped, with the original
            // kept as the inner exception.
            throw new System.Exception(StringTable5.Lookup(-844205076), ex);
        }
        finally
        {
            try
            {
                if (stream != null)
                {
                    stream.Flush();
                    // IOExceptions from Flush or Close are discarded, so they cannot replace an
                    // exception that is already propagating.
                    stream.Close();
                }
            }
            catch (System.IO.IOException)
            {
            }
        }
    }
}
