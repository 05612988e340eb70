/*
 * Registry entry whose only behavior is reporting its key name from the shared string table.
 */
using System;
using System.Linq;
using DraneZo.Tagged;
using System.Runtime.CompilerServices;
using System.Windows.Ink;
using System.Security.Cryptography;
using System.Drawing.Imaging;

[Serializable]
internal sealed class EmptyTypeKey : ActionRegistry2
{
    public override string GetKeyName()
    {
        return StringTable5.Lookup(-844232020);
    }
}
