/*
 * Contract with a single parameterless query that returns whether something is enabled.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IFlagCheck
{
    bool IsEnabled();
}
