/*
 * Wraps the 16-byte MD4 digest of a byte array, computed by PalMD4, in a Guid.
 */
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;
using System;

using System.Security.Cryptography;

namespace Aspose.Cells.Internal.Rendering
{
	class HashUtil
	{
        [JavaThrows(true)]
		internal static Guid GetMD4Hash(byte[] bytes)
		{
            return new System.Guid(PalMD4.GetByteHashFromBytes(bytes));
		}
	}
}
