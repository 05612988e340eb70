/*
 * Provides helpers for random values, hex conversion and hashing. Random bytes come from a new
 * RandomNumberGenerator on each call. FromHex and ToHex convert between bytes and two-digit hex
 * text, and HashBoolCube hashes a cube's flattened contents with SHA-1 through ToHex.
 */
using System;
using System.Text;
using System.Security.Cryptography;

internal static class CryptoHelpers
{
    /// <summary>
    /// Indexed by the uppercased character minus '0' (48): digits map to 0-9, 'A' to 'F' (indices
    /// 17 to 22) map to 10-15, and the characters between them map to 0.
    /// </summary>
    private static readonly int[] hexValues = new int[23]
    {
        0, 1, 2, 3, 4, 5, 6, 7, 8, 9,
        0, 0, 0, 0, 0, 0, 0, 10, 11, 12,
        13, 14, 15
    };

    internal static ulong NextUInt64()
    {
        byte[] array = new byte[8];
        using (RandomNumberGenerator randomNumberGenerator = RandomNumberGenerator.Create())
        {
            randomNumberGenerator.GetBytes(array);
        }
        return BitConverter.ToUInt64(array, 0);
    }

    internal static string RandomLetters(byte length)
    {
        StringBuilder stringBuilder = new StringBuilder(length);
        byte[] array = new byte[length];
        using (RandomNumberGenerator randomNumberGenerator = RandomNumberGenerator.Create())
        {
            randomNumberGenerator.GetBytes(array);
        }
        for (int i = 0; i < length; i++)
        {
            // Each random byte is reduced mod 26 to pick a character of the looked-up string; for
            // example, byte 200 picks index 18.
            stringBuilder.Append(StringTable.alfo(-1310313141)[array[i] % 26]);
        }
        return stringBuilder.ToString();
    }

    internal static byte[] FromHex(string hex)
    {
        byte[] array = new byte[hex.Length / 2];
        int index = 0;
        int position = 0;
        while (position < hex.Length)
        {
            // Each pair gives a high nibble then a low one; for example, "3f" gives 3 << 4 | 15 =
            // 63. An odd length throws IndexOutOfRangeException at the last character, as does any
            // character below '0' or above 'F'.
            array[index] = (byte)(hexValues[char.ToUpper(hex[position]) - 48] << 4 | hexValues[char.ToUpper(hex[position + 1]) - 48]);
            position += 2;
            index++;
        }
        return array;
    }

    internal static string ToHex(byte[] bytes)
    {
        return BitConverter.ToString(bytes).Replace(StringTable.alfo(-1309876787), string.Empty).ToLower();
    }

    /// <summary>
    /// Bits are emitted with k varying fastest, so a 1x1x2 cube holding true, false hashes the text
    /// "10".
    /// </summary>
    internal static string HashBoolCube(BoolCube cube)
    {
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < cube.dfyh; i++)
        {
            for (int j = 0; j < cube.dfyi; j++)
            {
                for (int k = 0; k < cube.dfyj; k++)
                {
                    stringBuilder.Append(cube[i, j, k] ? '1' : '0');
                }
            }
        }
        string value = stringBuilder.ToString();
        using (SHA1 sha1 = SHA1.Create())
            return ToHex(sha1.ComputeHash(Encoding.UTF8.GetBytes(value)));
    }
}
