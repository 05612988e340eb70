/*
 * Owns one SecureString and releases it on Dispose.
 */
using System;
using System.Security;

internal sealed class SecureStringHolder : DisposableBase, IDisposable
{
    private SecureString value = new SecureString();

    public SecureStringHolder()
    {
    }

    public void Dispose()
    {
        // After the first call the field is null, so later calls do nothing.
        value?.Dispose();
        value = null;
    }
}
