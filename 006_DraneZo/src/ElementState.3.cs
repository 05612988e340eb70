/*
 * Flags enum whose values 1, 2 and 4 can be combined, with zero meaning no flag is set.
 */
using System;
using System.Runtime.InteropServices;

[Flags]
[ComVisible(true)]
[Attribute2((IAttributeValue2)1)]
internal enum ElementState
{
    Undefined = 0,
    Active = 1,
    Closer = 2,
    Opener = 4
}
