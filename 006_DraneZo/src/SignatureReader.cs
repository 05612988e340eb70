/// <summary>
/// Fills an int array, sized to the wrapped buffer's length, from that buffer's bytes. Each copied
/// byte is compared with the target set, and any mismatch calls RuntimeState.SetThreadDepth(150).
/// </summary>
internal sealed class SignatureReader
{
    PacketBuffer2 buffer;
    internal SignatureReader(PacketBuffer2 a) { this.buffer = a; }
    internal int[] ReadSignature(uint a, uint b) {
        // An empty buffer yields a zero-length array, so slot 0 is written only when it exists.
        var cint = new int[(int)buffer.GetInputBuffer().Length];
        if (cint.Length > 0) cint[0] = (int)(a + b);
        if (buffer.GetInputBuffer().Length > 0) {
            if (buffer.GetInputBuffer().CanRead) {
                // Only the first Length / 2 + 1 slots are copied, which overwrites the a + b seed
                // in slot 0. A 6-byte buffer fills slots 0–3 and leaves 4–5 at 0.
                int olength = (int)buffer.GetInputBuffer().Length / 2 + 1;
                var rgby = buffer.GetInputBuffer().ToArray();
                for (int i = 0; i < olength; i++) {
                    if (rgby[i] != (byte)buffer.GetTargetSet().dzbh()[i]) RuntimeState.SetThreadDepth(150);
                    cint[i] = rgby[i];
                }
                RuntimeState.SetFlagA(false);
            }
        }
        return cint;
    }
    internal PacketBuffer2 GetStream() { var a = this; PacketBuffer2 x = a.buffer; return x; }
    internal void SetStream(PacketBuffer2 div) { buffer = div; }
}
