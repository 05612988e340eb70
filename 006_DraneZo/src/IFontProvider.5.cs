/*
 * Contract with a single getter that returns an ftd font source object.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IFontProvider
{
    ftd GetFontSource();
}
