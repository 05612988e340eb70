using System;
using System.IO;

/// <summary>
/// Obfuscates font data with a key taken from the GUID in the part name.
/// </summary>
sealed class FontObfuscator
{
    public FontObfuscator() { }

    /// <summary>
    /// Obfuscates the font data using the GUID contained in the part name.
    /// </summary>
    /// <param name="file">The font whose data is to be obfuscated.</param>
    /// <param name="password">The part name holding the GUID key.</param>
    /// <returns>Returns the part holding the obfuscated data.</returns>
    public static PackagePart2 ObfuscateFont(CharacterMap file, string password)
    {
        byte[] passwordByte;

        //Create Memory Stream for the font data
        MemoryStream ms = new MemoryStream();
        try
        {
            //Save the font in memory
            file.baak(ms, true, false);

            //Get the data
            passwordByte = StreamUtilities.ReadStreamBytes(ms, false);
        }
        finally
        {
            ms.Dispose();
        }

        //Now obfuscate it
        return CreatePart(passwordByte, password);
    }

    /// <summary>
    /// Obfuscates the data and stores it in a new part.
    /// </summary>
    /// <param name="byteArr">The font data.</param>
    /// <param name="password">The part name holding the GUID key.</param>
    /// <returns>Returns the part holding the obfuscated data.</returns>
    private static PackagePart2 CreatePart(byte[] byteArr, string password)
    {
        //Get the obfuscated data
        byteArr = XorWithKey(byteArr, password);

        //Initialize the part
        PackagePart2 zipFolder = new PackagePart2(password, "xl/workbook.bin");

        //Transfer data from byte Array to the part
        zipFolder.GetBuffer().Write(byteArr, 0, byteArr.Length);

        //Return the part.
        return zipFolder;
    }

    /// <summary>
    /// XORs the first 32 bytes of the data with the key bytes in reverse order.
    /// </summary>
    /// <param name="assic">The byte array to be obfuscated.</param>
    /// <param name="password">The part name holding the GUID key.</param>
    /// <returns>returns the obfuscated data</returns>
    private static byte[] XorWithKey(byte[] assic, string password)
    {
        byte[] assicPassword = GetKeyBytes(password);

        // Only the first 32 bytes are changed, so the data must be at least that long. The key is
        // used from its last byte backwards: byte 0 uses key[15] and byte 16 uses key[15] again.
        for (int position = 0; position < 32; position++)
        {
            // For example, with a 16-byte key, position 3 maps to index 12.
            int index = assicPassword.Length - position % assicPassword.Length - 1;

            assic[position] ^= assicPassword[index];
        }
        return assic;
    }

    #region Creates the key

    /// <summary>
    /// Creates the key bytes from the GUID in the file name
    /// </summary>
    /// <param name="password">The part name holding the GUID</param>
    /// <returns>The key bytes</returns>
    private static byte[] GetKeyBytes(string password)
    {
        //Get the file name, which is a GUID
        string fileName = Path.GetFileNameWithoutExtension(password);

        // The file name without extension must parse as a GUID, or the Guid constructor throws
        // FormatException.
        System.Guid key = new System.Guid(fileName);

        //Converts the GUID to its digits
        string keyString = key.ToString("N");

        //Now we need to convert it to an array one byte at a time
        byte[] assic = new byte[16];

        for (int position = 0; position < assic.Length; position++)
        {
            assic[position] = (byte)NumberFormatter.apeg(
                keyString.Substring(position * 2, 2));
        }

        return assic;
    }

    #endregion
}
