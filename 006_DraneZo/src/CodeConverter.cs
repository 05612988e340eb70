using System;
using System.Text;

internal sealed class CodeConverter
{
    private static int[] codes = { 1, 254 };

    /// <summary>
    /// The enum value indexes the table directly, so a mode outside 0..1 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static int GetCode(ChannelMode mode)
    {
        return codes[(int)mode];
    }

    /// <summary>
    /// Reverse of GetCode; any code other than the two known ones throws NotSupportedException.
    /// </summary>
    public static ChannelMode FromCode(int code)
    {
        if (code == GetCode(ChannelMode.NULL))
        {
            return ChannelMode.NULL;
        }

        if (code == GetCode(ChannelMode.UTF8))
        {
            return ChannelMode.UTF8;
        }

        throw new System.NotSupportedException(StringDecoder2.GetString(1581188284) + code.ToString());
    }
}
