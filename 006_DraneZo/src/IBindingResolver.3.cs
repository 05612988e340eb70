/*
 * Contract with one method that maps a binding value to a resolved result.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IBindingResolver
{
    kpd Resolve(zsm binding);
}
