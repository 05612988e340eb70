/*
 * Decodes Morse-style text into characters using a per-alphabet definition from
 * FontSettingsProvider. Decode first passes the input to the usage meter. If the definition is
 * enabled, each label is matched directly; otherwise a label must also match a letter form set by
 * its position in its group. Both decoders split the input into groups on letterDelimiter and each
 * group into labels on spaces. Labels with no match are dropped, and the group results are joined
 * with wordDelimiter.
 */
using System;
using System.Collections.Generic;
using Aspose.Font.TextUtils;

internal sealed class MorseDecoder : IMorseDecoder
{
    private readonly FontSettingsProvider definitionProvider;
    private readonly IUsageMeter measurer;

    public MorseDecoder(FontSettingsProvider morseDefinitionHelper, IUsageMeter measurer)
    {
        definitionProvider = morseDefinitionHelper;
        // Only the provider is checked. A null measurer is stored anyway and causes a
        // NullReferenceException when Decode calls Measure.
        if (definitionProvider == null)
        {
            throw new ArgumentNullException(StringDecoder.GetString(1905184897));
        }

        this.measurer = measurer;
    }

    private static readonly char[] LetterSeparators = new char[1] { ' ' };

    public string Decode(string data, MorseAlphabets alphabetType = MorseAlphabets.Latin, char letterDelimiter = '/', char wordDelimiter = ' ')
    {
        measurer.Measure(data);
        ItemHolder x = definitionProvider.GetDefinition(alphabetType);
        if (!x.IsEnabled())
        {
            return DecodeWithLetterForms(data, x, letterDelimiter, wordDelimiter);
        }

        return DecodeSimple(data, x, letterDelimiter, wordDelimiter);
    }

    private static string DecodeSimple(string data, ItemHolder definition, char letterDelimiter, char wordDelimiter)
    {
        // Example: ".- -.../-.-." with '/' gives the groups ".- -..." and "-.-.". The output is
        // the characters matched for ".-" and "-...", then wordDelimiter, then the character for
        // "-.-.".
        string[] array = data.Split(letterDelimiter);
        List<string> list = new List<string>();

        foreach (string text in array)
        {
            string[] letters = text.Split(LetterSeparators, StringSplitOptions.RemoveEmptyEntries);
            List<string> decodedLetters = new List<string>();
            for (int i = 0; i < letters.Length; i++)
            {
                // The first item with an equal label wins; a label that no item matches adds
                // nothing.
                foreach (EncodingEntry item in definition.GetItems())
                {
                    if (item.GetLabel() == letters[i])
                    {
                        decodedLetters.Add(item.GetCharacter().ToString());
                        break;
                    }
                }
            }

            list.Add(string.Join(string.Empty, decodedLetters.ToArray()));
        }

        return string.Join(wordDelimiter.ToString(), list.ToArray());
    }

    private static string DecodeWithLetterForms(string data, ItemHolder definition, char letterDelimiter, char wordDelimiter)
    {
        string[] words = data.Split(letterDelimiter);
        List<string> list = new List<string>();
        // The groups, and the labels inside each group, are reversed before decoding, so the
        // output runs in the reverse order of the input.
        Array.Reverse(words);

        for (int wordIndex = 0; wordIndex < words.Length; wordIndex++)
        {
            string[] letters = words[wordIndex].Split(LetterSeparators, StringSplitOptions.RemoveEmptyEntries);
            Array.Reverse(letters);
            List<string> decodedLetters = new List<string>();
            for (int i = 0; i < letters.Length; i++)
            {
                foreach (EncodingEntry item in definition.GetItems())
                {
                    if (item.GetLabel() == letters[i])
                    {
                        // An item that is not enabled matches only if its kind is Unsupported. An
                        // enabled item must match its position form: in a three-label group,
                        // indexes 0, 1 and 2 need First, Internal and Last.
                        LetterForm form = item.IsEnabled() ? GetLetterForm(letters.Length, i) : LetterForm.Unsupported;
                        if (item.GetKind() == form)
                        {
                            decodedLetters.Add(item.GetCharacter().ToString());
                            break;
                        }
                    }
                }
            }

            list.Add(string.Join(string.Empty, decodedLetters.ToArray()));
        }

        return string.Join(wordDelimiter.ToString(), list.ToArray());
    }

    private static LetterForm GetLetterForm(int cnt, int i)
    {
        // A group with a single label always gets Single, whatever i is.
        if (cnt == 1)
        {
            return LetterForm.Single;
        }

        if (i == 0)
        {
            return LetterForm.First;
        }

        if (i == cnt - 1)
        {
            return LetterForm.Last;
        }

        if (i > 0 && cnt > 1)
        {
            return LetterForm.Internal;
        }

        return LetterForm.Unsupported;
    }
}
