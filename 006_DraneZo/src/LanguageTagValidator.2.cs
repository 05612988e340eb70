/*
 * Checks language tags split into language, script and region parts against lists from
 * ConfigurationLists. Problems come back as string-table messages instead of exceptions, and an
 * empty list means none were found. ValidateRequest runs this check on an element's Lang value and
 * on one attribute, then compares the two values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
sealed class LanguageTagValidator
{
    public static readonly LanguageTagValidator Instance = new LanguageTagValidator();
    public List<string> ParseTag(string tag)
    {
        List<string> errors = new List<string>();
        if (string.IsNullOrEmpty(tag))
        {
            return errors;
        }
        // Parts are lowercased first. Split always gives at least one part, so language is
        // parts[0]. With three parts, as in zh-hant-tw, the middle part is the script. With two, a
        // four-letter second part (sr-latn) is a script and any other is a region (en-us). With
        // four or more, only the language is kept.
        string[] parts = tag.ToLower().Split(new char[] { '-' });
        string language = string.Empty;
        string script = string.Empty;
        string region = string.Empty;
        if (parts.Count<string>() > 0)
        {
            language = parts[0];
            if (parts.Count<string>() == 3)
            {
                script = parts[1];
                region = parts[2];
            }
            else if (parts.Count<string>() == 2)
            {
                if (parts[1].Length == 4)
                {
                    script = parts[1];
                }
                else
                {
                    region = parts[1];
                }
            }
        }
        if (!IsKnownLanguage(language))
        {
            errors.Add(StringTable5.Lookup(-844764902));
        }
        if (!IsKnownRegion(region))
        {
            errors.Add(StringTable5.Lookup(-844764875));
        }
        // An unknown non-empty script is reported here and again by IsScriptValidFor, so it yields
        // two errors.
        if (!ConfigurationLists.Instance.GetTertiaryNames().Contains(script) && script.Length > 0)
        {
            errors.Add(StringTable5.Lookup(-844764723));
        }
        if (!IsScriptValidFor(language, script))
        {
            errors.Add(StringTable5.Lookup(-844764699));
        }
        return errors;
    }
    public List<string> ValidateRequest(HtmlElement element)
    {
        List<string> errors = new List<string>();
        errors.AddRange(ParseTag(element.Lang));
        string langAttribute = element.GetAttribute(StringTable5.Lookup(-844710217));
        errors.AddRange(ParseTag(langAttribute));
        if (!string.IsNullOrEmpty(langAttribute))
        {
            if (string.IsNullOrEmpty(element.Lang))
            {
                errors.Add(StringTable5.Lookup(-844764675));
            }
        }
        // The comparison is ordinal and case-sensitive on the raw values, so en-US and en-us count
        // as a mismatch.
        if (!string.IsNullOrEmpty(langAttribute) && !string.IsNullOrEmpty(element.Lang) && !element.Lang.Equals(langAttribute))
        {
            errors.Add(StringTable5.Lookup(-844764791));
        }
        return errors;
    }
    public bool IsKnownLanguage(string language)
    {
        bool known = ConfigurationLists.Instance.GetPrimaryNames().Contains(language);
        return known;
    }
    public bool IsKnownRegion(string region)
    {
        if (region.Length == 0)
        {
            return true;
        }
        if (ConfigurationLists.Instance.GetSecondaryNames().Contains(region))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// A non-empty script passes only if it is listed and the value map gives exactly that script
    /// for the language. A language absent from the map fails.
    /// </summary>
    public bool IsScriptValidFor(string language, string script)
    {
        if (script.Length == 0)
        {
            return true;
        }
        if (ConfigurationLists.Instance.GetTertiaryNames().Contains(script))
        {
            if (ConfigurationLists.Instance.GetValueMap().ContainsKey(language))
            {
                return ConfigurationLists.Instance.GetValueMap()[language].Equals(script);
            }
        }
        return false;
    }
}
