using System;
using System.Text;

/// <summary>
/// Base class for encoding library specific algorithm code.
/// </summary>
internal class CipherBase
{
    int _stringLength;
    int _paddingLength;
    byte[] _charFirstCoefficient;
    byte[] _charSecondCoefficient;
    byte[] _charThirdCoefficient;

    /// <summary>
    /// Only the ASCII length of des is used: the three key arrays get that length and stay zeroed
    /// until a subclass fills them. Every index i used later must be below it.
    /// </summary>
    internal CipherBase(string des)
    {
        byte[] desBytes = Encoding.ASCII.GetBytes(des);
        this._charFirstCoefficient = new byte[desBytes.Length];
        this._charSecondCoefficient = new byte[desBytes.Length];
        this._charThirdCoefficient = new byte[desBytes.Length];
        this._stringLength = 0;
        this._paddingLength = 0;
    }

    /// <summary>
    /// Gets the length of the string.
    /// </summary>
    internal int GetLength()
    {
        return _stringLength;
    }

    /// <summary>
    /// Sets the length of the string.
    /// </summary>
    internal void SetLength(int value)
    {
        _stringLength = value;
    }

    /// <summary>
    /// Gets the length of the padding.
    /// </summary>
    internal int GetBlockSize()
    {
        return _paddingLength;
    }

    /// <summary>
    /// Sets the length of the padding.
    /// </summary>
    internal void SetBlockSize(int value)
    {
        _paddingLength = value;
    }

    /// <summary>
    /// Gets the first character coefficient.
    /// </summary>
    internal byte[] GetPrimaryKey()
    {
        return _charFirstCoefficient;
    }

    /// <summary>
    /// Sets the first character coefficient.
    /// </summary>
    internal void SetPrimaryKey(byte[] value)
    {
        _charFirstCoefficient = value;
    }

    /// <summary>
    /// Gets the second character coefficient.
    /// </summary>
    internal byte[] GetSecondaryKey()
    {
        return _charSecondCoefficient;
    }

    /// <summary>
    /// Sets the second character coefficient.
    /// </summary>
    internal void SetSecondaryKey(byte[] value)
    {
        _charSecondCoefficient = value;
    }

    /// <summary>
    /// Gets the third character coefficient.
    /// </summary>
    internal byte[] GetTertiaryKey()
    {
        return _charThirdCoefficient;
    }

    /// <summary>
    /// Sets the third character coefficient.
    /// </summary>
    internal void SetTertiaryKey(byte[] value)
    {
        _charThirdCoefficient = value;
    }

    /// <summary>
    /// Returns first coefficient of a character.
    /// </summary>
    /// <param name="s">The coefficient string.</param>
    /// <param name="i">The character index in the string.</param>
    /// <returns>Returns first coefficient of a character.</returns>
    internal virtual char XorChar(string s, int i)
    {
        // i must be valid both in s and in the key arrays, else IndexOutOfRangeException.
        return (char)(this.GetPrimaryKey()[i] ^ s[i]);
    }

    /// <summary>
    /// Returns second coefficient of a character.
    /// </summary>
    /// <param name="s">The coefficient string.</param>
    /// <param name="i">The character index in the string.</param>
    /// <returns>Returns second coefficient of a character.</returns>
    internal virtual char OrChar(string s, int i)
    {
        // s is not read; the result depends only on the secondary key and row 0 of the coefficient
        // table.
        return (char)(this.GetSecondaryKey()[i] | CipherTables.Coeffs[0, i]);
    }

    /// <summary>
    /// Returns third coefficient of a character.
    /// </summary>
    /// <param name="s">The coefficient string.</param>
    /// <param name="i">The character index in the string.</param>
    /// <returns>Returns third coefficient of a character.</returns>
    internal virtual char ModChar(string s, int i)
    {
        char result = '0';
        // Indices 0, 3, 6 and so on use table row 1; all others use row 0.
        if (i % 3 == 0)
        {
            result = (char)(this.GetSecondaryKey()[i] | CipherTables.Coeffs[1, i]);
        }
        else
        {
            result = (char)(this.GetSecondaryKey()[i] | CipherTables.Coeffs[0, i]);
        }
        return result;
    }

    /// <summary>
    /// Returns coefficient string.
    /// </summary>
    /// <param name="key">The coefficient string.</param>
    /// <returns>Returns coefficient string.</returns>
    internal virtual string Encode(string key)
    {
        #region Set Initial Variables
        const int FIRST_COEFFICENT_INDEX = 0;
        const int SECOND_COEFFICENT_INDEX = 1;
        const int THIRD_COEFFICENT_INDEX = 2;
        int MaskBase = 0;
        string hexString = string.Empty;
        #endregion

        foreach (char coef in key)
        {
            // IndexOf returns the first occurrence, so a repeated character always reuses the
            // index of its first appearance and yields the same hex.
            MaskBase = key.IndexOf(coef);

            #region Calculate Initial Variable For Masking
            int maskStep = MaskBase % 3;

            switch (maskStep)
            {
                case FIRST_COEFFICENT_INDEX:
                    // "{0:X2}" formats only the first argument. Remainders 0 and 1 add two hex
                    // digits for values below 256, and remainder 2 adds four. Example: key "abc"
                    // gives 2+2+4=8 characters.
                    hexString += String.Format("{0:X2}", (int)this.XorChar(key, MaskBase), (int)this.OrChar(key, MaskBase), (int)this.ModChar(key, MaskBase));
                    break;
                case SECOND_COEFFICENT_INDEX:
                    hexString += String.Format("{0:X2}", (int)this.OrChar(key, MaskBase), (int)this.OrChar(key, MaskBase), (int)this.ModChar(key, MaskBase));
                    break;
                case THIRD_COEFFICENT_INDEX:
                    hexString += String.Format("{0:X2}{1:X2}", (int)this.ModChar(key, MaskBase), (int)this.OrChar(key, MaskBase), (int)this.ModChar(key, MaskBase));
                    break;
            }
            #endregion
        }

        // Block size becomes the smallest value from 3 up that divides the hex length, so
        // ConvertToString can cut it into equal blocks. Example: length 8 gives 4, length 10 gives
        // 5.
        this.SetLength(hexString.Length);

        this.SetBlockSize(3);

        while (this.GetLength() % this.GetBlockSize() != 0)
            this.SetBlockSize(this.GetBlockSize() + 1);

        return hexString;
    }

    /// <summary>
    /// Calculate a new converted character based on two same encoding dictionaries.
    /// </summary>
    /// <param name="key">key.</param>
    /// <param name="MaskBase">The index of array.</param>
    /// <returns>Returns coefficient value.</returns>
    internal virtual byte GetCoefficient1FromHexBytes(string key, int MaskBase)
    {
        byte coef1 = (byte)XorChar(key, MaskBase);
        byte coef2 = (byte)OrChar(key, MaskBase);
        byte coef3 = (byte)ModChar(key, MaskBase);
        // The ordering of the three values picks the operation. c1>c2>c3 gives c2^c3, and
        // c1>c2<=c3 gives c1|c2. c1<=c2 with c1>c3 gives c3^c1; otherwise the result is c1&c2.
        return coef1 > coef2 ? (coef2 > coef3 ? (byte)(coef2 ^ coef3) : (byte)(coef1 | coef2)) : coef1 > coef3 ? (byte)(coef3 ^ coef1) : (byte)(coef1 & coef2);
    }

    /// <summary>
    /// Calculate a new converted character based on two same encoding dictionaries.
    /// </summary>
    /// <param name="key">key.</param>
    /// <param name="MaskBase">The index of array.</param>
    /// <returns>Returns coefficient value.</returns>
    internal virtual byte MaskByte(string key, int MaskBase)
    {
        byte coef1 = (byte)XorChar(key, MaskBase);
        byte coef2 = (byte)OrChar(key, MaskBase);
        byte coef3 = (byte)ModChar(key, MaskBase);
        int rightOperator = coef1 | (coef2 << 8);
        return (byte)(rightOperator & coef1 & coef2 & coef3 | coef2);
    }

    /// <summary>
    /// Creates a new instance of the current class
    /// </summary>
    /// <param name="key">The key.</param>
    /// <returns>Returns new instance.</returns>
    internal virtual CipherBase CreateCipher(string key)
    {
        // PayloadBuilder calls this on each provider, so overrides must return a new cipher of
        // their own type built from key.
        return new CipherBase(key);
    }
}
