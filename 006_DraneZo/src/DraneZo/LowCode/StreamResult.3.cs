using System.IO;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Represents an operation result as a stream.
	/// </summary>
	public sealed class StreamResult : IOperationResult
	{
		/// <summary>
		/// Holds the stream reference passed in; this class never copies, rewinds or disposes it.
		/// </summary>
		private readonly System.IO.Stream _stream;

		/// <summary>
		/// Only library code creates these, for example when split pages are saved to stream
		/// outputs.
		/// </summary>
		internal StreamResult(Stream stream) => this._stream = stream;

		/// <summary>
		/// Gets the value that specifies whether the data is file path. Always returns <see langword="false"/>.
		/// </summary>
		public bool IsFile => false;

		/// <summary>
		/// Gets the value that specifies whether the data is stream. Always returns <see langword="true"/>
		public bool IsStream => true;

		/// <summary>
		/// Gets the value that specifies whether the data is string. Always returns <see langword="false"/>.
		public bool IsString => false;

		/// <summary>
		/// Gets the data of operation result.
		/// </summary> 
		public object Data => this._stream;

		/// <summary>
		/// Returns the data as file path. Always returns <see langword="null"/>.
		/// </summary>
		/// <returns>The data as path of file.</returns>
		public string ToFile() => (this.IsFile) ? this.Data as string : null;

		/// <summary>
		/// Returns the stream with data.
		/// </summary>
		/// <returns>The stream with data.</returns>
		public System.IO.Stream ToStream() => this.Data as System.IO.Stream;
	}
}
