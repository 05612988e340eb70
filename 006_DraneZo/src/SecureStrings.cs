/*
 * Groups stateless static helpers: converting between plain strings and SecureString, drawing
 * random integers from a cryptographic generator, and checking paths for parent-directory
 * segments. ToPlainString zeroes and frees the unmanaged copy it makes, even when reading it
 * fails.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.IO;

internal static class SecureStrings
{

    /// <summary>
    /// Creates a secure string
    /// </summary>
    /// <param name="plainString">Source string</param>
    public static SecureString ToSecureString(string plainString)
    {
        // Return new secure string
        System.Security.SecureString secureString = new System.Security.SecureString();
        // A null argument throws here, and an empty string yields an empty SecureString.
        if (plainString.Length > 0)
        {
            foreach (var c in plainString.ToCharArray())
                secureString.AppendChar(c);
        }
        return secureString;
    }

    /// <summary>
    /// Converts a SecureString to a string
    /// </summary>
    /// <param name="pass">Original SecureString</param>
    public static string ToPlainString(SecureString pass)
    {
        string result;

        IntPtr valuePtr = IntPtr.Zero;
        try
        {
            // The unmanaged buffer is zeroed and freed in finally, so the plain text survives only
            // in the returned string.
            valuePtr = Marshal.SecureStringToGlobalAllocUnicode(pass);
            result = Marshal.PtrToStringUni(valuePtr);
        }
        finally
        {
            Marshal.ZeroFreeGlobalAllocUnicode(valuePtr);
        }

        return result;
    }

    public static int NextInt(int from, int to)
    {
        if (from > to)
        {
            throw new ArgumentException("FromTo range invalid. First must be less then second.");
        }

        byte[] randNum = new byte[4];
        using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            rng.GetBytes(randNum);
        // The four bytes divided by UInt32.MaxValue give a fraction from 0 to 1 inclusive; from 0,
        // to 10 and a fraction of 0.5 give 5. The value to is reached only when every bit is set,
        // and from equal to to always returns from.
        double nextNum = (double)BitConverter.ToUInt32(randNum, 0) / UInt32.MaxValue;
        int value = from + (int)(nextNum * (to - from));
        return value;
    }
    /// <summary>
    /// Same mapping, but with a generator owned by the caller, which this method does not dispose.
    /// </summary>
    public static int NextInt(RNGCryptoServiceProvider r, int from, int to)
    {
        if (from > to)
        {
            throw new ArgumentException("FromTo range invalid. First must be less then second.");
        }

        byte[] randNum = new byte[4];
        r.GetBytes(randNum);
        double nextNum = (double)BitConverter.ToUInt32(randNum, 0) / UInt32.MaxValue;
        int value = from + (int)(nextNum * (to - from));
        return value;
    }



    /// <summary>
    /// check for directory traversal path injection attack
    /// </summary>
    public static string ValidatePath(string path)
    {
        if (string.IsNullOrEmpty(path))
            throw new ArgumentNullException();

        //check for % injection
        if ((path.Contains("%")))
        {
            // Every % becomes %25 and unescaping turns it back, so an escape such as %2e stays as
            // literal text instead of decoding to a dot.
            path = path.Replace("%", "%25");
            path = System.Uri.UnescapeDataString(path);
        }
        // Segments are checked for .. only when the fully resolved local form, with trailing
        // separators trimmed, differs from the input. new Uri throws on a relative path.
        if (Path.GetFullPath((new Uri(path)).LocalPath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) != path)
        {
            if (Array.IndexOf(path.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), "..") > -1)
                throw new FileNotFoundException("The given path isn't correct.");
        }

        // Returns the input string, not the resolved full path.
        return path;
    }
}
