using System;
using System.Text;

/// <summary>
/// Helper for parsing and formatting GUIDs.
/// </summary>
internal sealed class Base64Helper2
{
    /// <summary>
    /// Stateless helper; every member is static, so the instance is never used.
    /// </summary>
    public Base64Helper2()
    {
    }

    // Returns the GUID by string.

    internal static Guid ParseGuid(string c)
    {
        // Remove the first and the last character
        return new Guid(c.Substring(1, c.Length - 2));
    }

    internal static string FormatGuidBytes(Byte[] c)
    {
        // new Guid(byte[]) needs exactly 16 bytes and reads the first three groups little-endian.
        Guid e = new Guid(c);
        return StringTable.xjd(-301353930) + e.ToString().ToUpper() + StringTable.xjd(-301353898);
    }

    public static string FormatGuidBraced(Guid c)
    {
        return StringTable.xjd(-301353930) + c.ToString().ToUpper() + StringTable.xjd(-301353898);
    }

    public static string FormatGuid(Guid c)
    {
        // ToString() yields 32 hex digits in hyphenated groups, without braces.
        return c.ToString().ToUpper();
    }

}


/// <summary>
/// Record holding a Unicode string.
/// </summary>
internal sealed class StringRecord11 : TaggedBlock
{

    /// <summary>
    /// Creates the record
    /// </summary>
    internal StringRecord11()
    {
        this.SetTag((short) 2136);
    }

    /// <summary>
    /// Writes the string into the record data
    /// </summary>
    /// <param name="c">The string to write</param>
    [BoolFlagAttribute(true)]
    internal void WriteString(string c)
    {
        // Eight header bytes precede the text, two bytes per char: "abc" needs 8 + 6 = 14.
        this.SetSize((short) (8 + c.Length*2));
        this.Data = new byte[this.GetSize()];
        this.Data[0] = (byte) 0x58;
        this.Data[1] = (byte) 0x08;
        this.Data[2] = (byte) 0x12;
        // Length
        this.Data[6] = (byte) c.Length;
        // 1 = Unicode format
        this.Data[7] = (byte) 0x01;
        // Text
        Byte[] name = Encoding.Unicode.GetBytes(c);
        // Encoding.Unicode writes two bytes per char, so the copy fills exactly the tail reserved
        // above.
        Array.Copy(name, 0, this.Data, 8, name.Length);
    }
}
