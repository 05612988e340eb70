/*
 * Derives three byte tables from an ASCII key by masking rows of a shared seed table, then maps
 * characters through them by key index.
 */
using System;

internal sealed class KeyedCharMap : CharTransformer {
    internal KeyedCharMap(string key) : base(key) {
        byte[] bKey = System.Text.Encoding.ASCII.GetBytes(key);
        byte[] bKeyReverse = System.Text.Encoding.ASCII.GetBytes(key);
        Array.Reverse(bKeyReverse, 0, bKeyReverse.Length);
        // The loop runs to Primary().Length, so the key needs at least that many ASCII bytes or
        // indexing throws.
        for (int i = 0; i < Primary().Length; i++) {
            Primary()[i] = (byte)(CipherConstants.seedTable[0, i] & bKey[i]);
            // Secondary is masked with the reversed key, while Primary and Tertiary use the key in
            // order.
            Secondary()[i] = (byte)(CipherConstants.seedTable[1, i] & bKeyReverse[i]);
            Tertiary()[i] = (byte)(CipherConstants.seedTable[2, i] & bKey[i]);
        }
    }

    internal override char XorChar(string encryptedMessage, Int32 keyIndex) {
        return (char)(Primary()[keyIndex] ^ encryptedMessage[keyIndex]);
    }

    internal override char OrChar(string message, int keyIndex) {
        return (char)(Secondary()[keyIndex] | CipherConstants.seedTable[1, keyIndex]);
    }

    internal override char SelectChar(string mesage, int KeyIndex) {
        char mixedChar = '0';
        // Indices divisible by three use seed row 0 and the rest use row 1, so index 3 uses row 0
        // and index 4 uses row 1.
        if (KeyIndex % 3 == 0) {
            mixedChar = (char)(Tertiary()[KeyIndex] | CipherConstants.seedTable[0, KeyIndex]);
        } else {
            mixedChar = (char)(Tertiary()[KeyIndex] | CipherConstants.seedTable[1, KeyIndex]);
        }
        return mixedChar;
    }

    internal override CharTransformer CreateFor(string arg) {
        return new KeyedCharMap(arg);
    }
}
