/*
 * Lists seven image formats, with implicit values from 0 (Bmp) to 6 (Wmf).
 */
using System.Resources;
using System.Diagnostics.CodeAnalysis;

internal enum ImageFormat2
{
    Bmp,
    Jpeg,
    Png,
    Gif,
    Tiff,
    Emf,
    Wmf
}
