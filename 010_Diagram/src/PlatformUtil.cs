using System;
using System.Collections;
using System.Globalization;
using System.IO;

/// <summary>
/// Utility class with platform functions
/// </summary>
internal sealed class PlatformUtil
{
	/// <summary>
	/// Private so the class is used only through its static members.
	/// </summary>
	private PlatformUtil()
	{
	}

	/// <summary>
	/// Load a file from within an assembly, given the full path.
	/// </summary>
	public static Stream OpenEmbeddedResource(string path)
	{
		System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();

		// load the resource stream
		Stream stream = assembly.GetManifestResourceStream(path);
		// GetManifestResourceStream returns null instead of throwing when no resource has that
		// exact name, so the missing case is turned into an exception here.
		if (stream == null)
		{
			throw new InvalidOperationException(
				string.Format(StringTable.GetString2(-231307662), path));
		}
		// The caller owns the returned stream and must dispose it.
		return stream;
	}

    /// <summary>
    /// Opens a stream to access a file, or URL.
    /// </summary>
    /// <param name="streamName">Either a file-system path or an HTTP URL.</param>
    /// <returns>A stream through which the file or URL can be accessed.</returns>
	public static Stream OpenStreamFromPath(string streamName)
	{
		Stream result;
		// This branch reads the whole response into memory, so the caller gets a seekable stream
		// that no longer depends on the network connection.
		if (PathUtility.HasDriveSpecifier(streamName))
		{
			System.Net.WebRequest webRequest = System.Net.WebRequest.Create(streamName);
			System.Net.WebResponse webResponse = webRequest.GetResponse();

            // read the response data
            MemoryStream data = new MemoryStream();
			// The response stream is disposed here, but the MemoryStream is returned open.
			using (Stream response = webResponse.GetResponseStream())
			{
                DataConversionHelper.CopyStream(response, data);
			}
			// Rewinds after the copy, which left the position at the end; without this the caller
			// would read zero bytes.
			data.Position = 0;

			result = data;
		}
		else
		{
			// Throws the usual File.OpenRead exceptions when the path is missing or cannot be
			// read.
			result = File.OpenRead(streamName);
		}
		return result;
	}
	
    /// <summary>
    /// Returns the platform (Windows, Unix, or Mac OS) of the current environment.
    /// </summary>
    /// <returns>The detected platform.</returns>
    public static PlatformKind DetectPlatform()
	{
		PlatformID platform = System.Environment.OSVersion.Platform;
		// Every Windows family value is checked first, so the numeric switch below only sees
		// non-Windows platforms.
		if (platform == PlatformID.Win32NT ||
			platform == PlatformID.Win32S ||
			platform == PlatformID.Win32Windows ||
			platform == PlatformID.WinCE)
		{
			return PlatformKind.Windows;
		}
		// The platform is compared as an int so that values outside the named members can be
		// matched; any value not listed here is reported as MacOS.
		switch((int)Environment.OSVersion.Platform)
		{
			case 4:
			case 128:
				return PlatformKind.Unix;
			case 6:
			default:
				return PlatformKind.MacOS;
		}
	}

    /// <summary>
    /// Walks the specified directory returning the found files.
    /// </summary>
    /// <param name="directory">The directory.</param>
    /// <param name="recurseSubDirs">if set to <c>true</c> [recurse sub dirs].</param>
    /// <param name="result">The result.</param>
    public static void CollectFiles(string directory, bool recurseSubDirs, ArrayList result)
    {
        // A missing directory adds nothing and raises no error, and the same holds for each
        // subfolder.
        if (Directory.Exists(directory))
        {
            string[] files = Directory.GetFiles(directory);
            foreach (string file in files)
            {
                // Files are appended to the caller's list, so calling this again with the same
                // list adds duplicates.
                result.Add(file);
            }
            
            if (recurseSubDirs)
            {
                string[] subdirectories = Directory.GetDirectories(directory);
                foreach (string subdirectory in subdirectories)
                {
                    // Recursion is depth first, and an unreadable subfolder throws from GetFiles
                    // or GetDirectories with no catch.
                    CollectFiles(subdirectory, true, result);
                }
            }
        }
    }

    /// <summary>
    /// Creates an empty list of directories.
    /// </summary>
    /// <returns>An empty list.</returns>
    public static ArrayList CreateEmptyList()
    {
        ArrayList cache = new ArrayList();

        return cache;
    }

    /// <summary>
    /// Obtain the list of directories to search on the current platform.
    /// </summary>
    /// <returns>An ArrayList containing the directory paths.</returns>
    public static ArrayList GetSearchPaths()
    {
        // Order matters: callers get the folders in the order they are added here.
        ArrayList fontDirs = new ArrayList();

        switch(DetectPlatform())
        {
            case PlatformKind.Windows:
                string localProgramDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                // GetHomeFolderPath returns an empty string after a security error, and that empty
                // entry is still added.
                fontDirs.Add(GetHomeFolderPath());

                fontDirs.Add(StringTable.GetString2(-231307732));

                // Only appended when the special folder lookup gave a value.
                if (localProgramDataPath != null)
                    fontDirs.Add(localProgramDataPath + StringTable.GetString2(-231307718));

                break;
            // Mac folders are added without checking that they exist, unlike the Unix branch.
            case PlatformKind.MacOS:
                fontDirs.Add(StringTable.GetString2(-231307751));
                fontDirs.Add(StringTable.GetString2(-231307524));
                break;
            case PlatformKind.Unix:
                {
                    // Keep only the directories that exist
                    string[] dirsList = UnixSearchDirectories;

                    // Keeps the order of UnixSearchDirectories and skips only the entries that do
                    // not exist.
                    for (int i = 0; i < dirsList.Length; i++)
                    {
                        if (Directory.Exists(dirsList[i]))
                        {
                            fontDirs.Add(dirsList[i]);
                        }
                    }
                }
                break;
            default:
                // Unreachable with the current DetectPlatform, which always returns one of the
                // three kinds.
                throw new InvalidOperationException(StringTable.GetString2(-231307575));
        }

        return fontDirs;
    }

    /// <summary>
    /// Adds the application paths found in the registry of the local machine
    /// and of the current user to the specified dictionary.
    /// </summary>
    /// <param name="apps"> a dictionary receiving the paths in no
    /// particular order
    /// </param>
    public static void AddRegistryPaths(System.Collections.IDictionary apps)
    {
        String windowsExeDir = GetHomeFolderPath();
        // No home folder means relative registry values cannot be resolved, so nothing is read at
        // all.
        if (!DataConversionHelper.HasContent(windowsExeDir))
        {
            return;
        }

        // A SecurityException from either key stops all further reading, so machine entries
        // already added stay but user entries may be missing.
        try
        {
            using (Microsoft.Win32.RegistryKey key =
                Microsoft.Win32.Registry.LocalMachine
                .OpenSubKey(StringTable.GetString2(-231307607), false))
            {
                if (key != null)
                {
                    String[] names = key.GetValueNames();
                    foreach (String name in names)
                    {
                        String val = key.GetValue(name) as string;
                        if (val == null)
                        {
                            continue;
                        }
                        // Machine entries that are relative are resolved against the home folder.
                        // A value that is not a string becomes null, and IsPathRooted(null)
                        // returns false.
                        if(!Path.IsPathRooted(val))
                        {
                            val = Path.Combine(windowsExeDir, val);
                        }
                        // The path is both key and value, so the same path from either hive is
                        // stored once.
                        apps[val] = val;
                    }
                }
            }

            // check the current user entries
            using (Microsoft.Win32.RegistryKey key =
                Microsoft.Win32.Registry.CurrentUser
                .OpenSubKey(StringTable.GetString2(-231307607), false))
            {
                if (key != null)
                {
                    String[] names = key.GetValueNames();
                    foreach (String name in names)
                    {
                        String val = key.GetValue(name) as string;
                        // User entries are kept only when rooted; relative ones are dropped rather
                        // than resolved.
                        if (Path.IsPathRooted(val))
                        {
                            apps[val] = val;
                        }
                    }
                }
            }
        }
        catch (System.Security.SecurityException)
        {
        }
    }

    internal static string GetLocalAppDataFolder()
    {
        return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
    }

    /// <summary>
    /// Obtain a folder path built from an environment variable.  This function
    /// can fail if the user does not have access to the environment.
    /// </summary>
    /// <returns> the combined path.  An empty string is returned if
    /// a security exception occurs.
    /// </returns>
    public static String GetHomeFolderPath()
    {
        try
        {
            // Path.Combine throws ArgumentNullException when the variable is unset, and only
            // SecurityException is caught.
            return Path.Combine(Environment.GetEnvironmentVariable(StringTable.GetString2(-231307630)), StringTable.GetString2(-231307929));
        }
        catch (System.Security.SecurityException)
        {
            return String.Empty;
        }
    }

    /// <summary>
    /// Returns a value, expressed in milliseconds, equal to the number of milliseconds since the system was started. 
    /// </summary>
    /// <returns></returns>
    public static int GetTickCount()
    {
        // Environment.TickCount wraps after about 24.9 days of uptime and becomes negative, so
        // compare differences, not absolute values.
        return Environment.TickCount;
    }
	
	/// <summary>
	/// Sets the specified culture as the system culture.
	/// </summary>
	/// <param name="cultureName">Name of the culture.</param>
	public static void SetCulture(string cultureName)
	{
		// Throws CultureNotFoundException for an unknown name, before either thread culture is
		// changed.
		CultureInfo cultureInfo = new CultureInfo(cultureName);
		// Both the formatting culture and the UI culture are set, and only for the calling thread.
		System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
		System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
	}

	/// <summary>
	/// Gets the name of the culture.
	/// </summary>
	/// <returns>The name of the culture.</returns>
	public static string GetCurrentCultureName()
	{
		return System.Threading.Thread.CurrentThread.CurrentCulture.Name;
	}

	/// <summary>
	/// Sets the program culture on the current thread.
	/// </summary>
	public static void ResetToProgramCulture()
	{
		// Affects only the calling thread; other threads keep their own cultures.
		System.Threading.Thread.CurrentThread.CurrentCulture = ProgramCulture;
		System.Threading.Thread.CurrentThread.CurrentUICulture = ProgramCulture;
	}

	/// <summary>
	/// Determines whether the current platform is Mac OS.
	/// </summary>
	/// <returns></returns>
	public static bool IsMacOS()
	{
		// This checks only the MacOSX enum value, so it can disagree with DetectPlatform, which
		// reports MacOS for any unmatched platform.
		return PlatformID.MacOSX == Environment.OSVersion.Platform;
	}

	/// <summary>
	/// Restores the culture that was current when the class was initialized.
	/// </summary>
	public static void RestoreOriginalCulture()
	{
		// OriginalCulture is the culture of the thread that first ran the static initializers, not
		// of the thread calling this method.
		System.Threading.Thread.CurrentThread.CurrentCulture = OriginalCulture;
		System.Threading.Thread.CurrentThread.CurrentUICulture = OriginalCulture;
	}

    internal static string ReadTextFile(string fileName)
    {
        return File.ReadAllText(fileName);
    }

    /// <summary>
    /// Static fields are set in order of their text, once per AppDomain.
    /// </summary>
    private static readonly string[] UnixSearchDirectories = {StringTable.GetString2(-231307309), StringTable.GetString2(-231307334), StringTable.GetString2(-231307361)};

    /// <summary>
    /// Captured once, when the type is initialized, from whichever thread touches the class first.
    /// </summary>
    private static readonly System.Globalization.CultureInfo OriginalCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

    /// <summary>
    /// Created once and shared, so the culture name must be valid or type initialization fails.
    /// </summary>
    private static readonly System.Globalization.CultureInfo ProgramCulture = new System.Globalization.CultureInfo(StringTable.GetString2(-231307650));
}
