using System.IO;

using System;
using System.Reflection;

namespace GalnoRas.Annotation
{
    /// <summary>
    /// Class License enables you to license the software without embedding a license file inside the application.
    /// </summary>
    public class License
       
    {
        #region Fields

        /// <summary>
        /// The license metadata.
        /// </summary>
        private static readonly AnnotationLoader LicenseMetadata;
        #endregion
        /// <summary>
        /// One loader is shared by every License instance, so a license set through any instance
        /// applies to the whole process.
        /// </summary>
        static License()
        {
            LicenseMetadata = new AnnotationLoader();
        }

        #region Internal Methods

        /// <summary>
        /// Check if license was installed.
        /// </summary>
        /// <returns>Returns true if license was installed.</returns>
        internal static bool HasLicense()
        {
            // Counts only the metered status; a license loaded from a file or stream does not make
            // this true.
            return MeteredLicense.GetLicenseStatus() != LicenseStatus.None;
        }

        /// <summary>
        /// Check if license was loaded or installed.
        /// </summary>
        /// <returns>Returns true if license was loaded or installed.</returns>
        internal static bool IsLicenseActive()
        {
            // Unlike HasLicense, this also accepts a license loaded through SetLicense.
            return LicenseMetadata.IsLoaded() || MeteredLicense.GetLicenseStatus() != LicenseStatus.None;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the license from the specified stream.
        /// </summary>
        /// <param name="licenseStream">The license <see cref="System.IO">Stream</see>.</param>
        public void SetLicense(Stream licenseStream)
        {
            // Rejects null up front instead of letting the loader fail on a null source.
            if (licenseStream == null)
            {
                throw new ArgumentNullException("licenseStream");
            }
            using (var source = new StreamReaderWrapper(licenseStream))
            {
                LicenseMetadata.LoadFromStream(source, (ProductInfo2)ProductInfo.GetInstance());
            }
        }

        /// <summary>
        /// Applies the loader's data without reading any file; Metered calls this after a
        /// successful key activation.
        /// </summary>
        internal void LoadDefaultLicense()
        {
            LicenseMetadata.ApplyData((ProductInfo2)ProductInfo.GetInstance());
        }

        /// <summary>
        /// Initializes this instance by the specified license path.
        /// </summary>
        /// <param name="licensePath">The license path.</param>
        public void SetLicense(string licensePath)
        {
            // A rooted path is loaded as given. A relative path is checked next to the executing
            // assembly and then next to the calling assembly. If neither exists, nothing is loaded
            // and no exception is thrown.
            if (Path.IsPathRooted(licensePath))
            {
                LicenseMetadata.LoadFromFile(licensePath, (ProductInfo2)ProductInfo.GetInstance());
            }
            else
            {
                string licensePathInExecutingAssembly = BuildAbsoluteLicensePath(licensePath, Assembly.GetExecutingAssembly());
                if (File.Exists(licensePathInExecutingAssembly))
                {
                    LicenseMetadata.LoadFromFile(licensePath, (ProductInfo2)ProductInfo.GetInstance());
                    return;
                }

                // GetCallingAssembly returns the assembly whose code called SetLicense, so an
                // application can keep its license beside its own binaries.
                string licensePathInCallingAssembly = BuildAbsoluteLicensePath(licensePath, Assembly.GetCallingAssembly());
                if (File.Exists(licensePathInCallingAssembly))
                {
                    LicenseMetadata.LoadFromFile(licensePath, (ProductInfo2)ProductInfo.GetInstance());
                }
            }
        }

        private static string BuildAbsoluteLicensePath(string fileName, System.Reflection.Assembly assembly)
        {
            return Path.Combine(GetExecutingDir(assembly), fileName);
        }

        private static string GetExecutingDir(System.Reflection.Assembly assembly)
        {
            return Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath);
        }
        #endregion
    }
}
