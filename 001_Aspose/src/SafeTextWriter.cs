/*
 * Writes an object through the base writer's ahyg. When that throws a ProcessingException whose
 * inner exception is an IOException, the IOException itself is rethrown so callers see the I/O
 * error directly; other ProcessingExceptions propagate unchanged.
 */
using System.IO;

internal sealed class SafeTextWriter : TextWriterBase
{
    public SafeTextWriter(TextWriter writer) : base(writer)
    {
    }

    public void WriteObject(object value)
    {
        this.WriteObjectWith(value, null, null, null);
    }

    public void WriteObjectWith(object value, string format, char[] separators, RandomSource3 random)
    {
        try
        {
            this.ahyg(new fev(value, format, separators, random));
        }
        catch (ProcessingException processingException)
        {
            IOException ex = processingException.InnerException as IOException;
            if (ex != null)
            {
                throw ex;
            }
            throw;
        }
    }
}
