/*
 * Bracket state bit flags; Active, Closer and Opener combine as distinct bits.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVersionAttribute(ComVersion.Version1)]
[Flags()]
internal enum BracketState
{
    Undefined = 0,
    Active = 1,
    Closer = 2,
    Opener = 4
}
