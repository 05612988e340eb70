/*
 * Token whose key and text form are a single carriage return; visiting a context starts a new
 * path, and parsing ignores its text and returns 0.
 */
using System.Runtime.CompilerServices;

internal sealed class CarriageReturnToken : ValueNode4
{
    public static readonly string CarriageReturn = new string(new char[]
    {
        '\r'
    });

    [SpecialName]
    public override string GetKey()
    {
        return CarriageReturn;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        context.BeginPath();
    }

    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        return 0;
    }

    public override string ToString()
    {
        return CarriageReturn;
    }
}
