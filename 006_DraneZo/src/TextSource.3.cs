/*
 * Holds text content plus document metadata and exposes one TextReader over whichever source was
 * set last. SetStream reads the stream, SetTitle reads the title string, and SetProducer rebuilds
 * the reader, preferring the stream. The producer value is used as an encoding name for
 * Encoding.GetEncoding, with ElementNames.gkxn when it is null or empty. Setting the producer
 * either before the stream or afterwards, through the rebuild, fixes how the stream is decoded.
 * Author, subject, keywords and the encrypted flag are only stored.
 */
using System;
using System.IO;
using System.Text;

internal sealed class TextSource : IContentStore, IDisposable
{
    private Stream stream;
    private string title;
    private TextReader reader;
    private string author;
    private string subject;
    private string keywords;
    private string producer;
    private bool encrypted;

    [System.Runtime.CompilerServices.SpecialName]
    public TextReader OpenReader()
    {
        return reader;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public Stream OpenStream()
    {
        return stream;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetStream(Stream value)
    {
        stream = value;
        // An unrecognised name makes Encoding.GetEncoding throw ArgumentException here, before the
        // reader is replaced.
        Encoding textEncoding = string.IsNullOrEmpty(producer) ? ElementNames.gkxn : Encoding.GetEncoding(producer);
        reader = new StreamReader(value, textEncoding);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetTitle()
    {
        return title;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetTitle(string value)
    {
        title = value;
        // Switches the reader to the title text even when a stream is set; the stream stays held
        // and is still disposed later. A null title makes StringReader throw ArgumentNullException
        // after the field has already been set.
        reader = new StringReader(value);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetAuthor()
    {
        return author;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetAuthor(string value)
    {
        author = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetSubject()
    {
        return subject;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetSubject(string value)
    {
        subject = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetKeywords()
    {
        return keywords;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetKeywords(string value)
    {
        keywords = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetProducer()
    {
        return producer;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetProducer(string value)
    {
        producer = value;
        // The stream wins over the title: with both set, the reader is rebuilt on the stream with
        // the new encoding. With neither set, the reader is left as it was.
        if (stream != null)
        {
            Encoding textEncoding = string.IsNullOrEmpty(producer) ? ElementNames.gkxn : Encoding.GetEncoding(producer);
            reader = new StreamReader(stream, textEncoding);
            return;
        }
        if (title != null)
        {
            reader = new StringReader(title);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEncrypted()
    {
        return encrypted;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetEncrypted(bool value)
    {
        encrypted = value;
    }


    public void Dispose()
    {
        DisposeResources(true);
    }

    protected void DisposeResources(bool disposing)
    {
        if (disposing)
        {
            // The stream is disposed here even when the reader was built from the title;
            // disposing a StreamReader also closes the stream beneath it.
            if (stream != null)
            {
                stream.Dispose();
            }
            // The fields are cleared, so a second Dispose finds nothing left to release.
            stream = null;
            if (reader != null)
            {
                reader.Dispose();
            }
            reader = null;
        }
    }
}
