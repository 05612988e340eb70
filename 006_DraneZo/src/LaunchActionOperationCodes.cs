/*
 * Maps LaunchActionOperation Open and Print to decoded names and back again.
 */
using System;
using DraneZo.Annotations;

internal sealed class LaunchActionOperationCodes
{
    /// <summary>
    /// Any operation other than Open or Print throws.
    /// </summary>
    public static string GetLaunchActionName(LaunchActionOperation operation)
    {
        if (operation == LaunchActionOperation.Open)
        {
            return StringDecoder2.DecodeString(1581205600);
        }
        if (operation == LaunchActionOperation.Print)
        {
            return StringDecoder2.DecodeString(1581205619);
        }
        throw new NotSupportedException(StringDecoder2.DecodeString(1581219492));
    }

    /// <summary>
    /// Unknown names, including null, parse as Open instead of throwing, unlike the lookup in the
    /// other direction.
    /// </summary>
    public static LaunchActionOperation ParseLaunchActionOperation(string name)
    {
        if (name == StringDecoder2.DecodeString(1581205600))
        {
            return LaunchActionOperation.Open;
        }
        if (name == StringDecoder2.DecodeString(1581205619))
        {
            return LaunchActionOperation.Print;
        }
        return LaunchActionOperation.Open;
    }
}
