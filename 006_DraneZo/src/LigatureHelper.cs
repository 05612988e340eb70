/// <summary>
/// ApplyLigature always puts the first character into Symbol, so empty text throws. With ligatures
/// on, a 2- or 3-character text is dispatched on its last character and compared with fixed
/// strings; a match replaces Symbol with one ligature character and returns. Otherwise, for longer
/// text, the characters after the first go into a new Symbols array: a 4-character text leaves 3
/// there, and 1-character text leaves Symbols untouched. ReplaceLigatures returns its input
/// unchanged unless ContainsLigature finds a PdfUtility.LigatureChars member. It then expands eight
/// ligature characters back to their strings and copies all other characters as they are. The Ĳ, ĳ
/// and U+E000 outputs of ApplyLigature are not in that table.
/// </summary>
internal sealed class LigatureHelper
{
    public static void ApplyLigature(string text, bool useLigatures, ref CharBuffer3 buffer)
    {
        buffer.Symbol = text[0];
        if (text.Length > 1)
        {
            if (useLigatures && text != null)
            {
                if (text.Length == 2)
                {
                    switch (text[1])
                    {
                        case 'J':
                            if (text == StringDecoder2.GetString(1580521738))
                            {
                                buffer.Symbol = 'Ĳ';
                                return;
                            }
                            break;
                        case 'f':
                            if (text == StringDecoder2.GetString(1580711517))
                            {
                                buffer.Symbol = 'ﬀ';
                                return;
                            }
                            break;
                        case 'e':
                            if (text == StringDecoder2.GetString(1581131350))
                            {
                                buffer.Symbol = 'ᵫ';
                                return;
                            }
                            break;
                        case 'i':
                            if (text == StringDecoder2.GetString(1580711544))
                            {
                                buffer.Symbol = 'ﬁ';
                                return;
                            }
                            break;
                        case 'l':
                            if (text == StringDecoder2.GetString(1580711447))
                            {
                                buffer.Symbol = 'ﬂ';
                                return;
                            }
                            break;
                        case 't':
                            if (text == StringDecoder2.GetString(1581131369))
                            {
                                buffer.Symbol = 'ﬅ';
                                return;
                            }
                            if (text == StringDecoder2.GetString(1580630428))
                            {
                                buffer.Symbol = 'ﬆ';
                                return;
                            }
                            break;
                        case 'j':
                            if (text == StringDecoder2.GetString(1580521843))
                            {
                                buffer.Symbol = 'ĳ';
                                return;
                            }
                            break;
                        case 'h':
                            if (text == StringDecoder2.GetString(1581131360))
                            {
                                buffer.Symbol = '\uE000';
                                return;
                            }
                            break;
                    }
                }
                else if (text.Length == 3)
                {
                    switch (text[2])
                    {
                        case 'i':
                            if (text == StringDecoder2.GetString(1580568224))
                            {
                                buffer.Symbol = 'ﬃ';
                                return;
                            }
                            break;
                        case 'l':
                            if (text == StringDecoder2.GetString(1580568250))
                            {
                                buffer.Symbol = 'ﬄ';
                                return;
                            }
                            break;
                    }
                }
            }
            buffer.Symbols = new char[text.Length - 1];
            int num = 0;
            for (int i = 1; i < text.Length; i++)
            {
                buffer.Symbols[num++] = text[i];
            }
        }
    }

    public static bool ContainsLigature(string text)
    {
        return text.IndexOfAny(PdfUtility.LigatureChars) != -1;
    }

    internal static string ReplaceLigatures(string str)
    {
        if (!ContainsLigature(str))
        {
            return str;
        }
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(str.Length);
        System.Collections.Generic.Dictionary<char, string> dictionary = new System.Collections.Generic.Dictionary<char, string>
        {
            {
                'ﬀ',
                StringDecoder2.GetString(1580711517)
            },
            {
                'ᵫ',
                StringDecoder2.GetString(1581131350)
            },
            {
                'ﬁ',
                StringDecoder2.GetString(1580711544)
            },
            {
                'ﬂ',
                StringDecoder2.GetString(1580711447)
            },
            {
                'ﬃ',
                StringDecoder2.GetString(1580568224)
            },
            {
                'ﬄ',
                StringDecoder2.GetString(1580568250)
            },
            {
                'ﬅ',
                StringDecoder2.GetString(1581131369)
            },
            {
                'ﬆ',
                StringDecoder2.GetString(1580630428)
            }
        };
        string text = str;
        for (int i = 0; i < text.Length; i++)
        {
            char key = text[i];
            string value;
            if (!dictionary.TryGetValue(key, out value))
            {
                value = key.ToString();
            }
            stringBuilder.Append(value);
        }
        return stringBuilder.ToString();
    }
}
