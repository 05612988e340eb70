using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using MFiles.VAF.Common;
using MFilesAPI;

namespace MFiles.ComplianceKit.Common
{
	/// <summary>
	/// Utility methods for working with applications.
	/// </summary>
	internal class CustomApplicationHelper
	{
		/// <summary>
		/// Attempts to retrieve the given application from the given vault.
		/// </summary>
		/// <param name="vault">The vault.</param>
		/// <param name="appID">The application ID (e.g. from '46A82FA9-5EC2-4472-BF21-7F265D7EFAC7').</param>
		/// <param name="masterAppID">The master application ID - if the application is found it must have this as its master.</param>
		/// <returns>The application, or null if not found.</returns>
		/// <remarks>Note that this checks whether the application is installed (the activation flag in the database), not whether it is enabled.</remarks>
		public static CustomApplication GetInstalledApplication(Vault vault, string appID, string masterAppID = null)
		{
			// Both arguments are checked before parsing; the Guid constructor throws
			// FormatException for text that is not a GUID.
			if (vault == null)
				throw new ArgumentNullException(nameof(vault));
			if (appID == null)
				throw new ArgumentNullException(nameof(appID));
			
			// Retrieve ID and convert to object.
			var id = new Guid(appID);
			// A null, empty or whitespace master ID means no master check is made.
			Guid? masterId = null;
			if (string.IsNullOrWhiteSpace(masterAppID) == false)
				masterId = new Guid(masterAppID);

			// Call overload.
			return GetInstalledApplication(vault, id, masterId);
		}

		/// <summary>
		/// Attempts to retrieve the given application from the given vault.
		/// </summary>
		/// <param name="vault">The vault.</param>
		/// <param name="appID">The application ID (e.g. from '46A82FA9-5EC2-4472-BF21-7F265D7EFAC7').</param>
		/// <param name="masterAppID">The master application ID - if the application is found it must have this as its master.</param>
		/// <returns>The application, or null if not found.</returns>
		/// <remarks>Note that this checks whether the application is installed (the activation flag in the database), not whether it is enabled.</remarks>
		public static CustomApplication GetInstalledApplication(Vault vault, Guid appID, Guid? masterAppID = null)
		{
			if (vault == null)
				throw new ArgumentNullException(nameof(vault));

			CustomApplication app = null;
			try
			{
				// The "D" format gives the hyphenated form without braces.
				app = vault.CustomApplicationManagementOperations.GetCustomApplication(appID.ToString("D"));
			}
			catch (Exception ex)
			{
				// Only a not-found error is turned into a null result; any other failure is
				// rethrown.
				if (MFUtils.IsMFilesNotFoundError(ex) == false)
					throw;
			}

			// Check master app ID.
			if (app != null && masterAppID != null)
			{
				// A master mismatch is reported as not found, so a caller can't tell it apart from
				// a missing application.
				if (masterAppID.Equals(new Guid(app.MasterApplication)) == false)
					app = null;
			}

			// Return.
			return app;
		}
		
		/// <summary>
		/// Gets the current state of the given app (if installed).
		/// </summary>
		/// <param name="vault">The vault to access.</param>
		/// <param name="appID">The application's ID.</param>
		/// <param name="masterAppID">The application's master app ID.</param>
		/// <param name="enabledApps">The enabled apps (will be retrieved if not already given).</param>
		public static CustomApplicationState GetApplicationState(Vault vault, Guid appID, Guid? masterAppID = null, CustomApplications enabledApps = null)
		{
			// Retrieve apps as neded.
			if (enabledApps == null)
				enabledApps = vault.CustomApplicationManagementOperations.GetCustomApplications();

			// Check first if it's enabled.
			foreach (CustomApplication enabledApp in enabledApps)
			{
				// Enabled applications are checked first, so an application that is both enabled
				// and installed reports Enabled.
				if (appID.Equals(new Guid(enabledApp.ID)))
				{
					// Without a master ID, any enabled application with a matching ID counts.
					if (
						masterAppID == null ||
						masterAppID.Equals(new Guid(enabledApp.MasterApplication))
						)
					{
						// Yup!
						return CustomApplicationState.Enabled;
					}
				}
			}

			// If it's not enabled then maybe it is installed?
			try
			{
				// Reached when the application is not enabled or its master does not match.
				var installedApp = GetInstalledApplication(vault, appID, masterAppID);
				if (installedApp != null)
				{
					// An installed custom-type application that is not enabled counts as Disabled;
					// any other type counts as Installed.
					if (installedApp.ApplicationType == MFCustomApplicationType.MFCustomApplicationTypeCustom)
						return CustomApplicationState.Disabled;
					else
						return CustomApplicationState.Installed;
				}
			}
			catch (Exception ex)
			{
				// Not-found errors fall through to NotInstalled; other errors are rethrown.
				if (MFUtils.IsMFilesNotFoundError(ex) == false)
					throw;
			}

			// If neither, then it must be not installed.
			return CustomApplicationState.NotInstalled;
		}

		/// <summary>
		/// Returns the application packages from the given directory.
		/// </summary>
		/// <param name="path">The path to a directory.</param>
		public static IEnumerable<ApplicationPackageInfo> GetApplicationPackages(string path)
		{
			// Only the top directory is searched. The results are lazy, so each package is opened
			// only as the caller enumerates, and a broken package throws at that point.
			var files = Directory.EnumerateFiles(path, "*.mfappx", SearchOption.TopDirectoryOnly);
			foreach (var appPath in files)
			{
				yield return ExtractPackageInfo(appPath);
			}
		}

		/// <summary>
		/// Returns the definition of the given package.
		/// </summary>
		public static ApplicationPackageInfo ExtractPackageInfo(string appPath)
		{
			// First throws InvalidOperationException when the package has no AppDef.xml entry; the
			// name match ignores case and any folder in the archive.
			using (var zip = ZipFile.Open(appPath, ZipArchiveMode.Read))
			using (var stream = zip.Entries.First(n => String.Compare(n.Name, "AppDef.xml", true) == 0).Open())
			{
				var xmlDoc = new XmlDocument();
				// With no resolver, external entities and DTDs in the package are not fetched
				// while it is loaded.
				xmlDoc.XmlResolver = null;
				xmlDoc.Load(stream);
				return new ApplicationPackageInfo()
				{
					Path = appPath,
					Guid = ReadAppdefValue(xmlDoc, "/application/guid"),
					Name = ReadAppdefValue(xmlDoc, "/application/name"),
				};
			}
		}

		private static string ReadAppdefValue(XmlDocument xml, string path)
		{
			// A missing node gives null, so packages lacking a guid or name still produce info
			// with that field null.
			var node = xml.SelectSingleNode(path);
			if (node != null)
				return node.InnerText;
			return null;
		}
	}

	/// <summary>
	/// Basic information about an application package.
	/// </summary>
	public class ApplicationPackageInfo
	{
		/// <summary>
		/// Path to the file.
		/// </summary>
		public string Path { get; set; }

		/// <summary>
		/// Application GUID in string format (not sure about the packaging format).
		/// </summary>
		public string Guid { get; set; }

		/// <summary>
		/// The name of the application.
		/// </summary>
		public string Name { get; set; }
	}
}
