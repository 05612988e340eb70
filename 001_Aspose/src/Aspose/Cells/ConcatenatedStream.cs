/*
 * Copies every write to both wrapped streams, first then second, so each receives the same bytes,
 * and disposing it disposes both. If the write to the first stream throws, the second is not
 * written.
 */
using System.Diagnostics;
using System.IO;
namespace Aspose.Cells
{
internal sealed class ConcatenatedStream : WriteOnlyStream
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Stream first;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Stream second;

		public ConcatenatedStream(Stream first, Stream second)
		{
			this.first = first;
			this.second = second;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.first.Dispose();
				this.second.Dispose();
			}
			base.Dispose(disposing);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			this.first.Write(buffer, offset, count);
			this.second.Write(buffer, offset, count);
		}

		public override void WriteByte(byte value)
		{
			this.first.WriteByte(value);
			this.second.WriteByte(value);
		}
	}
}
