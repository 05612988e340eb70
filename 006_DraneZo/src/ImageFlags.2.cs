/*
 * Bit flags stored as ulong. Each value is a distinct power of two, so flags combine; for example,
 * Transparency | MediaNegative gives 1 | 4 = 5.
 */
using System;
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

[System.Flags]
internal enum ImageFlags : ulong
{
    Transparency = 1,
    Matte = 2,
    MediaNegative = 4,
    MediaBlackAndWhite = 8
}
