using System.IO;

namespace DraneZo.Plugins
{
	/// <summary>
	///     Stores file path to document
	/// </summary>
	/// <seealso cref="IDataSource" />
	public sealed class FileDataSource : IDataSource
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="FileDataSource" /> class.
		/// </summary>
		/// <param name="path">document path</param>
		public FileDataSource(string path)
		{
			// The path is kept as given and is not checked for existence. DataType is always File.
			Path = path;
		}

		/// <summary>
		///     Data source type
		/// </summary>
		public DataType DataType => DataType.File;

		/// <summary>
		///     Path to source
		/// </summary>
		public string Path { get; }
	}
}
