/*
 * Static helpers for the process environment: opening embedded resources, classifying the
 * operating system, building paths from environment variables and switching the current thread's
 * culture. The three culture fields are set once, when the class is first used. RestoreCulture
 * returns the calling thread to the cultures current at that moment, and UseInvariantCulture
 * switches both cultures to the one fixed culture built then.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal static class CultureHelper
{
    /// <summary>
    /// Taken from whichever thread first starts static initialization, which need not be the thread
    /// that later calls RestoreCulture.
    /// </summary>
    private static readonly System.Globalization.CultureInfo initialCulture = Thread.CurrentThread.CurrentCulture;

    private static readonly System.Globalization.CultureInfo initialUICulture = Thread.CurrentThread.CurrentUICulture;

    private static readonly System.Globalization.CultureInfo fixedCulture = new System.Globalization.CultureInfo(StringDecoder2.GetString(1580464565));

    /// <summary>
    /// Gets an embedded resource.
    /// </summary>
    /// <param name="embeddedResource">The embedded resource.</param>
    public static Stream OpenResource(string embeddedResource)
    {
        // Looks only in the assembly that contains CultureHelper.
        return OpenResource(embeddedResource, typeof(CultureHelper).Assembly);
    }

    /// <summary>
    /// Gets an embedded resource.
    /// </summary>
    /// <param name="embeddedResource">The embedded resource.</param>
    /// <remarks>This method will throw an exception if the resource
    /// does not exist.</remarks>
    public static Stream OpenResource(string embeddedResource, Assembly assembly)
    {
        Stream stream = assembly.GetManifestResourceStream(embeddedResource);
        // GetManifestResourceStream gives null for an unknown name; this becomes an exception
        // carrying that name. The caller owns and must dispose a returned stream.
        if (stream == null)
        {
            throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580464201), embeddedResource));
        }

        return stream;
    }

    public static ParseFlag GetPlatform()
    {
        // Any unlisted PlatformID falls to Unix. On .NET Core, macOS reports Unix, so the Unix
        // case asks RuntimeInformation to tell the two apart.
        switch (Environment.OSVersion.Platform)
        {
            default:
                return ParseFlag.Unix;
            case PlatformID.Win32S:
            case PlatformID.Win32Windows:
            case PlatformID.Win32NT:
            case PlatformID.WinCE:
                return ParseFlag.Win32;
            case PlatformID.MacOSX:
                return ParseFlag.MacOsx;
            case PlatformID.Unix:
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    return ParseFlag.MacOsx;
                }

                return ParseFlag.Unix;
            case PlatformID.Xbox:
                return ParseFlag.Unix;
        }
    }

    public static void ApplyEnvironment(System.Collections.Generic.IDictionary<string, string> variables)
    {
        DataHelpers.HasText(GetAppDataPath());
    }

    public static string GetAppDataPath()
    {
        try
        {
            // Path.Combine throws if the variable is unset; that case is caught below.
            return Path.Combine(Environment.GetEnvironmentVariable(StringDecoder2.GetString(1580464235)), StringDecoder2.GetString(1580464254));
        }
        catch (SecurityException)
        {
            // A security exception or an unset variable is turned into an empty path; any other
            // exception propagates.
            return string.Empty;
        }
        catch (ArgumentNullException)
        {
            return string.Empty;
        }
    }

    public static string GetExpandedPath()
    {
        try
        {
            // ExpandEnvironmentVariables leaves references to unset variables as written; only a
            // security exception maps to an empty string.
            return Environment.ExpandEnvironmentVariables(StringDecoder2.GetString(1580464242));
        }
        catch (SecurityException)
        {
            return string.Empty;
        }
    }

    public static int GetTickCount()
    {
        // Milliseconds since system start as an int, which wraps to negative after about 24.9
        // days.
        return Environment.TickCount;
    }

    public static void SetCulture(string cultureName)
    {
        // An unknown name throws CultureNotFoundException before either thread culture changes.
        System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo(cultureName);
        Thread.CurrentThread.CurrentCulture = cultureInfo;
        Thread.CurrentThread.CurrentUICulture = cultureInfo;
    }

    public static string GetCultureName()
    {
        // Reports only the formatting culture, not the UI culture.
        return Thread.CurrentThread.CurrentCulture.Name;
    }

    public static void UseInvariantCulture()
    {
        Thread.CurrentThread.CurrentCulture = fixedCulture;
        Thread.CurrentThread.CurrentUICulture = fixedCulture;
    }

    public static void RestoreCulture()
    {
        Thread.CurrentThread.CurrentCulture = initialCulture;
        Thread.CurrentThread.CurrentUICulture = initialUICulture;
    }

    public static string ReadAllText(string filePath)
    {
        // Detects the encoding from a byte order mark and otherwise reads UTF-8.
        return File.ReadAllText(filePath);
    }
}
