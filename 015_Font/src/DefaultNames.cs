/*
 * Returns a fixed string decoded by StringDecoder from a numeric key.
 */
using System.Text;

internal sealed class DefaultNames
{
    public static string GetDefaultName()
    {
        return StringDecoder.GetString(1905218528);
    }
}
