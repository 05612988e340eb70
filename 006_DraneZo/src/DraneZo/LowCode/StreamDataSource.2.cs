/*
 * Wraps a caller-supplied stream as an input source that always reports DataType.Stream.
 */
using System.IO;

namespace DraneZo.LowCode
{
	public sealed class StreamDataSource : IDataSource
	{
		private Stream data;

		public DataType DataType
		{
			get
			{
				return DataType.Stream;
			}
		}

		public Stream Data
		{
			get
			{
				return this.data;
			}
		}

		public StreamDataSource(Stream data)
		{
			this.data = data;
		}
	}
}
