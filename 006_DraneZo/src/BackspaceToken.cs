/// <summary>
/// A token whose name and text form are the single backspace character. SetValue forwards to one
/// method of the given IDocumentWriter, and the string overload always returns 0.
/// </summary>
internal sealed class BackspaceToken : ObjectBase2
{
    public static readonly string Backspace = new string(new char[]
    {
        '\b'
    });

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return Backspace;
    }

    public override void SetValue(
        IDocumentWriter a)
    {
        IDocumentWriter writer = a;
        writer.__na6782ef068f851bcea7f5c13();
    }

    public override int __n62dede681863b3feb9f840ed(
        string a)
    {
        return 0;
    }

    public override string ToString()
    {
        return Backspace;
    }
}
