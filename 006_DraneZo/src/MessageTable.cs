/*
 * Holds nine strings indexed by FieldKind. Eight are decoded by StringDecoder2, and the last is
 * built from a two-byte array through Encoding.Default.
 */
using System.Text;

internal sealed class MessageTable {
    public static string[] Messages = new string[9] {
        StringDecoder2.GetString(1580393611), StringDecoder2.GetString(1581187878), StringDecoder2.GetString(1580352108), StringDecoder2.GetString(1581187897), StringDecoder2.GetString(1581187888), StringDecoder2.GetString(1581188043), StringDecoder2.GetString(1581188034), StringDecoder2.GetString(1581187888), Encoding.Default.GetString(new byte[2] {
            byte.MaxValue,
            byte.MaxValue
        })
    };

    /// <summary>
    /// The kind is cast to int as the array index, so any value outside 0 to 8 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static string GetMessage(FieldKind kind) {
        return Messages[(int)kind];
    }
}
