/*
 * Wraps a StreamBase for writing: one handed in, one built around a caller's Stream, or one opened
 * on a file in append or create mode. Initialize releases the wrapped stream and clears the
 * reference, after which IsReady is false, Write throws and Flush does nothing. Clone shares the
 * same StreamBase, while CloneMessage reopens the file by its title and refuses when isHidden is
 * set.
 */
using System;
using System.IO;

internal sealed class FileBackedStream : RecordBase2, IStreamWriter3 {
    protected internal bool IsAppend;
    protected internal StreamBase baseStream = null;

    protected internal FileBackedStream(string a, bool b, StreamBase c) : base(a, b) {
        baseStream = c;
    }

    public FileBackedStream(Stream a) : base(StringDecoder2.GetString(1580227597), true) {
        OpenStream(a);
    }

    /// <summary>
    /// Throws IOException when c is false; with b false the file is opened with FileMode.Create,
    /// which truncates an existing file.
    /// </summary>
    public FileBackedStream(string a, bool b, bool c) : base(a, false) {
        bool d = !c;
        if (d) {
            throw new IOException();
        }
        IsAppend = b;
        FileMode e = b ? FileMode.Append : FileMode.Create;
        OpenStream(new FileStream(a, e));
    }

    private void OpenStream(Stream a) {
        baseStream = new StreamBase(a);
    }

    public Stream GetBaseStream() {
        Stream a = baseStream;
        return a;
    }

    public override void Initialize() {
        bool a = baseStream != null;
        if (a) {
            // The stream is closed only when isHidden is false; otherwise it is reset if it
            // supports IResettable2 and left open, but the reference is dropped in both cases.
            bool b = !isHidden;
            if (b) {
                baseStream.Close();
            } else {
                bool c = baseStream is IResettable2;
                if (c) {
                    ((IResettable2)baseStream).Reset();
                }
            }
            baseStream = null;
        }
    }

    public override void Write(int a, bool b) {
        // Writing needs both a true b and an open stream; either one missing gives IOException.
        bool c = !b;
        if (c) {
            throw new IOException();
        }
        bool d = baseStream != null;
        if (d) {
            baseStream.WriteInt(a);
        } else {
            throw new IOException();
        }
    }

    public override void Flush() {
        bool a = baseStream != null;
        if (a) {
            baseStream.Flush();
        }
    }

    public override bool IsReady() {
        bool a = baseStream != null;
        return a;
    }

    public override int GetHashCode() {
        int a = baseStream.GetHashCode();
        return a;
    }

    public override bool Equals(object a) {
        bool b = a is FileBackedStream;
        bool c;
        if (b) {
            // Equality is reference identity of the wrapped stream, so a Clone equals its source.
            c = baseStream == ((FileBackedStream)a).baseStream;
        } else {
            c = false;
        }
        return c;
    }

    public override object Clone() {
        object a = new FileBackedStream(title, isHidden, baseStream);
        return a;
    }

    public override ProtocolMessage CloneMessage() {
        ProtocolMessage b;
        bool a = isHidden;
        if (a) {
            throw new Exception(StringDecoder2.GetString(1581229892));
        }
        try {
            FileBackedStream c = new FileBackedStream(title, IsAppend, true);
            b = c;
        } catch (IOException) {
            throw new Exception(StringDecoder2.GetString(1581229193) + title);
        }
        return b;
    }
}
