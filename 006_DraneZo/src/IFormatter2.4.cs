/*
 * Creates an event registrar from an options object through its one factory method.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IFormatter2
{
    IEventRegistrar CreateRegistrar(tyf options);
}
