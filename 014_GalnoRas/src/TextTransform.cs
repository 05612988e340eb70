/*
 * Derives three byte buffers from an ASCII key and the MAGIC1 table in the constructor, then
 * answers per-character lookups from them. Create lets the base build a new instance for another
 * key.
 */
using System;
using System.Text;

sealed class TextTransform : TextCodecBase {
	/// <summary>
	/// Initializes a new <see cref="TextTransform">TextTransform</see> instance.
	/// </summary>
	/// <param name="key">cipher key (a-la ASCII)</param>
	internal TextTransform(string key) : base(key) {
        byte[] keyBytes = Encoding.ASCII.GetBytes(key);
        byte[] reversedBytes = Encoding.ASCII.GetBytes(key);
        Array.Reverse(reversedBytes, 0, reversedBytes.Length);
        // All three buffers are filled at the same index, bounded by the start buffer's length, so
        // the key and the other two buffers need at least that many bytes or an
        // IndexOutOfRangeException follows. The divisions are integer: a key byte of 65
        // contributes 32, 21 and 16.
        for (int i = 0; i < this.GetStartBuffer().Length; i++) {
            this.GetStartBuffer()[i] = (byte) (ArchiveConstants.MAGIC1[0, i] + keyBytes[i] / 2);
            this.GetValueBuffer()[i] = (byte) (ArchiveConstants.MAGIC1[1, i] | reversedBytes[i] / 3);
            this.GetEndBuffer()[i] = (byte) (ArchiveConstants.MAGIC1[2, i] | keyBytes[i] / 4);
        }
    }

    internal override char XorChar(string value, int index) {
        return (char) (this.GetStartBuffer()[index] ^ value[index]);
    }

    internal override char OrChar(string value, int index) {
        return (char) (this.GetValueBuffer()[index] | ((ArchiveConstants.MAGIC1[1, index])) - 15);
    }

    internal override char MixChar(string value, int index) {
        char c = '0';
        // Indexes divisible by 3, such as 0, 3 and 6, take the multiply branch, and all other
        // indexes take the OR branch.
        if (index % 3 == 0) {
            c = (char) (this.GetEndBuffer()[index] * ArchiveConstants.MAGIC1[0, index] / 2);
        }
        else {
            c = (char) (this.GetEndBuffer()[index] | ((ArchiveConstants.MAGIC1[1, index]) / 3));
        }
        return c;
    }

    internal override TextCodecBase Create(string s) {
        return new TextTransform(s);
    }
}
