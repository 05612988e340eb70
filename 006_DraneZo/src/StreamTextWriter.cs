/*
 * Text layer over a counting stream. Strings become bytes through either the configured text
 * encoding or big-endian UTF-16. The Write and WriteLine overloads prefix each value with
 * IndentString repeated IndentLevel times, while the WriteRaw overloads skip the indent.
 */
using System;
using System.IO;
using System.Text;

internal class StreamTextWriter : CountingStream2
{
    protected internal int IndentLevel = 0;
    protected internal string IndentString = StringDecoder2.GetString(1581234182);
    internal StreamTextWriter(Stream a)
        : base(a)
    {
    }

    public static readonly string NewLine = Environment.NewLine;
    public virtual void WriteEncodedString(string a)
    {
        this.WriteBuffer(FormatDefaults.TextEncoding.GetBytes(a));
    }

    public virtual void WriteUnicodeString(string a)
    {
        this.WriteBuffer(Encoding.BigEndianUnicode.GetBytes(a));
    }

    public override void Close()
    {
        // Closes the wrapped stream held in cebc before the base close.
        this.cebc.Close();
        base.Close();
    }

    public virtual void WriteIndented(string a)
    {
        // The indent is written on every call, so several indented writes on one line each get
        // their own indent.
        for (int i = 0; i < IndentLevel; ++i)
            this.WriteEncodedString(IndentString);

        this.WriteRaw(a);
    }

    public virtual void WriteRaw(string a)
    {
        this.WriteEncodedString(a);
    }

    public virtual void WriteNewLine()
    {
        this.WriteEncodedString(NewLine);
    }

    public virtual void Indent()
    {
        IndentLevel++;
    }

    public virtual void Unindent()
    {
        // The guard keeps extra Unindent calls at level zero rather than going negative.
        if (IndentLevel > 0)
            IndentLevel--;
    }

    public virtual void WriteLine(string a)
    {
        this.WriteIndented(a);
        this.WriteNewLine();
    }



    public virtual void Write2(int a)
    {
        this.WriteIndented(Convert.ToString(a));
    }

    public virtual void WriteLine(int a)
    {
        this.Write2(a);
        this.WriteNewLine();
    }

    public virtual void WriteRaw(int a)
    {
        this.WriteRaw(Convert.ToString(a));
    }

    public virtual void Write4(double a)
    {
        // Convert.ToString(double) formats with the current culture, so the decimal separator can
        // differ between machines.
        this.WriteIndented(Convert.ToString(a));
    }

    public virtual void WriteLine(double a)
    {
        this.Write4(a);
        this.WriteNewLine();
    }

    public virtual void WriteRaw(double a)
    {
        this.WriteRaw(Convert.ToString(a));
    }

    public virtual void Write3(object a)
    {
        // a must not be null, since ToString is called on it directly.
        this.WriteIndented(a.ToString());
    }

    public virtual void WriteLine(object a)
    {
        this.Write3(a);
        this.WriteNewLine();
    }

    public virtual void WriteRaw(object a)
    {
        this.WriteRaw(a.ToString());
    }
}
