/*
 * Owns a SecureString created along with the holder and released by Dispose, which also clears the
 * reference afterwards.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;
internal sealed class SecureStringHolder : IStreamBuffer, System.IDisposable
{
    private SecureString secureString = new SecureString();
    public SecureStringHolder()
    {
    }
    public void Dispose()
    {
        this.secureString.Dispose();
        this.secureString = null;
    }
}
