/*
 * Decodes input from bytes, a string or a stream as UTF-8 text, then validates a normalized copy.
 * Normalize replaces or strips listed characters, applies Unicode NFKC, and throws
 * ValidationException2 at the first restricted character, code point or range it finds. The static
 * tables drive every step. The order of the checks decides which message is reported when several
 * would apply. Normalize must run before GetNormalizedText or GetUtf8Bytes give anything
 * meaningful. Before that, the text is null and the byte array is empty.
 */
using System;
using System.Text;
using System.IO;
using DraneZo;


/// <summary>
/// Normalizes text and rejects restricted characters.
/// </summary>
internal sealed partial class TextNormalizer
{
    /// <summary>
    /// Stays null when a null array or string is passed; Normalize treats that like empty text.
    /// </summary>
    private readonly string sourceText;
    /// <summary>
    /// Null until Normalize runs. If a check throws, it holds the raw source text assigned before
    /// the checks.
    /// </summary>
    private string normalizedText;

    /// <summary>
    /// The ushort tables are matched as single UTF-16 code units. The int tables hold code points
    /// that are turned into strings with char.ConvertFromUtf32, which throws for values in the
    /// surrogate range or above 0x10FFFF. The jagged tables hold inclusive [min, max] pairs. Only
    /// the triggered tables also accept a one-element entry as a single value.
    /// </summary>
    private static readonly ushort[] CharsReplacedBySpace;
    private static readonly ushort[] CharsToRemove;
    private static readonly ushort[] RestrictedChars1;
    private static readonly ushort[] RestrictedChars2;
    private static readonly ushort[] RestrictedChars3;
    private static readonly int[] RestrictedCodePoints1;
    private static readonly ushort[][] RestrictedCharRanges1;
    private static readonly int[][] RestrictedCodePointRanges1;
    private static readonly ushort[] RestrictedChars4;
    private static readonly int[] RestrictedCodePoints2;
    private static readonly ushort[][] RestrictedCharRanges2;
    private static readonly ushort[] RestrictedChars5;
    private static readonly ushort[] RestrictedChars6;
    private static readonly ushort[] RestrictedChars7;
    private static readonly int[] RestrictedCodePoints3;
    private static readonly ushort[] TriggerChars;
    private static readonly ushort[][] TriggeredCharRanges;
    private static readonly int[][] TriggeredCodePointRanges;

    /// <summary>
    /// Initializes a new instance of the <see cref="TextNormalizer"/> class.
    /// </summary>
    /// <param name="arr">The arr.</param>
    public TextNormalizer(byte[] arr)
    {
        if (arr != null)
        {
            sourceText = Encoding.UTF8.GetString(arr);
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextNormalizer"/> class.
    /// </summary>
    /// <param name="input">The input.</param>
    public TextNormalizer(string input)
    {
        if (input != null)
        {
            // The string is written as UTF-8 bytes and read back through ReadText, so this
            // constructor decodes text the same way as the stream constructor.
            using (MemoryStream output = new MemoryStream())
            {
                using (StreamWriter writer = new StreamWriter(output))
                {
                    writer.Write(input);
                    writer.Flush();
                    // Writing leaves the position at the end, and without seeking back ReadText
                    // would read nothing.
                    output.Seek(0, SeekOrigin.Begin);
                    sourceText = ReadText(output);
                }
            }
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextNormalizer"/> class.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <exception cref="PdfException">stream is null.</exception>
    public TextNormalizer(System.IO.Stream stream)
    {
        if (stream == null)
        {
            // A null stream throws, whereas a null array or string only leaves the text null.
            throw new PdfException(StringTable5.Lookup(-844318010));
        }

        // The stream is read to its end but is not closed here, so the caller keeps ownership of
        // it.
        sourceText = ReadText(stream);
    }

    /// <summary>
    /// Gets the string.
    /// </summary>
    /// <returns>The string.</returns>
    public string GetNormalizedText()
    {
        return normalizedText;
    }

    /// <summary>
    /// Reads the stream.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns>The decoded text.</returns>
    private static string ReadText(Stream stream)
    {
        // Reads until Read returns 0, starting with a 1024-byte buffer. When the buffer fills
        // exactly, it probes one more byte with ReadByte. Only if that byte exists does the buffer
        // double and take the byte. For example, a 3000-byte stream grows to 2048 bytes with 1025
        // read, then to 4096 with 2049 read, and ends at 3000. For a stream of exactly 1024 bytes,
        // the probe returns -1 and the next Read asks for 0 bytes, which ends the loop.
        int readBufCount;
        byte[] arr = new byte[1024];
        readBufCount = 0;
        int numRead;
        while ((numRead = stream.Read(arr, readBufCount, arr.Length - readBufCount)) > 0)
        {
            readBufCount += numRead;
            if (readBufCount == arr.Length)
            {
                int b = stream.ReadByte();
                if (b != -1)
                {
                    byte[] newBuf = new byte[arr.Length * 2];
                    System.Buffer.BlockCopy(arr, 0, newBuf, 0, arr.Length);
                    System.Buffer.SetByte(newBuf, readBufCount, (byte)b);
                    arr = newBuf;
                    readBufCount++;
                }
            }
        }

        var buf = arr;
        // The unused tail of the buffer is cut off so its zero bytes are not decoded as NUL
        // characters.
        if (arr.Length != readBufCount)
        {
            buf = new byte[readBufCount];
            System.Buffer.BlockCopy(arr, 0, buf, 0, readBufCount);
        }

        return Encoding.UTF8.GetString(buf);
    }

    /// <summary>
    /// Converts this instance.
    /// </summary>
    public void Normalize()
    {
        // Missing or empty input yields an empty string without running any replacement or check.
        if (this.sourceText == null || this.sourceText.Length == 0)
        {
            this.normalizedText = string.Empty;
            return;
        }

        // Assigned before the checks, so a failed check leaves the unnormalized source here rather
        // than null.
        this.normalizedText = this.sourceText;
        StringBuilder sb = new StringBuilder();
        sb.Append(this.sourceText);

        // Replacement runs before NFKC, so characters that NFKC produces from compatibility forms
        // are not replaced or removed. They are still seen by every later check.
        this.ReplaceCharacters(sb);

        // Normalize the string, should be done before other operations
        this.NormalizeForm(sb);

        // Check for restricted Unicode ranges
        this.ValidateCharacters(sb);

        // Runs only after all other checks pass, so any earlier message takes priority.
        this.ValidateTriggeredCharacters(sb);
        this.normalizedText = sb.ToString();
    }

    /// <summary>
    /// Each listed code unit becomes a space first, then each listed code unit is deleted. Deleting
    /// needs the string overload of Replace, because replacing one char with another cannot remove
    /// it.
    /// </summary>
    private void ReplaceCharacters(StringBuilder sb)
    {
        foreach (ushort n in CharsReplacedBySpace)
        {
            char c = (char)n;
            sb.Replace(c, ' ');
        }

        foreach (ushort d in CharsToRemove)
        {
            char dc = (char)d;
            sb.Replace(dc.ToString(), string.Empty);
        }
    }

    private void NormalizeForm(StringBuilder sb)
    {
        string input = sb.ToString();
        string normalizedString = string.Empty;
        // string.Normalize throws ArgumentException for invalid code points such as a lone
        // surrogate. Such input fails here instead of reaching the ValidationException2 checks.
        normalizedString = input.Normalize(NormalizationForm.FormKC);
        sb.Length = 0;
        sb.Append(normalizedString);
    }

    /// <summary>
    /// The tables are scanned in a fixed order, and the first hit throws with that group's message.
    /// RestrictedChars3 and RestrictedCodePoints1 share one message key.
    /// </summary>
    private void ValidateCharacters(StringBuilder sb)
    {
        foreach (ushort c in RestrictedChars1)
        {
            char ch = (char)c;
            if (sb.ToString().IndexOf(ch) != -1)
            {
                throw new ValidationException2(StringTable5.Lookup(-844317979));
            }
        }

        foreach (ushort c in RestrictedChars2)
        {
            char ch = (char)c;
            if (sb.ToString().IndexOf(ch) != -1)
            {
                throw new ValidationException2(StringTable5.Lookup(-844318041));
            }
        }

        foreach (ushort c in RestrictedChars3)
        {
            char ch = (char)c;
            if (sb.ToString().IndexOf(ch) != -1)
            {
                throw new ValidationException2(StringTable5.Lookup(-844317861));
            }
        }

        foreach (int ch in RestrictedCodePoints1)
        {
            // A code point above 0xFFFF becomes a two-char surrogate pair, so Contains can find
            // characters that one char cannot hold.
            string utf32CharString = char.ConvertFromUtf32(ch);
            if (sb.ToString().Contains(utf32CharString))
            {
                throw new ValidationException2(StringTable5.Lookup(-844317861));
            }
        }

        this.ValidateCharacterRanges(sb);
    }

    /// <summary>
    /// Char ranges compare every UTF-16 code unit of the text against each inclusive pair.
    /// Code-point ranges build each value from min to max and search for it, so their cost grows
    /// with range width times text length. The first group to match supplies the message.
    /// </summary>
    private void ValidateCharacterRanges(StringBuilder sb)
    {
        string doc = sb.ToString();

        foreach (char ch in doc)
        {
            for (ushort i = 0; i < RestrictedCharRanges1.Length; i++)
            {
                ushort min = RestrictedCharRanges1[i][0];
                ushort max = RestrictedCharRanges1[i][1];
                if (ch >= min && ch <= max)
                {
                    throw new ValidationException2(StringTable5.Lookup(-844317925));
                }
            }
        }

        // Check for ranges as 32-bit ints
        for (ushort i = 0; i < RestrictedCodePointRanges1.Length; i++)
        {
            int min = RestrictedCodePointRanges1[i][0];
            int max = RestrictedCodePointRanges1[i][1];
            for (int j = min; j <= max; j++)
            {
                string utf32Char = char.ConvertFromUtf32(j);
                if (doc.Contains(utf32Char))
                {
                    throw new ValidationException2(StringTable5.Lookup(-844317925));
                }
            }
        }

        // Check for specific unicode characters
        foreach (ushort s in RestrictedChars4)
        {
            char c = (char)s;
            if (doc.IndexOf(c) != -1)
            {
                throw new ValidationException2(StringTable5.Lookup(-844317743));
            }
        }

        // Runs after the RestrictedChars4 check, so a character in both reports the
        // RestrictedChars4 message.
        foreach (char ch in doc)
        {
            for (ushort i = 0; i < RestrictedCharRanges2.Length; i++)
            {
                ushort min = RestrictedCharRanges2[i][0];
                ushort max = RestrictedCharRanges2[i][1];
                if (ch >= min && ch <= max)
                {
                    throw new ValidationException2(StringTable5.Lookup(-844317803));
                }
            }
        }

        foreach (ushort range in RestrictedChars5)
        {
            char c = (char)range;
            if (doc.IndexOf(c) != -1)
            {
                throw new ValidationException2(StringTable5.Lookup(-844315571));
            }
        }

        foreach (ushort range in RestrictedChars6)
        {
            char c = (char)range;
            if (doc.IndexOf(c) != -1)
            {
                throw new ValidationException2(StringTable5.Lookup(-844315630));
            }
        }

        foreach (ushort range in RestrictedChars7)
        {
            char c = (char)range;
            if (doc.IndexOf(c) != -1)
            {
                throw new ValidationException2(StringTable5.Lookup(-844315415));
            }
        }

        foreach (int range in RestrictedCodePoints3)
        {
            string char32 = char.ConvertFromUtf32(range);
            if (doc.Contains(char32))
            {
                throw new ValidationException2(StringTable5.Lookup(-844315307));
            }
        }
    }

    /// <summary>
    /// These ranges are rejected only when at least one trigger char appears in the text. Without a
    /// trigger, the same characters pass. Any trigger found causes every triggered range to be
    /// checked against the whole text, not just near the trigger.
    /// </summary>
    private void ValidateTriggeredCharacters(StringBuilder sb)
    {
        string doc = sb.ToString();
        foreach (ushort surrogateCharCode in TriggerChars)
        {
            var leadSurIndex = doc.IndexOf((char)surrogateCharCode);
            if (leadSurIndex != -1)
            {
                foreach (var controlUnit in TriggeredCharRanges)
                {
                    int min;
                    int max;
                    if (controlUnit.Length > 1)
                    {
                        min = controlUnit[0];
                        max = controlUnit[1];
                    }
                    else
                    {
                        // A one-element entry is treated as a single value, with min equal to max.
                        min = max = controlUnit[0];
                    }

                    foreach (var c in doc)
                    {
                        if (c >= min && c <= max)
                        {
                            throw new ValidationException2(StringTable5.Lookup(-844315375));
                        }
                    }
                }

                foreach (var range2Bytes in TriggeredCodePointRanges)
                {
                    int min;
                    int max;
                    if (range2Bytes.Length > 1)
                    {
                        min = range2Bytes[0];
                        max = range2Bytes[1];
                    }
                    else
                    {
                        min = max = range2Bytes[0];
                    }

                    for (var i = min; i <= max; i++)
                    {
                        string utf32Char = char.ConvertFromUtf32(i);
                        if (doc.Contains(utf32Char))
                        {
                            throw new ValidationException2(StringTable5.Lookup(-844315375));
                        }
                    }
                }

                // Whenever a trigger char is present, the text must begin and end with one of the
                // trigger chars, not necessarily the same one. With trigger T, for example, "TabT"
                // passes this test and "aTb" throws. The text is non-empty here because a trigger
                // was found, so doc[0] cannot fail.
                if (leadSurIndex >= 0)
                {
                    char firstChar = doc[0];
                    char nextChar = doc[doc.Length - 1];
                    bool isFirstControlUnit = false;
                    bool isNextSurrogatePartControlUnit = false;
                    foreach (ushort inachieve in TriggerChars)
                    {
                        char control = (char)inachieve;
                        if (firstChar == control)
                        {
                            isFirstControlUnit = true;
                        }

                        if (nextChar == control)
                        {
                            isNextSurrogatePartControlUnit = true;
                        }
                    }

                    if (!isFirstControlUnit || !isNextSurrogatePartControlUnit)
                    {
                        throw new ValidationException2(StringTable5.Lookup(-844315163));
                    }
                }
            }
        }
    }

    /// <summary>
    ///     Gets the bytes.
    /// </summary>
    /// <returns>Bytes</returns>
    public byte[] GetUtf8Bytes()
    {
        // An empty array, not null, is returned when Normalize has not run or produced empty text.
        if (this.normalizedText == null || this.normalizedText.Length == 0)
        {
            return new byte[] { };
        }

        return Encoding.UTF8.GetBytes(this.normalizedText);
    }
}
