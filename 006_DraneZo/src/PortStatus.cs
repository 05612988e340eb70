/*
 * Flags: Active, Closer and Opener are separate bits that combine; Undefined is zero.
 */
using System;
using System.Runtime.InteropServices;
[Flags]
[ComVisible(true)]
[Scope(ElementKind.Type)]
internal enum PortStatus
{
Undefined = 0,
Active = 1,
Closer = 2,
Opener = 4,
}
