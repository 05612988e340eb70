/*
 * Wraps an output stream in a text writer whose encoding comes from a stored charset name, and
 * disposes that writer on Dispose.
 */
using System;
using System.IO;
using System.Text;

internal sealed class StreamTextWriter2 : IOutputContext, IDisposable
{
    private TextWriter textWriter;
    private Stream output;

    private String fileName;
    private String charset;

    public TextWriter GetWriter()
    {
        return this.textWriter;
    }

    public void SetWriter(TextWriter value)
    {
        this.textWriter = value;
    }

    public Stream GetStream()
    {
        return this.output;
    }

    public void SetStream(Stream value)
    {
        this.output = value;
        // The charset is read here, so SetMimeType must come before SetStream; null or empty uses
        // Config2.TextEncoding, and an unknown name makes GetEncoding throw.
        Encoding encode = String.IsNullOrEmpty(this.charset) ? Config2.TextEncoding : Encoding.GetEncoding(this.charset);
        textWriter = new StreamWriter(value, encode);
    }

    public String GetFileName()
    {
        return this.fileName;
    }

    public void SetFileName(String value)
    {
        this.fileName = value;
    }

    public String GetMimeType()
    {
        return this.charset;
    }

    public void SetMimeType(String value)
    {
        this.charset = value;
    }

    public void Dispose()
    {
        this.DisposeCore(true);
    }

    protected void DisposeCore(bool disposing)
    {
        if (disposing)
        {
            // The stream is dropped, not disposed directly; a writer built by SetStream closes it
            // when disposed below.
            output = null;
            if (this.textWriter != null)
            {
                this.textWriter.Dispose();
            }
            textWriter = null;
        }
    }
}
