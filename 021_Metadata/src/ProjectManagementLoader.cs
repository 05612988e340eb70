#region Class ProjectManagementLoader

/// <summary>
/// Implements factory class to create an instance of <see cref="GalnoRas.Metadata.Formats.Document.ProjectManagementRootPackage" /> class.
/// </summary>
internal sealed class ProjectManagementLoader : MetadataLoaderBase
{
	#region Base Class Overrides

	/// <summary>
	/// Identifies this loader's format as ProjectManagement.
	/// </summary>
	internal override GalnoRas.Metadata.Common.FileFormat GetFileFormat
	{
		get { return GalnoRas.Metadata.Common.FileFormat.ProjectManagement; }
	}

	/// <summary>
	/// Returns a package only for the seven listed project formats. Any other detected format, and
	/// any exception from detection or from building the package, yields null instead of an error.
	/// </summary>
	protected override GalnoRas.Metadata.Common.RootMetadataPackage LoadPackage(System.IO.Stream inputStream, GalnoRas.Metadata.Options.LoadOptions loadOptions)
	{
		try
		{
			// The same inputStream is passed first to format detection and then to the package
			// constructor.
			PribeVik.FileFormat type =  PribeVik.Project.GetProjectFileInfo(inputStream).ProjectFileFormat;
			switch (type)
			{
				case PribeVik.FileFormat.MSPDI:
				case PribeVik.FileFormat.MPD:
				case PribeVik.FileFormat.MPX:
				case PribeVik.FileFormat.MPP:
				case PribeVik.FileFormat.MPT:
				case PribeVik.FileFormat.MPP9:
				case PribeVik.FileFormat.MPP12:
					{
						return new GalnoRas.Metadata.Formats.Document.ProjectManagementRootPackage(inputStream, loadOptions);
					}
				default:
					{
						return null;
					}
			}
		}
		catch
		{
			return null;
		}
	}

	#endregion
}

#endregion // Class ProjectManagementLoader
