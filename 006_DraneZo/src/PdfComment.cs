/*
 * Holds one comment's text as a page object and returns that same string through its getters,
 * ToString and the implicit string conversion. The constructor rejects text with a newline. Input
 * is recognized as a comment by a leading '%'. The nested Converter passes length computation and
 * text reading to an IDocumentOperations instance and rethrows cast failures as ifc.
 */
using System;

/// <summary>
/// Represents a comment.
/// </summary>
internal sealed class PdfComment : PageObject, IStreamProtector, IFileDescriptor, IDomNode
{
    private string text;

    internal PdfComment(string value)
    {
        // Only '\n' is checked, so construction with "a\nb" throws ArgumentException.
        if (value.Contains("\n"))
        {
            throw new ArgumentException(StringTable2.GetString2(2121682105));
        }

        text = value;
    }

    public string GetMimeType()
    {
        return text;
    }

    public void SetMimeType(string value)
    {
        text = value;
        // The field changed here is the one returned by GetFileName, ToString and the string
        // conversion.
        ebmg(true);
    }

    public override ObjectKind GetTextContent()
    {
        return ObjectKind.Comment;
    }

    protected override IDomNode CreateObject()
    {
        return ColorSpaceFactory.fsbd(text);
    }

    public override bool IsEnabled()
    {
        return true;
    }

    public static implicit operator string(PdfComment e)
    {
        return e.text;
    }

    public static implicit operator PdfComment(string s)
    {
        // Goes through the constructor, so converting a string containing '\n' throws too.
        return new PdfComment(s);
    }

    bool IStreamProtector.ValidateKey(ITextReader reader)
    {
        // Matches only when the character returned by the reader is '%'.
        return reader.__nb3b912ac281ecdc947f14123() == '%';
    }

    bool IStreamProtector.ValidateData(byte[] bytes)
    {
        // Only the first byte is inspected; a buffer starting with 0x25 ('%') passes.
        return bytes[0] == '%';
    }

    bool IStreamProtector.Verify(IByteWriter writer)
    {
        return true;
    }

    ObjectKind IStreamProtector.GetWriter()
    {
        return ObjectKind.Comment;
    }

    public string GetFileName()
    {
        return text;
    }

    public override ILengthResolver GetUserData()
    {
        // Each call builds a new Converter over yro.giuv.
        return new Converter(yro.giuv);
    }

    public override string ToString()
    {
        return text;
    }

    private sealed class Converter : ILengthResolver
    {
        private readonly IDocumentOperations operations;

        public Converter(IDocumentOperations documentOperations)
        {
            operations = documentOperations;
        }

        public long ComputeLength(IByteWriter writer, IDomNode node)
        {
            try
            {
                // A node that is not a PdfComment throws InvalidCastException here, which the
                // catch rethrows as ifc with the same message.
                var comment = (PdfComment)node;

                long length = operations.ReadByName(writer, comment);

                return length;
            }
            catch (InvalidCastException e)
            {
                throw new ifc(e.Message);
            }
        }

        public void ReadText(ITextReader reader, ref IDomNode node)
        {
            try
            {
                var comment = (PdfComment)node;

                string text = operations.GetTitle(reader);

                // Writes the field directly, so neither the constructor's newline check nor the
                // setter's ebmg call runs.
                comment.text = text;
            }
            catch (InvalidCastException e)
            {
                throw new ifc(e.Message);
            }
        }
    }
}
