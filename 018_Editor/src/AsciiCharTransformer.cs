using System;

/// <summary>
/// Character transformer that fills its tables from the ASCII bytes of a text
/// </summary>
internal sealed class AsciiCharTransformer : CharTransformer
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AsciiCharTransformer"/> class.
    /// </summary>
    /// <param name="text">The str.</param>
    internal AsciiCharTransformer(string text)
        : base(text)
    {
        // Characters outside ASCII become a substitute byte, so there is one byte per char.
        byte[] chars = System.Text.Encoding.ASCII.GetBytes(text);
        byte[] reversedChars = System.Text.Encoding.ASCII.GetBytes(text);
        // This is a separate byte array, reversed so the second table reads the text from its end.
        Array.Reverse(reversedChars, 0, reversedChars.Length);

        // The text must be at least Primary().Length long, or chars[i] throws. The seed table
        // needs as many columns.
        for (int i = 0; i < Primary().Length; i++)
        {
            Primary()[i] = (byte)(CipherConstants.seedTable[0, i] + (chars[i] >> 1));
            Secondary()[i] = (byte)(CipherConstants.seedTable[1, i] | (reversedChars[i] / 3));
            Tertiary()[i] = (byte)(CipherConstants.seedTable[2, i] | (chars[i] >> 2));
        }
    }

    /// <summary>
    /// Gets the code char.
    /// </summary>
    /// <returns>The cahracter.</returns>
    /// <param name="text">The string text.</param>
    /// <param name="index">The index in the text.</param>
    internal override char XorChar(string text, int index)
    {
        // index must be within both the text and Primary().
        char charResult = (char)(Primary()[index] ^ text[index]);
        return charResult;
    }

    /// <summary>
    /// Gets the code char.
    /// </summary>
    /// <returns>The cahracter.</returns>
    /// <param name="text">The string text.</param>
    /// <param name="index">The index in the text.</param>
    internal override char OrChar(string text, int index)
    {
        // The text is not read here. The result depends only on the tables at index.
        return (char)(Secondary()[index] | (CipherConstants.seedTable[1, index] - 0xF));
    }

    /// <summary>
    /// Gets the code char.
    /// </summary>
    /// <returns>The cahracter.</returns>
    /// <param name="text">The string text.</param>
    /// <param name="index">The index in the text.</param>
    internal override char SelectChar(string text, int index)
    {
        char result = '0';
        // Every third index (0, 3, 6, ...) uses the product branch. The others use the OR branch.
        if (index % 3 == 0)
        {
            // Integer division truncates. The product of two bytes fits in a char before halving.
            result = (char)((Tertiary()[index] * CipherConstants.seedTable[0, index]) / 2);
        }
        else
        {
            result = (char)(Tertiary()[index] | CipherConstants.seedTable[1, index] / 3);
        }
        return result;
    }

    /// <summary>
    /// Creates a new transformer for the given string
    /// </summary>
    /// <param name="str">The string to use</param>
    /// <returns>Returns the transformer</returns>
    internal override CharTransformer CreateFor(string str)
    {
        return new AsciiCharTransformer(str);
    }
}
