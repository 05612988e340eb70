/*
 * Restricts an Asn1Integer to 0 or 1, and the private constructor makes Disabled and Enabled the
 * only two instances.
 */
using System;

sealed class BinaryOption : Asn1Integer
{
    private BinaryOption(int c) : base(c)
    {
    }

    public static readonly BinaryOption Disabled = new BinaryOption(0);
    public static readonly BinaryOption Enabled = new BinaryOption(1);
    /// <summary>
    /// Any value other than 0 or 1, for example 2, throws ArgumentException with that value
    /// appended to the message.
    /// </summary>
    public static BinaryOption FromValue(int c)
    {
        if (c == 0)
        {
            return Disabled;
        }
        if (c == 1)
        {
            return Enabled;
        }
        throw new ArgumentException(StringTable.xjd(-301983178) + c.ToString(), StringTable.xjd(-301983208));
    }
}
