using System.IO;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Implements the Stream  data source.
	/// </summary>
	public sealed class StreamDataSource : IDataSource
	{
		/// <summary>
		/// The caller's stream is kept as given and is not copied; null is stored without a check.
		/// </summary>
		private readonly Stream _data;

		/// <summary>
		/// Initializes a new instance of the StreamDataSource class.
		/// </summary>
		/// <param name="data">The stream.</param>
		public StreamDataSource(Stream data) => this._data = data;

		/// <summary>
		/// Returns the type of the data source. Always returns <see cref="DataType.Stream"/>.
		/// </summary>
		public DataType DataType => DataType.Stream;

		/// <summary>
		/// Returns the data from data source. The data is input stream.
		/// </summary>
		public Stream Data => this._data;
	}
}
