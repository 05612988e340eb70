/*
 * Contract with a single getter that returns a typed resource.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IEventSource
{
    ITypedResource GetResource();
}
