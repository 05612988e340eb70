/*
 * Flags enum in which Active, Closer and Opener are distinct bits and so can combine, for example
 * 5 for Active with Opener; Undefined is zero.
 */
using System;
using System.Runtime.InteropServices;

[ComPolicy(CompatibilityMode.Basic)]
[Flags]
[ComVisible(true)]
internal enum StateFlags
{
	Undefined = 0,
	Active = 1,
	Closer = 2,
	Opener = 4
}
