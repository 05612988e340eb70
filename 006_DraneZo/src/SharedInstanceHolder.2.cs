/*
 * Holds one instance, created during type initialization, and returns that same object to every
 * caller.
 */
using DraneZo.Tagged;
using System.Runtime.CompilerServices;
using System.Windows.Ink;
using System.Security.Cryptography;
using System.Drawing.Imaging;

internal sealed class SharedInstanceHolder : SingletonBase<DataBinding>
{
    private static readonly SharedInstanceHolder instance = new SharedInstanceHolder();
    internal static SharedInstanceHolder GetInstance()
    {
        return instance;
    }
}
