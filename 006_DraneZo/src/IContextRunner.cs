/*
 * Runs a value descriptor against a permission checker and a context, which must share the same
 * generic type argument.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IContextRunner
{
    void Run<TContext>(IValueDescriptor descriptor, IPermissionChecker<TContext> checker, TContext context);
}
