/*
 * Exposes start and end positions of the same type, each through a getter and a matching setter.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IBuffer
{
    jpj GetStart();

    void SetStart(jpj start);

    jpj GetEnd();

    void SetEnd(jpj end);
}
