/*
 * A class with no state and an empty constructor.
 */
using System.Dynamic;
using System.Security.Cryptography;
using GalnoRas.Editor;

internal sealed class NoopSettings
{
    public NoopSettings()
    {
    }
}
