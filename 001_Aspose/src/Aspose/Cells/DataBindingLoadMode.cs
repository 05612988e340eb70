namespace Aspose.Cells
{
	/// <summary>
	/// Represents the Load mode for external data.
	/// </summary>
	internal enum DataBindingLoadMode
	{
		/// <summary>
		/// No automatic data look up. Programmer must call smart data set or collection importer to pull data out
		/// </summary>
		None,

		/// <summary>
		/// Automatically extract data on both new Data Source and non-new Data Source
		/// </summary>
		Normal,

		/// <summary>
		/// Does not automatically extract data on new Data Source (user calls RefreshDataBinding later to pull in the data as needed)
		/// Automatically extracts data on non-new Data Source
		/// </summary>
		DelayLoad,

		/// <summary>
		/// Does not automatically extract data on new Data Source
		/// Does not automatically extract data on non-new Data Source
		/// </summary>
		Asynchronous,

		/// <summary>
		/// Readforward with off-line database. Please refer to Online help for design pattern.
		/// </summary>
		ObjectModel
	}
}
