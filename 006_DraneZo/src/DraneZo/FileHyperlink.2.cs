using DraneZo.Text;

namespace DraneZo
{
	/// <summary>
	/// hyperlink to file
	/// </summary>	
	public sealed class FileHyperlink : Hyperlink
	{
		private ExtendedBoolean newWindow;
		private string path;

		/// <summary>
		/// Initializes a new instance of the <see cref="DraneZo.FileHyperlink"/> class.
		/// </summary>
		/// <param name="path">Path to file.</param>
		public FileHyperlink(string path)
		{
			// The path is stored as given, with no check that the file exists.
			this.path = path;
		}

		/// <summary>
		/// Open new window and navigate to file
		/// </summary>			
		public ExtendedBoolean NewWindow
		{
			get { return newWindow; }
			set { newWindow = value; }
		}

		/// <summary>
		/// Path to file
		/// </summary>
		public string Path
		{
			get { return path; }
			set { path = value; }
		}
	}
}
