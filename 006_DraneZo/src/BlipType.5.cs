/*
 * Image kinds numbered 0 through 7, then MsoblipTiff at 17 and MsoblipCmykjpeg at 18.
 */
using System.Runtime.CompilerServices;

internal enum BlipType
{
    MsoblipError,
    MsoblipUnknown,
    MsoblipEmf,
    MsoblipWmf,
    MsoblipPict,
    MsoblipJpeg,
    MsoblipPng,
    MsoblipDib,
    MsoblipTiff = 17,
    MsoblipCmykjpeg
}
