/*
 * Forwards every license operation to LicenseFactory. The two SetLicense overloads take a stream
 * or a path, and the path overload also passes the calling assembly. IsLicensed queries the
 * factory, and ClearLicense calls the factory's parameterless SetLicense. The static
 * HasValidLicense turns any exception into false. Type initialization builds a StateLoader, which
 * runs a loader from ResourceLoader over a resource stream with a FileLockManager in its argument
 * array.
 */
using GalnoRas.Conversion.Internal;
using System;
using System.IO;
using System.Reflection;

namespace GalnoRas.Conversion
{
    /// <summary>
    /// Represents the license.
    /// </summary>
    public sealed  class License
    {
        static readonly object LockObject = new object();

        static readonly StateLoader licenseStream = new StateLoader(); 

        internal static bool HasValidLicense
        {
            get
            {
                // Any exception from the factory is reported as unlicensed instead of reaching the
                // caller.
                try
                {
                    return LicenseFactory.HasLicenseBeenSet();
                }
                catch (Exception)
                {
                   return false;
                }
            }
        }

        /// <summary>
        /// Set license via Stream.
        /// </summary>
        /// <param name="licenseStream">File Stream</param>
        public void SetLicense(Stream licenseStream)
        {
            LicenseFactory.SetLicense(this, licenseStream);
        }


        /// <summary>
        /// Sets the license.
        /// </summary>
        /// <param name="licensePath">The license path.</param>
        public void SetLicense(string licensePath)
        {
            // GetCallingAssembly is evaluated here, so the factory receives the assembly that
            // called SetLicense.
            LicenseFactory.SetLicense(this, licensePath, Assembly.GetCallingAssembly());
        }

        /// <summary>
        /// Gets a value indicating whether this instance is licensed.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is licensed; otherwise, <c>false</c>.
        /// </value>
        public bool IsLicensed => LicenseFactory.IsLicensed();

        internal static void ClearLicense() => LicenseFactory.SetLicense();

        private static string GetPath(string fileName, Assembly assembly) => Path.Combine(GetPath(assembly), fileName);
        private static string GetPath(Assembly assembly)
        {
            var uri = new Uri(assembly.Location);
            return Path.GetDirectoryName(uri.LocalPath);
        }

        private static MemoryStream Download(string url)
        {
            using (var client = new TimeoutWebClient(TimeSpan.FromSeconds(5)))
            {
                return new MemoryStream(client.DownloadData(url));
            }
        }

        private sealed class StateLoader
        {
            private readonly FileLockManager state;

            public StateLoader()
            {
                // A readonly field can be passed by ref only inside a constructor, so this is the
                // one place the state is assigned.
                LoadState(ref state);
            }

            private static void LoadState(ref FileLockManager state)
            {
                // Invoke takes its arguments as an object array, so the state is boxed into slot 0
                // and the invoked code may replace it there.
                var args = new object[] { state };
                var invoker = ResourceLoader.AcquireLoader();
                var stream = ResourceLoader.GetResourceStream();
                try
                {
                    invoker.Invoke(stream, "", args);
                }
                finally
                {
                    // The finally block copies slot 0 back even when Invoke throws, so the field
                    // holds whatever the invoked code left before the exception propagates.
                    state = (FileLockManager)args[0];
                }
            }
        }
    }
}
