using System;
using System.IO;
using System.Collections;
using System.Reflection;

/// <summary>
/// Several platform-related functions. All methods are static.
/// </summary>
/// <remarks>
/// This class contains methods that deal with differences across different platforms.
/// </remarks>
/// <threadsafety static="true" instance="true" />
internal sealed class PlatformProbe
{
    private PlatformProbe() { }

    /// <summary>Attempt to locate a manifest embedded resource by its name.</summary>
    /// <remarks>
    /// The method checks if the resource exists and throws an InvalidOperationException
    /// if the resource could not be located.
    /// </remarks>
    /// <param name="name">The name of the resource.</param>
    /// <returns>The resource, opened for reading.</returns>
    public static System.IO.Stream OpenManifestResource(string name)
    {
        // Resource names are matched against this assembly only, so a resource in another assembly
        // is never found.
        System.IO.Stream result = System.Reflection.Assembly.GetExecutingAssembly(
            ).GetManifestResourceStream(name);
        if (result == null)
            throw new System.InvalidOperationException("Unable to locate embedded resource " + name + ".");
        return result;
    }

	/// <summary>
	/// Gets the size of the IntPtr size for the current process.
	/// </summary>
	/// <returns>Size of IntPtr for the current process</returns>
	public static int GetPointerSize()
	{
		return System.IntPtr.Size;
	}

	/// <summary>
	/// Determines whether the current process is 64-bit or not.
	/// </summary>
	/// <returns><c>True</c> if the current process is 64 bit, else <c>False</c>.</returns>
	public static bool Is64BitProcess() 
	{
		// A pointer is 8 bytes in a 64-bit process and 4 in a 32-bit one.
		return System.IntPtr.Size == 8;
	}

	/// <summary>
	/// Checks whether an environment variable is set.
	/// </summary>
	public static bool IsEnvironmentVariableSet()
	{
		// Only the USER variable is checked, and an empty value still counts as set because only
		// null is tested.
		return System.Environment.GetEnvironmentVariable("USER") != null;
	}
	/// <summary>
	/// Checks if running on Windows.
	/// </summary>
	public static bool IsWindows()
	{
		System.PlatformID pid = System.Environment.OSVersion.Platform;
		// All three Windows platform ids count, so older Windows families also return true.
		return (pid == System.PlatformID.Win32NT || pid == System.PlatformID.Win32S || pid == System.PlatformID.Win32Windows);
	}
	/// <summary>
	/// Checks if running on Unix.
	/// </summary>
	public static bool IsUnix()
	{
		return (System.Environment.OSVersion.Platform == System.PlatformID.Unix);
	}
	/// <summary>
	/// Gets the indicator whether running on OSX.
	/// </summary>
	public static bool IsMacOS()
	{
		return (System.PlatformID.MacOSX == System.Environment.OSVersion.Platform);
	}

	/// <summary>
	/// Adds the library folders listed in the registry to the given dictionary.
	/// </summary>
	/// <param name="dirs">The dictionary that receives the folders.</param>
    public static void CollectRegistryPaths(IDictionary dirs)
	{
		// The install root is computed before any registry access and also when no key exists.
		string installRoot = GetInstallRoot();
		using (Microsoft.Win32.RegistryKey regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\VirtualCybernetic\\Mono\\DllMap", false))
		{
			if (regkey != null)
			{
				string s;
				foreach (string name in regkey.GetValueNames())
				{
					s = regkey.GetValue(name) as string;
					if (!string.IsNullOrEmpty(s))
					{
						// Relative paths from the machine key are resolved against the install
						// root, so "lib" becomes the root joined with "lib".
						if (!Path.IsPathRooted(s))
						{
							s = Path.Combine(installRoot, s);
						}
						// Using the path as both key and value means a folder listed twice is
						// stored once.
						dirs[s] = s;	//prevents duplicates
					}
				}
			}
		}
		// Values under the user key are kept only when already absolute, and relative ones are
		// dropped.
		using (Microsoft.Win32.RegistryKey regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\VirtualCybernetic\\Mono\\DllMap", false))
		{
			if (regkey != null)
			{
				string s;
				foreach (string name in regkey.GetValueNames())
				{
					s = regkey.GetValue(name) as string;
					if (!string.IsNullOrEmpty(s) && Path.IsPathRooted(s))
					{
						dirs[s] = s;	//prevents duplicates
					}
				}
			}
		}
	}

    internal static string GetInstallRoot()
	{
		// If SYSTEMROOT is not set, Path.Combine receives null and throws.
		return Path.Combine(Environment.GetEnvironmentVariable("SYSTEMROOT") , "VCSOFT/MONO");
	}

    internal static string GetLocalAppDataPath()
	{
		return Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
	}

	public static string GetBaseDirectory()
	{
		// Every non-Windows platform gets the same fixed folder.
		if (!IsWindows())
			return "/usr/local/VCSOFT/MONO";
		else 
			return GetInstallRoot();
	}

    public static string PassThroughPath(string subpath)
	{
		return subpath;
    }

    public static string PassThroughText(string subpath)
    {
        return subpath;
    }

    /// <summary>
    /// Adds the files of a folder, and optionally of its subfolders, to the list.
    /// </summary>
    /// <param name="path">The folder to scan.</param>
    /// <param name="recurse">Whether subfolders are scanned too.</param>
    /// <param name="coll">The list that receives the file paths.</param>
    public static void CollectFiles(string path, bool recurse, ArrayList coll) 
    {
        // A missing folder adds nothing and does not throw.
        if (System.IO.Directory.Exists (path)) 
        {
            foreach (string file in System.IO.Directory.GetFiles (path)) 
            {
                // Only file paths are added, never the folders themselves.
                coll.Add (file);
            }
            if (recurse) 
            {
                foreach (string dir in System.IO.Directory.GetDirectories (path)) 
                {
					// Recursion has no depth limit, so a deep tree grows the stack with each
					// level.
					CollectFiles(dir, true, coll);
                }
            }
        }
    }

    public static ArrayList GetSearchPaths()
    {
        ArrayList list = new ArrayList();

        try 
        {
			// A system directory shorter than two characters is treated as a non-Windows host.
			if (Environment.SystemDirectory.Length < 2)
			{
				// Only the top level of this folder is scanned, while the others include
				// subfolders.
				CollectFiles(@"/usr/local/lib", false, list);
				CollectFiles(@"/usr/local/VSCOFT/MONO/lib", true, list);
				CollectFiles(@"/opt/local/VSCOFT/MONO/lib", true, list);
				CollectFiles("/usr/lib", true, list);
				CollectFiles("/lib", true, list);
				CollectFiles(@"/usr/lib/mono", true, list);
			} 
			else
			{
				//Running under MS Windows
				Hashtable alldirs = new Hashtable();
				CollectRegistryPaths(alldirs);
				foreach (string dir in alldirs.Keys) 
				{
					// Registry entries add folder paths, while CollectFiles adds file paths, so
					// the list mixes both.
					list.Add(dir);
				}
				CollectFiles(Path.Combine(GetLocalAppDataPath(), "bin"), true, list);
			}
        }
        catch {}

        return list;
    }

    public static string ResolveUnavailablePath(string name)
    {
        return (null);
    }

	public static System.IO.TextWriter GetConsoleOutput()
	{
		return System.Console.Out;
	}
}
