/*
 * Maps a source float array into a destination array and exposes a float array of values.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IVectorMapper
{
    void Map(float[] source, float[] destination);

    float[] GetValues();
}
