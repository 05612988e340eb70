/*
 * Packs two 16-bit values into one int and splits them back apart. FormatVersion prints them as
 * high.low.
 */
using System.Text;

internal sealed class VersionHelper
{
    public static int HighWord(int size)
    {
        return (size >> (4 * 4)) & 65535;
    }
    public static int LowWord(int size)
    {
        return size & 65535;
    }
    public static int Combine(int width, int height)
    {
        // Each input is masked to 16 bits before packing. For example, Combine(1, 2) gives 65538,
        // which FormatVersion prints as "1.2".
        return ((width & 65535) << (4 * 4)) | (height & 65535);
    }
    public static string FormatVersion(int size)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(HighWord(size));
        sb.Append('.');
        sb.Append(LowWord(size));
        return sb.ToString();
    }
}
