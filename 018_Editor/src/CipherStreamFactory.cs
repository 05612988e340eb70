/*
 * Wraps an input stream in a CipherStream whose key comes from the password bytes followed by the
 * Base64-decoded CFSKey bytes, and shares one static entry cache among all streams it creates.
 */
using System;

internal static class CipherStreamFactory {
    private static readonly PublicKey publicExponent = PublicKey.dwi(65537ul);
    private static readonly EntryCache entryCache = new EntryCache();

    public static System.IO.Stream CreateStream(System.IO.Stream input, byte[] password, string CFSKey) {
        // Throws FormatException if CFSKey is not valid Base64.
        var cfskeyData = Convert.FromBase64String(CFSKey);
        // The password comes first and the key data after it, so a 4-byte password and 16 key
        // bytes give a 20-byte buffer.
        byte[] rawBytes = new byte[password.Length + cfskeyData.Length];
        Buffer.BlockCopy(password, 0, rawBytes, 0, password.Length);
        Buffer.BlockCopy(cfskeyData, 0, rawBytes, password.Length, cfskeyData.Length);

        BufferedReader reader;
        PublicKey cfsEncryptionKey = new PublicKey(1, rawBytes);

        SelectorScope cfsParam = new SelectorScope(false, cfsEncryptionKey, publicExponent);

        reader = new BufferedReader(new DisposableWrapper(false, cfsParam, false));

        RenderSettings settings = new RenderSettings();
        settings.MaxValue(reader.OutputSize);
        return new CipherStream(new StreamAdapter(input, reader), settings, entryCache, false);
    }
}
