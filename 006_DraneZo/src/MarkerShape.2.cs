/*
 * Config node type with a fixed name. Cloning yields a fresh instance, and the static name getter
 * works without any instance.
 */
using System.Linq;
using DraneZo.Tagged;
using System.Runtime.CompilerServices;
using System.Windows.Ink;
using System.Security.Cryptography;
using System.Drawing.Imaging;

internal sealed class MarkerShape : ConfigNode2
{
    internal override ConfigNode2 CloneTyped()
    {
        return new MarkerShape();
    }
    internal static string GetDefaultName()
    {
        return StringTable5.Lookup(-844676165);
    }
    internal override string GetName()
    {
        return GetDefaultName();
    }
}
