/*
 * Provides an fvx through one parameterless call.
 */
using System.Runtime.CompilerServices;

internal interface IFontSource3
{
    fvx GetFont();
}
