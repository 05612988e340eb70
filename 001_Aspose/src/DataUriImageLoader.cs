/*
 * Turns an image source string into raw bytes for a LoadedResource. Text whose trimmed start
 * matches a fixed prefix is run through a case-insensitive pattern, and the pattern's named group
 * is base64-decoded; anything else is opened as a file and read whole.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

sealed class DataUriImageLoader : IResourceProvider
{
    public DataUriImageLoader()
    {
    }

    [BoolFlag(false)]
    private static byte[] ReadImageData(string source)
    {
        if (source.TrimStart(new char[]
        {
            ' ',
            '\t'
        }).StartsWith(StringTable.xjd(-301253508)))
        {
            Regex regex = new Regex(StringTable.xjd(-300942138), RegexOptions.IgnoreCase);
            Match match = regex.Match(source);
            if (match.Success)
            {
                return Convert.FromBase64String(match.Groups[StringTable.xjd(-301356396)].Value);
            }
        }
        // This path is also taken when the prefix matches but the pattern does not, so such text
        // is tried as a file path.
        Stream stream = StreamUtilities.OpenFile(source);
        if (stream == null)
        {
            return new byte[0];
        }
        return StreamUtilities.ReadStreamBytes(stream, true);
    }

    public LoadedResource LoadImage(object sender, MessageEventArgs args)
    {
        if (args.GetMessage() == null || args.GetMessage().Length == 0)
        {
            // A null or empty message gives a resource with a null array, while a file that cannot
            // be opened gives an empty one.
            return new LoadedResource((byte[])null);
        }
        return new LoadedResource(DataUriImageLoader.ReadImageData(args.GetMessage()));
    }
}
