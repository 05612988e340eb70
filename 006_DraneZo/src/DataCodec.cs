/// <summary>
/// Wraps byte-array transforms. It offers two pass-through calls to hocw and hocx on an external
/// type, one over the whole array and one over a leading length. It also compresses through
/// CompressionStream4 and decompresses through CompressionStream4.DecompressBytes.
/// </summary>
internal static class DataCodec {

    public static byte[] TransformAll(byte[] toDecode) =>
        dje_zPRAKDPY696LS6VYXLBMJGBJZW9AGBENF5Z895RSZZFWV3EYQSD5PJ4X45CVQ_ejd.hocw(toDecode, 0, toDecode.Length, null);

    public static byte[] TransformPrefix(byte[] toDecode, int length) =>
        dje_zPRAKDPY696LS6VYXLBMJGBJZW9AGBENF5Z895RSZZFWV3EYQSD5PJ4X45CVQ_ejd.hocx(toDecode, 0, length, -1, -1, null);

    public static byte[] Compress(byte[] data) {
        using System.IO.MemoryStream bytes = new System.IO.MemoryStream();
        // The compression stream is disposed at the end of this block, before bytes.ToArray runs,
        // so any remaining output is written into the memory stream first.
        using (System.IO.Stream zlibStream = new CompressionStream4(bytes, CompressionLevel2.Compress, CompressionStrategy.BestCompression))
        {
            zlibStream.Write(data, 0, data.Length);
        }
        return bytes.ToArray();
    }

    public static byte[] Decompress(byte[] data) =>
        CompressionStream4.DecompressBytes(data);
}
