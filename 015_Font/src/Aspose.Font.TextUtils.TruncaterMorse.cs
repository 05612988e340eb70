/// <summary>
/// Converts text into Morse-style code strings using an alphabet table supplied by the provider.
/// The three-argument Encode picks an alphabet by counting characters that fall in fixed Unicode
/// ranges, then hands off to the alphabet-specific Encode. That overload validates and uppercases
/// the text and chooses forward or reversed output from the table's IsEnabled flag. Both helpers
/// split the text into words, look up a label for each character, join the labels of a word with a
/// decoded separator string, and join the words with joinSeparator.
/// </summary>
internal sealed class MorseEncoder : Aspose.Font.TextUtils.IMorseEncoder
{
    private readonly FontSettingsProvider alphabetProvider;
    private readonly TextValidator validator;
    public MorseEncoder(FontSettingsProvider provider, TextValidator textValidator)
    {
        alphabetProvider = provider;
        validator = textValidator;
    }
    public string Encode(string text, Aspose.Font.TextUtils.MorseAlphabets alphabet, char separator, char joinSeparator)
    {
        // Validation runs before uppercasing, so the validator sees the caller's original text.
        validator.Validate(text);
        // Lookups below compare against the uppercased text, so lowercase input only matches table
        // entries stored in uppercase.
        text = text.ToUpper();
        ItemHolder table = alphabetProvider.GetAlphabet(alphabet);
        // When the table reports IsEnabled false, both the labels within each word and the order
        // of the words are reversed.
        if (!table.IsEnabled())
        {
            return EncodeReversed(text, table, separator, joinSeparator);
        }
        return EncodeForward(text, table, separator, joinSeparator);
    }
    private static string EncodeForward(string text, ItemHolder table, char separator, char joinSeparator)
    {
        // Splits on the single separator character, so two separators in a row give an empty word;
        // it encodes to an empty string and joinSeparator then appears twice in a row, e.g. "A  B"
        // with a space separator gives three words.
        string[] words = text.Split(new char[] { separator });
        System.Collections.Generic.List<string> encodedWords;
        encodedWords = new System.Collections.Generic.List<string>();
        foreach (string word in words)
        {
            System.Collections.Generic.List<string> codes = new System.Collections.Generic.List<string>();
            for (int index = 0; index < word.Length; index++)
            {
                // A linear scan where the first matching entry wins; a character with no entry
                // adds nothing, so a word such as "A?" yields only the label for A.
                foreach (EncodingEntry entry in table.GetItems())
                {
                    if (entry.GetCharacter() == word[index])
                    {
                        codes.Add(entry.GetLabel());
                        break;
                    }
                }
            }
            encodedWords.Add(string.Join(StringDecoder.GetString(1905191908), codes.ToArray()));
        }
        // Words are joined in their input order; any empty words stay as empty slots between
        // separators.
        return string.Join(joinSeparator.ToString(), encodedWords.ToArray());
    }
    private static string EncodeReversed(string text, ItemHolder table, char separator, char joinSeparator)
    {
        string[] words = text.Split(new char[] { separator });
        System.Collections.Generic.List<string> encodedWords;
        encodedWords = new System.Collections.Generic.List<string>();
        foreach (string word in words)
        {
            System.Collections.Generic.List<string> codes = new System.Collections.Generic.List<string>();
            for (int index = 0; index < word.Length; index++)
            {
                foreach (EncodingEntry entry in table.GetItems())
                {
                    if (entry.GetCharacter() == word[index])
                    {
                        codes.Add(entry.GetLabel());
                        break;
                    }
                }
            }
            // Reversing the labels here and the word list at the end mirrors the whole text at
            // label level: "AB CD" comes out as the labels of D and C, then B and A.
            codes.Reverse();
            encodedWords.Add(string.Join(StringDecoder.GetString(1905191908), codes.ToArray()));
        }
        encodedWords.Reverse();
        return string.Join(joinSeparator.ToString(), encodedWords.ToArray());
    }
    /// <summary>
    /// Detects the alphabet from the text itself and then encodes with it. Unlike the other
    /// overload, null or empty text is rejected here directly instead of through the validator.
    /// </summary>
    public string Encode(string text, char separator, char joinSeparator)
    {
        int count;
        if (string.IsNullOrEmpty(text))
        {
            throw new System.ArgumentException(StringDecoder.GetString(1905185751));
        }
        // Detection always splits on a space, whatever separator is passed; the actual encoding
        // splits again on separator.
        string[] words = text.Split(new char[] { ' ' });
        System.Collections.Generic.Dictionary<Aspose.Font.TextUtils.MorseAlphabets, int> counts = new System.Collections.Generic.Dictionary<Aspose.Font.TextUtils.MorseAlphabets, int>();
        counts.Add(Aspose.Font.TextUtils.MorseAlphabets.English, 0);
        counts.Add(Aspose.Font.TextUtils.MorseAlphabets.Cyrillic, 0);
        counts.Add(Aspose.Font.TextUtils.MorseAlphabets.Greek, 0);
        counts.Add(Aspose.Font.TextUtils.MorseAlphabets.Hebrew, 0);
        counts.Add(Aspose.Font.TextUtils.MorseAlphabets.Arabic, 0);
        counts.Add(Aspose.Font.TextUtils.MorseAlphabets.Spanish, 0);
        // English is the fallback when no character falls in any counted range.
        Aspose.Font.TextUtils.MorseAlphabets detected = Aspose.Font.TextUtils.MorseAlphabets.English;
        foreach (string word in words)
        {
            for (int index = 0; index < word.Length; index++)
            {
                // The range 'A'..'z' (65–122) also covers the six punctuation characters between
                // 'Z' and 'a', and these count as English.
                if (word[index] >= 'A' && word[index] <= 'z')
                {
                    counts[Aspose.Font.TextUtils.MorseAlphabets.English] = (count = counts[Aspose.Font.TextUtils.MorseAlphabets.English]) + 1;
                }
                // Every character counted as English is also counted as Spanish, plus code points
                // 192–252, so the Spanish count is never below the English count. Because the
                // comparison below is strict, a tie goes to whichever key is enumerated first.
                if (word[index] >= 'A' && word[index] <= 'z' || word[index] >= 192 && word[index] <= 252)
                {
                    counts[Aspose.Font.TextUtils.MorseAlphabets.Spanish] = (count = counts[Aspose.Font.TextUtils.MorseAlphabets.Spanish]) + 1;
                }
                if (word[index] >= 1024 && word[index] <= 1279)
                {
                    counts[Aspose.Font.TextUtils.MorseAlphabets.Cyrillic] = (count = counts[Aspose.Font.TextUtils.MorseAlphabets.Cyrillic]) + 1;
                }
                if (word[index] >= 880 && word[index] <= 1023)
                {
                    counts[Aspose.Font.TextUtils.MorseAlphabets.Greek] = (count = counts[Aspose.Font.TextUtils.MorseAlphabets.Greek]) + 1;
                }
                if (word[index] >= 1424 && word[index] <= 1535)
                {
                    counts[Aspose.Font.TextUtils.MorseAlphabets.Hebrew] = (count = counts[Aspose.Font.TextUtils.MorseAlphabets.Hebrew]) + 1;
                }
                if (word[index] >= 1536 && word[index] <= 1791)
                {
                    counts[Aspose.Font.TextUtils.MorseAlphabets.Arabic] = (count = counts[Aspose.Font.TextUtils.MorseAlphabets.Arabic]) + 1;
                }
            }
            // Counts are not reset between words, so each word's check sees the totals of all
            // words so far. Example: for "123 Привет" the first word adds nothing, and the second
            // gives Cyrillic 6.
            int best = 0;
            foreach (System.Collections.Generic.KeyValuePair<Aspose.Font.TextUtils.MorseAlphabets, int> pair in counts)
            {
                if (best < pair.Value)
                {
                    best = pair.Value;
                    detected = pair.Key;
                }
            }
            // Returns as soon as any word brings a positive count, so later words never change the
            // choice.
            if (best > 0)
            {
                return Encode(text, detected, separator, joinSeparator);
            }
        }
        // Reached only when no character fell in any range, e.g. text made only of digits, and
        // encodes with English.
        return Encode(text, detected, separator, joinSeparator);
    }
}
