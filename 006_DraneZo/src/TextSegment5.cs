/// <summary>
/// An error node holding a numeric code and an optional extension. When written, it emits the
/// code's message if one is found, then lets the extension write, telling it whether that message
/// was written. A space and the secondary message follow if one exists. Clone copies the code and
/// shares the same extension reference.
/// </summary>
internal class TextSegment5 : ResourceHolder4
{
    private int code;
    private ITransformable extension;

    internal TextSegment5(int code)
        : base(NodeKind10.Error)
    {
        this.code = code;
    }

    internal TextSegment5(int code, ITransformable extension)
        : this(code)
    {
        this.extension = extension;
    }

    internal int GetCode()
    {
        return code;
    }

    internal ITransformable GetExtension()
    {
        return extension;
    }

    internal override void __nedb8f75d360c8feb0eb887e6(OutputWriter output)
    {
        string message;
        bool hasMessage = ErrorInfo2.TryGetMessage(code, out message);
        if (hasMessage)
        {
            output.cgwc(message);
        }

        if (extension != null)
        {
            extension.__nedb8f75d360c8feb0eb887e6(output, hasMessage);
        }

        if (ErrorInfo2.TryGetSecondaryMessage(code, out message))
        {
            output.cgvy(' ').cgvz(message);
        }
    }

    internal override ResourceBase2 Clone()
    {
        ResourceBase2 copy = new TextSegment5(code, extension);
        return copy;
    }
}
