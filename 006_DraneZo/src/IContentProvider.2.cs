/*
 * COM-visible interface, under the standard compatibility policy, with one read-only property that
 * returns a response object.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

[System.Runtime.InteropServices.ComVisible(true)]
[ComPolicy(CompatibilityMode.Standard)]
internal interface IContentProvider
{
    IResponse Content
    {
        get;
    }
}
