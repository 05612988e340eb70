/*
 * Caches the system's image encoders by format GUID once, in the static constructor, so
 * FindEncoder is a single lookup that returns null for any format without an encoder.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;

internal static class ImageCodecs {
    private static readonly IDictionary<System.Guid, ImageCodecInfo> encoders;

    static ImageCodecs() {
        encoders = new Dictionary<System.Guid, ImageCodecInfo>();
        ImageCodecInfo[] available = ImageCodecInfo.GetImageEncoders();
        for (int i = 0; i < available.Length; i++) {
            ImageCodecInfo codec = available[i];
            // A later encoder with a GUID already seen replaces the earlier one instead of making
            // Add throw.
            if (encoders.ContainsKey(codec.FormatID)) {
                encoders[codec.FormatID] = codec;
            } else {
                encoders.Add(codec.FormatID, codec);
            }
        }
    }

    public static ImageCodecInfo FindEncoder(ImageFormat format) {
        if (!encoders.ContainsKey(format.Guid)) {
            return null;
        }
        return encoders[format.Guid];
    }
}
