/// <summary>
/// Environment2 provides static helpers for the process environment. It opens embedded resources,
/// files or scheme-prefixed locations as streams, maps the OS platform to a RenderMode2, builds
/// paths under system folders, and switches the thread's culture. The culture fields are captured
/// when the type is first initialized, on whichever thread triggers that. RestoreOriginalCulture
/// therefore goes back to that culture, not to whatever was set before the last SetCulture.
/// Backslashes are turned into forward slashes only when the platform maps to Unix.
/// </summary>
internal sealed class Environment2
{
    private static readonly System.Globalization.CultureInfo OriginalCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

    private static readonly System.Globalization.CultureInfo OriginalUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;

    private static readonly System.Globalization.CultureInfo FixedCulture = new System.Globalization.CultureInfo(StringDecoder2.GetString(1580464565));

    public static System.IO.Stream OpenResource(string name)
    {
        // This overload uses an empty prefix and the assembly that contains this type.
        return OpenResource(name, string.Empty, typeof(Environment2).Assembly);
    }

    public static System.IO.Stream OpenResource(string name, string prefix, System.Reflection.Assembly assembly)
    {
        // The resource name is built by formatting the prefix and the name together. A missing
        // resource throws InvalidOperationException with that name instead of returning a null
        // stream.
        string resourceName = string.Format(StringDecoder2.GetString(1580364280), (object)prefix, (object)name);
        System.IO.Stream stream = assembly.GetManifestResourceStream(resourceName);
        if (stream == null)
        {
            throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580464201), (object)resourceName));
        }
        return stream;
    }

    public static System.IO.Stream OpenLocation(string location)
    {
        // A location with a scheme is requested through WebRequest and read fully into memory;
        // anything else is opened as a local file.
        if (PathUtil.HasScheme(location))
        {
            System.Net.WebResponse response = System.Net.WebRequest.Create(location).GetResponse();
            System.IO.MemoryStream result = new System.IO.MemoryStream();
            using (var responseStream = response.GetResponseStream())
            {
                UtilityHelpers.CopyStream(responseStream, result);
            }
            // The stream is rewound after copying, so the caller reads from the first byte and not
            // from the end.
            result.Position = 0L;
            return result;
        }
        return System.IO.File.OpenRead(location);
    }

    public static RenderMode2 DetectPlatform()
    {
        // All four Windows platform IDs map to Windows, and MacOSX maps to MacOS. Every other
        // value, including Unix, falls to Unix.
        switch (System.Environment.OSVersion.Platform)
        {
            case System.PlatformID.Win32S:
            case System.PlatformID.Win32Windows:
            case System.PlatformID.Win32NT:
            case System.PlatformID.WinCE:
                return RenderMode2.Windows;
            case System.PlatformID.MacOSX:
                return RenderMode2.MacOS;
            default:
                return RenderMode2.Unix;
        }
    }

    public static void SetWindowsFolder(System.Collections.Generic.IDictionary<string, string> settings)
    {
        UtilityHelpers.HasLength(GetWindowsFolder());
    }

    public static string GetWindowsFolder()
    {
        try
        {
            // Only SecurityException gives an empty string; other exceptions from GetFolderPath or
            // Combine propagate.
            return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Windows), StringDecoder2.GetString(1580464254));
        }
        catch (System.Security.SecurityException)
        {
            return string.Empty;
        }
    }

    public static string GetLocalAppDataFolder()
    {
        try
        {
            return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), StringDecoder2.GetString(1581243973));
        }
        catch (System.Security.SecurityException)
        {
            return string.Empty;
        }
    }

    public static int GetTickCount()
    {
        return System.Environment.TickCount;
    }

    public static void SetCulture(string cultureName)
    {
        // The CultureInfo constructor throws for an unknown name before either thread culture is
        // changed. On success, both cultures are set to the same object.
        var culture = new System.Globalization.CultureInfo(cultureName);
        System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
    }

    public static string GetCultureName()
    {
        return System.Threading.Thread.CurrentThread.CurrentCulture.Name;
    }

    public static void SetFixedCulture()
    {
        System.Threading.Thread.CurrentThread.CurrentCulture = FixedCulture;
        System.Threading.Thread.CurrentThread.CurrentUICulture = FixedCulture;
    }

    public static void RestoreOriginalCulture()
    {
        System.Threading.Thread.CurrentThread.CurrentCulture = OriginalCulture;
        System.Threading.Thread.CurrentThread.CurrentUICulture = OriginalUICulture;
    }

    public static string ReadTextFile(string path)
    {
        return System.IO.File.ReadAllText(path);
    }

    public static string NormalizeSeparators(string path)
    {
        // On Windows and macOS the path is returned unchanged; on Unix, "a\\b" becomes "a/b".
        if (DetectPlatform() != RenderMode2.Unix)
        {
            return path;
        }
        return path.Replace('\\', '/');
    }
}
