/*
 * Wraps a byte array of at most 255 bytes, together with a separately supplied length that is
 * stored without being compared to the array.
 */
using System;
using System.Runtime;
using System.Security;
using System.Web;
using System.Xml.Xsl;
using Aspose.Cells;

internal sealed class SizedByteBlock : ByteBuffer9
{
	private readonly int declaredLength;

	public SizedByteBlock(byte[] data, int length)
		: base(data)
	{
		// A 256-byte array throws. The base constructor has already run by then.
		if (data.Length > 255)
		{
			throw new System.ArgumentException(StringTable.xjd(-301843503));
		}
		declaredLength = length;
	}

	public int GetDeclaredLength()
	{
		return declaredLength;
	}
}
