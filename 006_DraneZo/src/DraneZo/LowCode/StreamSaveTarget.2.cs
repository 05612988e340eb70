/*
 * Wraps a caller-supplied stream as a save destination that always reports DataType.Stream.
 */
using System.IO;

namespace DraneZo.LowCode
{
	public class StreamSaveTarget : ISaveTarget
	{
		private readonly Stream stream;

		public Stream Data
		{
			get
			{
				return this.stream;
			}
		}

		public DataType SaveTarget
		{
			get
			{
				return DataType.Stream;
			}
		}

		public StreamSaveTarget(Stream stream)
		{
			this.stream = stream;
		}
	}
}
