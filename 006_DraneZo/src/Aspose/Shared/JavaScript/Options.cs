/*
 * Bit flags that combine strict mode with a script edition: Strict | Ecmascript5 gives 5.
 */
using System;

namespace Aspose.Shared.JavaScript
{
	[Flags]
	internal enum Options : int
	{
		Strict = 1,
		Ecmascript3 = 2,
		Ecmascript5 = 4,
	}
}
