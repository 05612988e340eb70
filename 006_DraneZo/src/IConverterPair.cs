/*
 * Supplies two font programs, one through a source getter and one through a target getter.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IConverterPair
{
    FontProgram GetSource();

    FontProgram GetTarget();
}
