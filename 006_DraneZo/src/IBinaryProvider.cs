/*
 * Extends a stream source contract with one method that returns the content as a byte array.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IBinaryProvider : IStreamSource3
{
    byte[] GetBytes();
}
