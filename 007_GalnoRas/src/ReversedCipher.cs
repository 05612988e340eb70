/*
 * A cipher variant whose three per-character key arrays mix the key's ASCII bytes, forward and
 * reversed, with CipherTables coefficients. Its character functions override the base ones.
 */
using System;
using System.Linq;
using System.Text;

sealed internal class ReversedCipher : CipherBase
{
    internal ReversedCipher(string key)
        : base(key)
    {
        byte[] desBytes = Encoding.ASCII.GetBytes(key);
        byte[] desBytesReverse = Encoding.ASCII.GetBytes(key);
        Array.Reverse(desBytesReverse, 0, desBytesReverse.Length);

        for (int i = 0; i < this.GetPrimaryKey().Length; i++)
        {
            this.GetPrimaryKey()[i] = (byte)(CipherTables.Coeffs[2, i] ^ desBytes[i]);
            // The sum is cast to byte, so only its low 8 bits are kept.
            this.GetSecondaryKey()[i] = (byte)(CipherTables.Coeffs[1, i] + desBytesReverse[i] - 50);
            this.GetTertiaryKey()[i] = (byte)(CipherTables.Coeffs[0, i] | (desBytes[i] & 51));
        }
    }

    internal override char XorChar(string s, int i)
    {
        // Addition binds tighter than XOR, so the key character plus 5 is XORed with the primary
        // byte.
        return (char)(this.GetPrimaryKey()[i] ^ s[i] + 5);
    }

    internal override char OrChar(string s, int i)
    {
        return (char)(this.GetSecondaryKey()[i] | CipherTables.Coeffs[1, i]);
    }

    internal override char ModChar(string s, int i)
    {
        char result = '0';
        if (i % 3 == 0)
        {
            // Subtraction binds tighter than OR, and unlike the base class this reads the tertiary
            // key.
            result = (char)(this.GetTertiaryKey()[i] | CipherTables.Coeffs[0, i] - 10);
        }
        else
        {
            result = (char)(this.GetTertiaryKey()[i] | CipherTables.Coeffs[1, i]);
        }
        return result;
    }

    internal override CipherBase CreateCipher(string key)
    {
        // Returns this subclass, so PayloadBuilder's table holds ReversedCipher instances.
        return new ReversedCipher(key);
    }
}
