/*
 * Four stream compression choices; None is the default zero value.
 */
using System.Resources;
using System.Diagnostics.CodeAnalysis;
using DraneZo;
using DraneZo.Text;

internal enum StreamCompression
{
    None,
    Rle,
    Lzw,
    Flate
}
