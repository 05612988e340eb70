/*
 * Generic holder that reports whether a value is present, returns that value and can be reset.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IDeferredValue<T>
{
    bool HasValue();

    T GetValue();

    void Reset();
}
