/*
 * Looks up a type for an ajb key, writing the result through a ref parameter and returning a
 * boolean.
 */
using System;
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface ITypeResolver2
{
    bool TryGetType(ajb key, ref System.Type type);
}
