/*
 * Contract with a single parameterless boolean query that reports whether a flag is set.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IFlagHolder2
{
    bool IsSet();
}
