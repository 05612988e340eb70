/// <summary>
/// Computes a running Adler-32 checksum over part of a byte array, starting from an earlier value.
/// The incoming value is split into two 16-bit sums. Bytes are added in blocks, and the two sums
/// are packed back together at the end.
/// </summary>
internal sealed class Adler32Checksum {
    internal long UpdateAdler(long adler, byte[] buffer, int offset, int length) {
        long s1;
        long s2;
        int count;
        long result;
        if ((buffer == null)) {
            // A null buffer returns 1, which is the Adler-32 starting value, and the incoming
            // adler is ignored.
            result = 1;
        }
        else {
            s1 = (adler & 65535);
            s2 = ((adler >> 16) & 65535);
            while ((length > 0)) {
                // Bytes are taken in blocks of at most 5552, the usual Adler-32 bound that keeps
                // s2 small between modulo reductions.
                count = ((length < 5552)) ? length : 5552;
                length = (length - count);
                // The unrolled loop and the tail loop below do the same step for each byte: s1
                // adds the unsigned byte, and s2 adds the new s1.
                while ((count >= 16)) {
                    s1 = (s1 + (buffer[offset++] & 255));
                    s2 = (s2 + s1);
                    s1 = (s1 + (buffer[offset++] & 255));
                    s2 = (s2 + s1);
                    s1 = (s1 + (buffer[offset++] & 255));
                    s2 = (s2 + s1);
                    s1 = (s1 + (buffer[offset++] & 255));
                    s2 = (s2 + s1);
                    s1 = (s1 + (buffer[offset++] & 255));
                    s2 = (s2 + s1);
                    s1 = (s1 + (buffer[offset++] & 255));
                    s2 = (s2 + s1);
                    s1 = (s1 + (buffer[offset++] & 255));
                    s2 = (s2 + s1);
                    s1 = (s1 + (buffer[offset++] & 255));
                    s2 = (s2 + s1);
                    s1 = (s1 + (buffer[offset++] & 255));
                    s2 = (s2 + s1);
                    s1 = (s1 + (buffer[offset++] & 255));
                    s2 = (s2 + s1);
                    s1 = (s1 + (buffer[offset++] & 255));
                    s2 = (s2 + s1);
                    s1 = (s1 + (buffer[offset++] & 255));
                    s2 = (s2 + s1);
                    s1 = (s1 + (buffer[offset++] & 255));
                    s2 = (s2 + s1);
                    s1 = (s1 + (buffer[offset++] & 255));
                    s2 = (s2 + s1);
                    s1 = (s1 + (buffer[offset++] & 255));
                    s2 = (s2 + s1);
                    s1 = (s1 + (buffer[offset++] & 255));
                    s2 = (s2 + s1);
                    count = (count - 16);
                }
                if ((count != 0))
                    do {
                        s1 = (s1 + (buffer[offset++] & 255));
                        s2 = (s2 + s1);
                    } while (((count = count - 1) != 0));
                // 65521 is the largest prime below 65536. Reducing once per block keeps both sums
                // under it.
                s1 = (s1 % 65521);
                s2 = (s2 % 65521);
            }
            // Example: adler 1 and the single byte 97 give s1 98 and s2 98, so the result is (98
            // << 16) | 98 = 6422626.
            result = ((s2 << 16) | s1);
        }
        return result;
    }
}
