/*
 * Bit-flag element states; Active, Closer and Opener occupy separate bits so they can be combined,
 * and Undefined means no bit is set.
 */
using System;
using System.Runtime.InteropServices;

[Flags]
[ComVisible(true)]
[InteropTarget(InteropVersion.Version1)]
internal enum ElementState
{
	Undefined = 0,
	Active = 1,
	Closer = 2,
	Opener = 4
}
