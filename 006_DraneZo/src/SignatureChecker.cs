/*
 * Compares the leading bytes of a FrameEncoder's input buffer with its target's data. It returns
 * an int array the length of the buffer, holding those leading bytes. A mismatch calls
 * RuntimeFlags.SetThreadDepth(150), and after a readable buffer is scanned, tracing is switched
 * off through RuntimeFlags.
 */
using System.Linq;

internal sealed class SignatureChecker {
    private FrameEncoder source;

    internal SignatureChecker(FrameEncoder source) {
        this.source = source;
    }

    internal int[] ComparePrefix(uint first, uint second) {
        int[] result = new int[(int)source.GetInputBuffer().Length];
        if (result.Length > 0) {
            // Element 0 starts as first + second, wrapped to uint and cast to int. When the buffer
            // is readable, the loop below overwrites it with the first byte.
            result[0] = (int)(first + second);
        }
        if (source.GetInputBuffer().Length > 0L) {
            if (source.GetInputBuffer().CanRead) {
                // Only half the length plus one is compared and copied: a 10-byte buffer gives
                // 10/2+1 = 6, so bytes 0 to 5, and the rest of the result stays zero.
                int count = (int)source.GetInputBuffer().Length / 2 + 1;
                byte[] bytes = source.GetInputBuffer().ToArray();
                for (int i = 0; i < count; i++) {
                    if (bytes[i] != (byte)source.GetTarget().GetData()[i]) {
                        RuntimeFlags.SetThreadDepth(150);
                    }
                    result[i] = bytes[i];
                }
                RuntimeFlags.SetTraceEnabled(false);
            }
        }
        return result;
    }

    internal FrameEncoder GetSource() {
        return source;
    }

    internal void SetSource(FrameEncoder value) {
        source = value;
    }
}
