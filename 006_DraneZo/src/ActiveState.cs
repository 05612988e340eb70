/*
 * COM-visible flags enum: values 1, 2 and 4 are separate bits, so Active combined with Opener
 * gives 5, and Undefined is zero with no bit set.
 */
using System;
using System.Runtime.InteropServices;

[Flags]
[ComVisible(true)]
[Flags2(DispatchKind.Internal)]
internal enum ActiveState
{
    Undefined = 0,
    Active = 1,
    Closer = 2,
    Opener = 4,
}
