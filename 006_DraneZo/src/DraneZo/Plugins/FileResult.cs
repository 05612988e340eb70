using System.IO;

namespace DraneZo.Plugins
{
	/// <summary>
	///     Stores path to the saved file
	/// </summary>
	public sealed class FileResult : IOperationResult
	{
		/// <summary>
		/// Only plugin code can create this. The result always carries a file path string.
		/// </summary>
		internal FileResult(string data)
		{
			Data = data;
		}

		/// <summary>
		///     Is result contains path to the file
		/// </summary>
		public bool IsFile => true;

		/// <summary>
		///     Is result contains stream
		/// </summary>
		public bool IsStream => false;

		/// <summary>
		///     Is result contains string data
		/// </summary>
		public bool IsString => false;

		/// <summary>
		///     Result returned from the plugin method
		/// </summary>
		public object Data { get; }

		/// <summary>
		///     Path to the saved file
		/// </summary>
		/// <returns>File path</returns>
		public string ToFile()
		{
			// IsFile is always true, so this always returns the path held in Data.
			return IsFile ? Data as string : null;
		}

		/// <summary>
		///     Stream containing output document
		/// </summary>
		/// <returns>Stream</returns>
		public Stream ToStream()
		{
			// Data is only ever set from a string, so this always yields null here.
			return Data as Stream;
		}
	}
}
