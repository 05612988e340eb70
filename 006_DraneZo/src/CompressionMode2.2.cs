/// <summary>
/// Two-way switch between compressing and decompressing, where Compress is 0 and Decompress is 1.
/// </summary>
internal enum CompressionMode2
    {
        Compress,
        Decompress
    }
