/*
 * Wraps a text string as a PDF object whose token kind is always Comment. The constructor and the
 * implicit string conversion reject text that contains a looked-up substring. As a codec, it
 * recognises a comment when the next byte is 37, the ASCII percent sign that opens a PDF comment.
 * The nested serializer measures and reads the text through IDocumentOperations and wraps a wrong
 * object type in InternalPdfException. Cloning builds a fresh comment through PdfObjectFactory
 * from the current text.
 */
using System;

internal sealed class PdfBooleanValue : PdfArrayElement, ICodec3, INamedObject, PdfObject
{
    private string text;
    
    internal PdfBooleanValue(string text)
    {
        // The check throws ArgumentException, and the implicit conversion from string runs through
        // this check.
        if (MathHelper.Contains(text, StringTable5.Lookup(-844753847)))
            throw new ArgumentException(StringTable5.Lookup(-844124178));
        this.text = text;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public string GetDisplayName()
    {
        return text;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public void SetText(string value)
    {
        text = value;
        // Marks the object as changed after the text is replaced.
        MarkChanged(true);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PdfObjectType GetTokenKind()
    {
        return PdfObjectType.Comment;
    }

    protected override PdfObject CloneToken()
    {
        INamedObject result = PdfObjectFactory.CreateComment(text);
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsCommentLike()
    {
        return true;
    }

    /// <summary>
    /// Returns the stored text, and a null instance throws NullReferenceException.
    /// </summary>
    public static implicit operator string(PdfBooleanValue instance)
    {
        return instance.text;
    }

    public static implicit operator PdfBooleanValue(string aPDFText)
    {
        return new PdfBooleanValue(aPDFText);
    }

    bool ICodec3.Contains(ITextReader reader)
    {
        return reader.ReadByteOrEnd() == 37;
    }

    bool ICodec3.Contains(byte[] data)
    {
        // Only the first byte is examined, and an empty array throws IndexOutOfRangeException.
        return data[0] == 37;
    }

    bool ICodec3.Accept(IBinaryStream stream)
    {
        return true;
    }

    PdfObjectType ICodec3.GetFilter()
    {
        return PdfObjectType.Comment;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public string GetNameValue()
    {
        return text;
    }

    public override IResolver3 CreateResolver()
    {
        return new CommentSerializer(ObjectCodec.Instance);
    }

    public override string ToString()
    {
        return text;
    }
    
    private sealed class CommentSerializer : IResolver3
    {
        private readonly IDocumentOperations operations;
        
        public CommentSerializer(IDocumentOperations operations)
        {
            this.operations = operations;
        }

        public long Measure(IBinaryStream stream, PdfObject obj)
        {
            try
            {
                PdfBooleanValue comment = (PdfBooleanValue)obj;
                // The object is converted back to its string through the implicit operator before
                // it is counted in the stream.
                return operations.CountMatches(stream, (string)comment);
            }
            catch (InvalidCastException e)
            {
                throw new InternalPdfException(e.Message);
            }
        }

        public void Resolve(ITextReader reader, ref PdfObject obj)
        {
            try
            {
                PdfBooleanValue comment = (PdfBooleanValue)obj;
                string title = operations.GetTitle(reader);
                // The read text is written straight into the field, without MarkChanged.
                comment.text = title;
            }
            catch (InvalidCastException e)
            {
                throw new InternalPdfException(e.Message);
            }
        }
    }
}
