/*
 * Writes a CharClassMatcher either to a Stream or to a target given as a string.
 */
using System.IO;

namespace DraneZo
{
	internal interface IArchiveWriter
	{
		void Write(CharClassMatcher p0, Stream p1);

		void Write(CharClassMatcher p0, string p1);
	}
}
