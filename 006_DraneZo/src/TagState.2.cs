/*
 * Combinable tag flags with Undefined as zero; Active combined with Opener gives 5.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

[Flags]
[ComVisible(true)]
[ComponentFlags(SpecLevel.Level1)]
internal enum TagState
{
    Undefined = 0,
    Active = 1,
    Closer = 2,
    Opener = 4,
}
