/*
 * Static lookup from numeric error codes to message text resolved from the shared string table. It
 * returns null for codes it does not know.
 */
using System.Linq;
using DraneZo.Tagged;
using System.Runtime.CompilerServices;
using System.Windows.Ink;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using System.Collections.Generic;

internal sealed class ErrorMessageTable
{
    private static Dictionary<int, string> messages;
    /// <summary>
    /// The static constructor fills the dictionary once before first use. Dictionary.Add throws on
    /// a repeated key, so every code added here must be distinct.
    /// </summary>
    static ErrorMessageTable()
    {
        messages = new Dictionary<int, string>();
        messages.Add(0, StringTable5.Lookup(-844191884));
        messages.Add(3, StringTable5.Lookup(-844734803));
        messages.Add(4, StringTable5.Lookup(-844999423));
        messages.Add(5, StringTable5.Lookup(-844735122));
        messages.Add(52, StringTable5.Lookup(-844191998));
        messages.Add(4362, StringTable5.Lookup(-844191980));
        messages.Add(4168, StringTable5.Lookup(-844191963));
        messages.Add(16602, StringTable5.Lookup(-844734844));
        messages.Add(4113, StringTable5.Lookup(-844191951));
        messages.Add(4101, StringTable5.Lookup(-844191806));
        messages.Add(4140, StringTable5.Lookup(-844191789));
        messages.Add(4116, StringTable5.Lookup(-844191773));
        // Several codes share one message lookup: 3 and 4099, 5 and 16901, and 52 and 4148.
        // Changing one lookup id changes the text for both codes.
        messages.Add(4099, StringTable5.Lookup(-844734803));
        messages.Add(4197, StringTable5.Lookup(-844191755));
        messages.Add(48, StringTable5.Lookup(-844191858));
        messages.Add(4102, StringTable5.Lookup(-844194159));
        messages.Add(4297, StringTable5.Lookup(-844191833));
        messages.Add(16901, StringTable5.Lookup(-844735122));
        messages.Add(16686, StringTable5.Lookup(-844727656));
        messages.Add(4148, StringTable5.Lookup(-844191998));
        messages.Add(31402, StringTable5.Lookup(-844769608));
    }
    /// <summary>
    /// The ContainsKey check turns an unknown code into null instead of a KeyNotFoundException, so
    /// callers must handle null.
    /// </summary>
    public static string GetMessage(int key)
    {
        if (messages.ContainsKey(key)) {
            return messages[key];
        }
        return null;
    }
}
