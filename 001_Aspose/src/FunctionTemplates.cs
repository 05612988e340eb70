using System;

/// <summary>
/// Holds twenty shared one-byte arrays, each containing the tag number in its name, for values 3
/// through 22.
/// </summary>
internal sealed class FunctionTemplates
{
    /// <summary>
    /// readonly fixes only the array reference; any code writing into one of these arrays changes
    /// it for every other user, so callers must treat the contents as constant and copy before
    /// changing them.
    /// </summary>
    internal static readonly Byte[] Tag18 = new Byte[]	{	18	};
    internal static readonly Byte[] Tag19 = new Byte[]	{	19	};
    internal static readonly Byte[] Tag20 = new Byte[]	{	20	};
    internal static readonly Byte[] Tag21 = new Byte[]	{	21	};
    internal static readonly Byte[] Tag22 = new Byte[]	{	22	};
    internal static readonly Byte[] Tag3 = new Byte[]	{	3	};
    internal static readonly Byte[] Tag4 = new Byte[]	{	4	};
    internal static readonly Byte[] Tag5 = new Byte[]	{	5	};
    internal static readonly Byte[] Tag6 = new Byte[]	{	6	};
    internal static readonly Byte[] Tag7 = new Byte[]	{	7	};
    internal static readonly Byte[] Tag8 = new Byte[]	{	8	};
    internal static readonly Byte[] Tag9 = new Byte[]	{	9	};
    internal static readonly Byte[] Tag10 = new Byte[]	{	10	};
    internal static readonly Byte[] Tag11 = new Byte[]	{	11	};
    internal static readonly Byte[] Tag12 = new Byte[]	{	12	};
    internal static readonly Byte[] Tag13 = new Byte[]	{	13	};
    internal static readonly Byte[] Tag14 = new Byte[]	{	14	};
    internal static readonly Byte[] Tag15 = new Byte[]	{	15	};
    internal static readonly Byte[] Tag16 = new Byte[]	{	16	};
    internal static readonly Byte[] Tag17 = new Byte[]	{	17	};
}
