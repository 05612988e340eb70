/*
 * Maps a path string to a validator object through one Locate method.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IFileLocator
{
    IValidator Locate(string path);
}
