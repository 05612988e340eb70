/*
 * Byte-addressable buffer, indexed by int or long, that can be written whole to a stream or copied
 * to and from streams over long-bounded ranges.
 */
using System.IO;

namespace DraneZo
{
	internal interface IBinaryBuffer : IIndexedCollection2
	{
		byte this[int p0]
		{
			get;
			set;
		}

		byte this[long p0]
		{
			get;
			set;
		}

		void Write(Stream p0);

		void WriteRange(Stream p0, long p1, long p2);

		int ReadRange(Stream p0, long p1, long p2);
	}
}
