/*
 * Builds three masked copies of a text's ASCII bytes. The primary buffer keeps only bits set in
 * both the text and mask row 0. The secondary buffer XORs the reversed text with row 1. The
 * tertiary buffer ORs the text with row 2.
 */
using System;
using System.Text;

internal sealed class ByteMixer : EncodedTextBase {
    internal ByteMixer(string text) : base(text) {
        byte[] bytes = Encoding.ASCII.GetBytes(text);
        byte[] reversed = Encoding.ASCII.GetBytes(text);
        Array.Reverse(reversed, 0, reversed.Length);
        for (int index = 0; index < GetPrimaryBuffer().Length; index++) {
            GetPrimaryBuffer()[index] = (byte)(CipherTables.Masks[0, index] & bytes[index]);
            GetSecondaryBuffer()[index] = (byte)(CipherTables.Masks[1, index] ^ reversed[index]);
            GetTertiaryBuffer()[index] = (byte)(CipherTables.Masks[2, index] | bytes[index]);
        }
    }
}
