/*
 * Stream-like view with position, length, progress, seeking by SeekOrigin and Flush, plus body and
 * IByteContainer buffer accessors.
 */
using System.IO;

namespace DraneZo.Internal.Html.Dom
{
	internal interface IFileStream
	{
		IOptionSet GetBody();
		IByteContainer GetBuffer();
		bool IsClosed();
		long GetPosition();
		long GetLength();
		double GetProgress();
		bool CanSeek();
		void Seek(long offset, SeekOrigin origin);
		void Flush();
	}
}
