namespace DraneZo.Plugins
{
	/// <summary>
	///     Stores path path to save output file
	/// </summary>
	/// <seealso cref="ISaveTarget" />
	public class FileSaveTarget : ISaveTarget
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="FileSaveTarget" /> class.
		/// </summary>
		/// <param name="path">The path.</param>
		public FileSaveTarget(string path)
		{
			// The path is stored without checks. SaveTarget always reports File.
			Path = path;
		}

		/// <summary>
		///     Type of save target
		/// </summary>
		public DataType SaveTarget => DataType.File;

		/// <summary>
		///     Path to save output
		/// </summary>
		public string Path { get; }
	}
}
