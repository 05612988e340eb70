/*
 * Holds a name of kind TokenKind4.Extension together with a wrapped TokenKind, which is set once
 * in the constructor through a private setter and read back by GetPackage.
 */
using System.Runtime.CompilerServices;

internal sealed class ExtensionPackage : NamedValue6
{
    private TokenKind package;
    public ExtensionPackage(TokenKind package, string name)
        : base(TokenKind4.Extension, name, null)
    {
        this.SetPackage(package);
    }
    /// <summary>
    /// The wrapped package.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal TokenKind GetPackage()
    {
        return this.package;
    }
    private void SetPackage(TokenKind value)
    {
        this.package = value;
    }
}
