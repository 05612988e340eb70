using System.IO;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Implements the stream save target.
	/// </summary>
	public class StreamSaveTarget : ISaveTarget
	{
		/// <summary>
		/// Kept as given; this class never opens, positions or disposes the stream.
		/// </summary>
		private readonly System.IO.Stream _stream;

		/// <summary>
		/// Initializes a new instance of the <see cref="StreamSaveTarget"/> class.
		/// </summary>
		/// <param name="stream">Save target stream.</param>
		public StreamSaveTarget(System.IO.Stream stream) => this._stream = stream;

		/// <summary>
		/// Return the save target type. Always returns <see cref="DataType.Stream"/>.
		/// </summary>
		public DataType SaveTarget => DataType.Stream;

		/// <summary>
		/// Return the save target data. The data is save target stream.
		public System.IO.Stream Data => this._stream;
	}
}
