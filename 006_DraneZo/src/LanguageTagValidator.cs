/*
 * Checks language tags and an element's language values against name lists from
 * PrefixedPropertyTable and returns warning strings, not a pass/fail flag. SplitLocaleTag
 * lowercases a tag, splits it on hyphens, checks each subtag against its list, and then checks the
 * language and region pair. ValidateLocale runs that check on the element's Lang and on one
 * attribute and adds consistency warnings.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Language tag checker
/// </summary>
internal sealed class LanguageTagValidator
{
    /// <summary>
    /// Global Instance for LanguageTagValidator
    /// </summary>
    public static readonly LanguageTagValidator Instance = new LanguageTagValidator();

    public List<string> SplitLocaleTag(string lang)
    {
        List<string> res = new List<string>();
        if (string.IsNullOrEmpty(lang))
            return res;
        // Lowercasing means lookups compare lowercase subtags; "EN-us" splits into "en" and "us".
        string[] parts = lang.ToLower().Split('-');

        string langCode = string.Empty;
        string regionCode = string.Empty;
        string script = string.Empty;

        if (parts.Count() > 0)
        {
            langCode = parts[0];
            // With three parts the second becomes regionCode and the third script; four or more
            // parts keep only the language code.
            if (parts.Count() == 3)
            {
                regionCode = parts[1];
                script = parts[2];
            }
            else if (parts.Count() == 2)
            {
                // With two parts a four-letter subtag goes to regionCode and anything else to
                // script, so "en-us" puts "us" in script.
                if (parts[1].Length == 4)
                    regionCode = parts[1];
                else
                    script = parts[1];
            }
        }

        if (!IsKnownLanguage(langCode))
        {
            res.Add($"Invalid first subtag");
        }

        if (!IsKnownScript(script))
        {
            res.Add($"Invalid third subtag");
        }

        if (!PrefixedPropertyTable.Instance.GetMozNames().Contains(regionCode) && regionCode.Length > 0)
        {
            res.Add($"Invalid second subtag");
        }

        if (!IsValidCombination(langCode, regionCode))
        {
            res.Add($"Invalid Language options, please see the ISO 639 - 2 and ISO 3166 - 1.");
        }

        return res;
    }

    /// <summary>
    /// Validate the element's Lang value and its language attribute
    /// </summary>
    public List<string> ValidateLocale(DomElement document)
    {
        List<string> warnings = new List<string>();
        warnings.AddRange(SplitLocaleTag(document.Lang));

        string catLang = document.GetAttribute(StringDecoder2.GetString(1580670569));
        // The attribute value goes through the same split, so both values can add subtag warnings
        // to one list.
        warnings.AddRange(SplitLocaleTag(catLang));
        if (!string.IsNullOrEmpty(catLang))
        {
            if (string.IsNullOrEmpty(document.Lang))
            {
                warnings.Add($"Document metadata Lang field should not be empty");
            }
        }

        // Lang may be null here, so the static string comparison is used before the emptiness
        // checks run.
        if (!string.Equals(document.Lang, catLang) 
            && ! string.IsNullOrEmpty(catLang) 
            && !string.IsNullOrEmpty(document.Lang))
        {
            warnings.Add($"Specify the same Lang Value for Document and Document ( catalog )");
        }

        return warnings;
    }

    public bool IsKnownLanguage(string lang)
    {
        return PrefixedPropertyTable.Instance.GetNames().Contains(lang);
    }

    public bool IsKnownScript(string tag)
    {
        if (tag.Length == 0)
            return true;
        return PrefixedPropertyTable.Instance.GetWebkitNames().Contains(tag);
    }

    /// <summary>
    /// Return TRUE if language can be in the country
    /// </summary>
    public bool IsValidCombination(string lang, string country)
    {
        if (country.Length == 0)
            return true;
        if (!PrefixedPropertyTable.Instance.GetMozNames().Contains(country))
            return false;
        // A language with an alias entry is valid only with the single country that entry names; a
        // listed country with no entry for the language fails.
        if (PrefixedPropertyTable.Instance.GetAliases().ContainsKey(lang))
        {
            return PrefixedPropertyTable.Instance.GetAliases()[lang].Equals(country);
        }
        return false;
    }
}
