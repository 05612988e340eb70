/*
 * Loads license data into one static LicenseState shared by all instances. Every entry point takes
 * the same lock, so loads and license checks do not interleave. LoadFromLocation turns a web
 * address into downloaded bytes, or a file name into a path, and hands them to the state.
 * LoadFromStream loads from a stream. A null argument to either method resets the license instead.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;

/// <summary>
/// Loads license data from a stream, a web address or the local file system.
/// </summary>
internal sealed partial class LicenseLoader2
{
    public LicenseLoader2()
    {
    }


    internal static bool IsLicensed()
    {
        lock (s_syncRoot)
        {
            return s_state.IsLicensed();
        }
    }


    internal void LoadFromStream(Stream stream)
    {
        lock (s_syncRoot)
        {
            if (stream == null)
            {
                // ResetLicense takes this lock again, which C# lock allows on the same thread. It
                // passes Stream.Null, which is not null, so the reset does not loop back to this
                // branch.
                ResetLicense();
            }
            else
            {
                // The caller's stream is wrapped before loading, and the wrapper is disposed as
                // soon as Load returns.
                using (var wrapper = new ReadOnlyMemoryStream(stream))
                {
                    s_state.Load(wrapper, DefaultFormat.GetInstance2());
                }
            }
        }
    }


    internal void LoadFromLocation(string location)
    {
        lock (s_syncRoot)
        {
            if (location == null)
            {
                ResetLicense();
            }
            else
            {
                if (location.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || location.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using (var client = new WebClient())
                    {
                        byte[] data = client.DownloadData(location);
                        using (var stream = new MemoryStream(data))
                        {
                            LoadFromStream(stream);
                        }
                    }
                }
                else if (Path.IsPathRooted(location) && File.Exists(location))
                {
                    s_state.Load(location, DefaultFormat.GetInstance2());
                }
                else
                {
                    // Look for executable assembly.
                    string dataFile = GetPathNearAssembly(location, Assembly.GetExecutingAssembly());
                    // For a rooted path whose file was missing, Path.Combine returns that path
                    // unchanged, so both checks look at the same missing file. If neither assembly
                    // folder has the file, the method returns without loading anything and without
                    // an error.
                    if (File.Exists(dataFile))
                    {
                        s_state.Load(dataFile, DefaultFormat.GetInstance2());
                        return;
                    }

                    // Look for calling assembly.
                    dataFile = GetPathNearAssembly(location, Assembly.GetCallingAssembly());
                    // GetCallingAssembly gives the assembly of the method that called
                    // LoadFromLocation, which can differ from the executing assembly checked
                    // above.
                    if (File.Exists(dataFile))
                    {
                        s_state.Load(dataFile, DefaultFormat.GetInstance2());
                    }
                }
            }
        }
    }


    /// <summary>
    /// Loads an empty stream over the current state, then resets LicenseManager's instance.
    /// </summary>
    private void ResetLicense()
    {
        lock (s_syncRoot)
        {
            LoadFromStream(Stream.Null);
            LicenseManager.ResetInstance();
        }
    }


    internal static void Initialize()
    {
        // Makes the same kind of invocation through ResourceProvider's cache as
        // LicenseState.Initialize does, but with no arguments.
        ResourceProvider.GetCache().Invoke(ResourceProvider.GetResourceStream(), "UnjocU$n`u", null);
    }


    private static string GetPathNearAssembly(string fileName, Assembly assembly) => Path.Combine(GetAssemblyDirectory(assembly), fileName);


    private static string GetAssemblyDirectory(Assembly assembly)
    {
        // CodeBase is a URI, so it is parsed and its LocalPath is used to get a file-system
        // directory.
        var uri = new Uri(assembly.CodeBase);
        return Path.GetDirectoryName(uri.LocalPath);
    }


    /// <summary>
    /// Both static fields are shared by every LicenseLoader2. s_state is created once, with the
    /// class, and its constructor runs Initialize.
    /// </summary>
    private static readonly object s_syncRoot = new object();

    private static readonly LicenseState s_state = new LicenseState();


    private sealed partial class LicenseState
    {
        private RemoteProxy m_proxy;

        /// <summary>
        /// Construction runs Initialize, which passes this instance as the only argument to an
        /// invocation made through ResourceProvider's cache.
        /// </summary>
        internal LicenseState()
        {
            Initialize();
        }


        private void Initialize()
        {
            object[] args = new object[1];
            args[0] = this;
            ResourceProvider.GetCache().Invoke(ResourceProvider.GetResourceStream(), "UnjocU%\"iN", args);
        }
    }
}
