/*
 * Property attribute bit flags: None is zero, and ReadOnly | DontDelete gives 5.
 */
using System;

namespace Aspose.Shared.JavaScript
{
	[Flags]
	internal enum PropertyAttributes : int
	{
		None = 0,
		ReadOnly = 1,
		DontEnum = 2,
		DontDelete = 4,
	}
}
