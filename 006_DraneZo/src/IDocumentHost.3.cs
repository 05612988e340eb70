/*
 * Groups four getters that return a source, a view, a loader and settings for a host.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IDocumentHost
{
    pzk GetSource();

    vge GetView();

    yai GetLoader();

    hlj GetSettings();
}
