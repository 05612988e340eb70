/*
 * Lists four font file format kinds, numbered zero to three in declaration order.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal enum FontFileFormat
{
    TTF,
    Type1,
    CFF,
    OTF
}
