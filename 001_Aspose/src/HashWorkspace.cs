/// <summary>
/// Allocates scratch buffers sized from a CipherParams once, up front. These are a digest of the
/// fixed CipherParams.ajyu length, a bitmap sized by BitHelper.BytesForBits for c.ajzt * 2 bits,
/// and one LayerBuffers per c.ajzt. Each layer owns separate byte and uint arrays, so layers never
/// share storage.
/// </summary>
internal sealed class HashWorkspace {
    internal readonly byte[] bitmap;
    internal readonly byte[] digest;
    internal readonly HashWorkspace.LayerBuffers[] layers;
    internal HashWorkspace(CipherParams c) : base() {
        digest = new byte[CipherParams.ajyu];
        bitmap = new byte[BitHelper.BytesForBits(c.ajzt * 2)];
        layers = new HashWorkspace.LayerBuffers[c.ajzt];
        for (int e = 0; e < layers.Length; e++) {
            layers[e] = new HashWorkspace.LayerBuffers(c);
        }
    }
    internal sealed class LayerBuffers {
        internal readonly byte[] leftBuffer;
        internal readonly byte[] rightBuffer;
        internal readonly uint[] words;
        internal readonly byte[] chainBuffer;
        internal readonly byte[] hashBuffer;
        internal readonly byte[] extraBuffer;
        internal LayerBuffers(CipherParams c) : base() {
            leftBuffer = new byte[c.ajzw];
            rightBuffer = new byte[c.ajzw];
            words = new uint[c.ajzp];
            chainBuffer = new byte[c.ajzq];
            hashBuffer = new byte[c.ajzx];
            // extraBuffer stays null when c.ajzs is zero or negative, so users must check it
            // before use.
            if (c.ajzs > 0) {
                extraBuffer = new byte[c.ajzs];
                return;
            }
            extraBuffer = null;
        }
    }
}
