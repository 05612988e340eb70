/// <summary>
/// Holds three strings and maps the first, trimmed, to a FontClass. ParseKeyword hashes the trimmed
/// text with FnvHashing.ComputeFnvHash, jumps to the one case for that hash, then compares the text
/// with one resolved string, so a hash match alone never decides the result. Second and Third are
/// plain storage that ParseKeyword never reads. Any text without an exact match yields
/// FontClass.NotTranslated.
/// </summary>
internal sealed class KeywordLookup
{
    private string value;
    private string second;
    private string third;

    public KeywordLookup()
    {
    }

    internal string Value()
    {
        return this.value;
    }

    /// <summary>
    /// Stored untrimmed; trimming happens on each ParseKeyword call.
    /// </summary>
    internal void Value(string value)
    {
        this.value = value;
    }

    internal FontClass ParseKeyword()
    {
        // Leading and trailing whitespace is ignored, so padded and bare text map alike. An unset
        // Value is null, and Trim then throws NullReferenceException.
        string trimmedName = this.Value().Trim();

        // The hash only narrows the choice to one candidate. Each case still requires ordinal,
        // case-sensitive equality with its resolved string, so text that differs only in letter
        // case falls through to NotTranslated.
        switch(FnvHashing.ComputeFnvHash(trimmedName))
        {
            case 3133998208u:
                // Text that shares this hash but differs from the resolved string returns
                // NotTranslated at once; no other case is tried.
                if (((trimmedName == StringResolver.bsm(-1069088255))))
                {
                    return FontClass.Decorative;
                }
                else
                {
                    return FontClass.NotTranslated;
                }
            case 3515839047u:
                if (((trimmedName == StringResolver.bsm(-1069088227))))
                {
                    return FontClass.Modern;
                }
                else
                {
                    return FontClass.NotTranslated;
                }
            case 2584790981u:
                if (((trimmedName == StringResolver.bsm(-1069088212))))
                {
                    return FontClass.Roman;
                }
                else
                {
                    return FontClass.NotTranslated;
                }
            case 151693739u:
                if (((trimmedName == StringResolver.bsm(-1069088198))))
                {
                    return FontClass.Script;
                }
                else
                {
                    return FontClass.NotTranslated;
                }
            case 711511125u:

                if (((trimmedName == StringResolver.bsm(-1069088202))))
                {
                    return FontClass.Swiss;
                }
                else
                {
                    return FontClass.NotTranslated;
                }
            // FontClass.Dec is a separate result from FontClass.Decorative above, reached through
            // its own hash and its own resolved string.
            case 2322090284u:
                if ((trimmedName == StringResolver.bsm(-1069087289)))
                {
                    return FontClass.Dec;
                }
                else
                {
                    return FontClass.NotTranslated;
                }
            case 2348747881u:

                if (((trimmedName == StringResolver.bsm(-1069087256))))
                {
                    return FontClass.Times;
                }
                else
                {
                    return FontClass.NotTranslated;
                }
            case 2766455963u:

                if (((trimmedName == StringResolver.bsm(-1069087235))))
                {
                    return FontClass.Arial;
                }
                else
                {
                    return FontClass.NotTranslated;
                }
            // Cases are independent, so adding a font means adding one hash value together with
            // the string it must equal. That hash must come from ComputeFnvHash on the trimmed
            // text, or the case is never reached.
            case 1725231914u:

                if (((trimmedName == StringResolver.bsm(-1069087346))))
                {
                    return FontClass.Wingdings;
                }
                else
                {
                    return FontClass.NotTranslated;
                }
            case 35317559u:
                if (((trimmedName == StringResolver.bsm(-1069087343))))
                {
                    return FontClass.Symbol;
                }
                else
                {
                    return FontClass.NotTranslated;
                }
            case 681153801u:

                if (((trimmedName == StringResolver.bsm(-1069087328))))
                {
                    return FontClass.Courier;
                }
                else
                {
                    return FontClass.NotTranslated;
                }
            case 2434229315u:
                if (((trimmedName == StringResolver.bsm(-1069087311))))
                {
                    return FontClass.Helvetica;
                }
                else
                {
                    return FontClass.NotTranslated;
                }
            case 961628127u:
                if ((trimmedName == StringResolver.bsm(-1069087422)))
                {
                    return FontClass.BookAntiqua;
                }
                else
                {
                    return FontClass.NotTranslated;
                }
            case 1280402888u:
                if (((trimmedName == StringResolver.bsm(-1069087400))))
                {
                    return FontClass.ArialMT;
                }
                else
                {
                    return FontClass.NotTranslated;
                }
            case 2206293706u:
                if ((trimmedName == StringResolver.bsm(-1069087402)))
                {
                    return FontClass.ArialNarrow;
                }
                else
                {
                    return FontClass.NotTranslated;
                }
            case 2013261199u:
                if (((trimmedName == StringResolver.bsm(-1069087390))))
                {
                    return FontClass.TimesNewRoman;
                }
                else
                {
                    return FontClass.NotTranslated;
                }
            case 3185987134u:
                if (((trimmedName == StringResolver.bsm(-1069087364))))
                {
                    return FontClass.ZapfDingbats;
                }
                else
                {
                    return FontClass.NotTranslated;
                }
            // Hashes not listed leave the switch and reach the same NotTranslated result as a
            // failed string check.
            default:
                break;
        }
        return FontClass.NotTranslated;
    }

    internal string Second()
    {
        return this.second;
    }

    /// <summary>
    /// Stored as given, null included; nothing in this type validates or trims it.
    /// </summary>
    internal void Second(string value)
    {
        this.second = value;
    }

    internal string Third()
    {
        return this.third;
    }

    internal void Third(string value)
    {
        this.third = value;
    }
}
