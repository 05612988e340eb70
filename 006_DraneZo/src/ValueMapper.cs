/*
 * Abstract base whose single Map method turns one integer into another.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal abstract class ValueMapper
{
    public abstract int Map(int value);
}
