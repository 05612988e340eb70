/// <summary>
/// Derives two byte tables from an ASCII key and the shared seed table, then overrides three
/// per-character operations of CharTransformer that read those tables.
/// </summary>
internal sealed class StringTransform : CharTransformer {
    internal StringTransform(string key) : base(key) {
        // The key must have at least as many ASCII bytes as each table has entries, or indexing
        // keyBytes throws.
        byte[] keyBytes = System.Text.Encoding.ASCII.GetBytes(key);
        for (int i = 0; i < Primary().Length; i++) {
            // Subtraction binds tighter than XOR, so 15 is taken from the key byte before it is
            // combined.
            Primary()[i] = (byte)(CipherConstants.seedTable[0, i] ^ keyBytes[i] - 15);
        }
        for (int j = 0; j < Secondary().Length; j++) {
            // Addition binds tighter than &, so the sum is masked with 204.
            Secondary()[j] = (byte)(CipherConstants.seedTable[1, j] + keyBytes[j] & 204);
        }
    }
    internal override char XorChar(string text, int index) {
        return (char)(Primary()[index] ^ text[index]);
    }
    internal override char OrChar(string text, int index) {
        return (char)(Secondary()[index] | CipherConstants.seedTable[1, index]);
    }
    internal override char SelectChar(string text, int index) {
        char result = '0';
        // Indices divisible by 3 use the XOR branch and all others the subtraction branch; in the
        // XOR branch, 50 is subtracted from the seed entry first.
        if (index % 3 == 0) {
            result = (char)(Secondary()[index] ^ CipherConstants.seedTable[1, index] - 50);
        } else {
            result = (char)(Secondary()[index] - CipherConstants.seedTable[1, index] + 61);
        }
        return result;
    }
    /// <summary>
    /// Builds a transformer of the same type for a different key.
    /// </summary>
    internal override CharTransformer CreateFor(string key) {
        return new StringTransform(key);
    }
}
