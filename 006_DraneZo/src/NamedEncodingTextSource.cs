/*
 * A text source that leaves name, content and encoding to the uam base and adds an extension
 * supplied by the caller.
 */
using System.Text;

internal sealed class NamedEncodingTextSource : uam
{
    private readonly string extension;

    internal NamedEncodingTextSource(string name, string content, string extension, Encoding encoding) : base(name, content, encoding)
    {
        this.extension = extension;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override string Extension()
    {
        return extension;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override bool IsTextual()
    {
        return true;
    }
}
