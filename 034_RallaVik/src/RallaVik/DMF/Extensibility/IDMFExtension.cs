/*
 * Identifies an extension by author, name and version string, with the minimum supported version,
 * whether it needs a licence, and its configuration file names.
 */
using System.Runtime.InteropServices;

namespace RallaVik.DMF.Extensibility;

[ComImport]
[Guid("51698978-5CB7-46DE-9DCE-3183E307C0A6")]
[TypeIdentifier]
public interface IDMFExtension
{
	string Author { get; }

	string Name { get; }

	string MinSupportedVersion { get; }

	string Version { get; }

	bool RequiresLicence { get; }

	string[] ConfigurationFiles { get; }
}
