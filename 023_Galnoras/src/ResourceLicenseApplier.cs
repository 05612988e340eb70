using System.Reflection;
using Galnoras.Assembly.License;
using Galnoras.Assembly.Properties;
using Galnoras.Engine.Licensing;
using System.IO;

/// <summary>
/// Applies license from the assembly resources
/// </summary>
internal sealed class ResourceLicenseApplier : IAssemblyLicenseApplier
{
    /// <summary>
    /// Applies license from the assembly resources
    /// </summary>
    public void Apply()
	{
        // Load license from assembly resources
        Assembly thisAssembly = Assembly.GetExecutingAssembly();
        // A missing resource gives null, and the method then returns without applying anything or
        // raising an error.
        Stream stream = thisAssembly.GetManifestResourceStream(FileResources.LicenseFilePath);
        if (stream != null)
        {
            // Apply all licenses
            LicenseSet.ApplyAll(stream, true);
        }
    }
}
