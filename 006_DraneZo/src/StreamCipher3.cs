internal sealed partial class StreamCipher3 {
    private int state;
    public StreamCipher3(StreamCipher3.CipherVariant variant) {
        switch (variant) {
            case CipherVariant.Eexec:
                // With this start, the first mask is 55665 >> 8 = 217.
                state = 55665;
                break;
            case CipherVariant.CharString:
                state = 4330;
                break;
        }
    }

    public byte Encrypt(byte value) {
        byte mask = (byte)(state >> 8);
        byte result = (byte)(value ^ mask);
        // Both Encrypt and Decrypt feed the plaintext byte into this update, so Decrypt undoes
        // Encrypt when both start from the same variant. The 16-bit mask keeps the result right
        // even when the product overflows int.
        state = (value + state) * 52845 + 22719 & 65535;
        return result;
    }

    public byte Decrypt(byte value) {
        byte mask = (byte)(state >> 8);
        byte result = (byte)(value ^ mask);
        state = (result + state) * 52845 + 22719 & 65535;
        return result;
    }
}
