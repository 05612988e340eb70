/*
 * Flags whose bits Active 1, Closer 2 and Opener 4 combine; Undefined 0 means no bit is set.
 */
using System;

[Flags]
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Exchange)]
internal enum ElementState
{
    Undefined = 0,
    Active = 1,
    Closer = 2,
    Opener = 4
}
