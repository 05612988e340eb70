internal sealed partial class ImageSnapshot : ImageBase {
    private byte[] data;

    /// <summary>
    /// Copies the whole stream from position 0 into an owned byte array in 16384-byte chunks, then
    /// disposes the stream, so the caller must not use it afterwards.
    /// </summary>
    internal ImageSnapshot(string name, System.Drawing.Image image, System.IO.Stream stream) :
        this(name, image.Size, (System.Drawing.Imaging.ImageFlags)image.Flags, image.HorizontalResolution,
            image.VerticalResolution) {
        // Rewinding means bytes already consumed by the caller are still captured; the stream must
        // support seeking.
        stream.Position = 0;

        byte[] array = new byte[16384];

        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream()) {
            for (int i; (i = stream.Read(array, 0, array.Length)) > 0;) {
                memoryStream.Write(array, 0, i);
            }

            data = memoryStream.ToArray();
        }

        stream.Dispose();
    }

    internal byte[] GetBytes() {
        return data;
    }

    internal ImageSnapshot Clone() {
        ImageSnapshot result = new ImageSnapshot(GetName(), GetDimensions(), GetHorizontalResolution(), GetVerticalResolution());

        // The clone shares the same byte array rather than a copy, so a change through either
        // GetBytes result shows in both.
        result.data = data;

        return result;
    }
}
