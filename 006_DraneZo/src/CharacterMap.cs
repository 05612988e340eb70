/*
 * Builds a two-way table between 256 character codes and glyph names, plus each name's slot index.
 * The input is either document items with a config section, or a name array with a code-mapping
 * dictionary. A name without its own entry takes the code of a fallback entry, and with no mapping
 * data the code simply equals the slot index. The lookup overrides answer from these tables and
 * return a fixed default name, -1 or a space for unknown input.
 */
using System;
using System.Collections.Generic;

internal sealed class CharacterMap : nic
{
    private string name;

    /// <summary>
    /// When several names share a code, as fallback names do, only the last one written stays here.
    /// </summary>
    private Dictionary<char?, string> nameByChar = new Dictionary<char?, string>();

    private Dictionary<string, char?> charByName = new Dictionary<string, char?>();

    private Dictionary<string, int?> indexByName = new Dictionary<string, int?>();

    /// <summary>
    /// Indexed by slot; any slot that is never filled stays null.
    /// </summary>
    private string[] names = new string[256];

    /// <summary>
    /// Needs at least 256 entries in a. The fallback code comes from the default-name entry, or
    /// else from a[0]'s entry, and with named keys it throws if neither exists.
    /// </summary>
    public CharacterMap(DocumentItem[] a, ConfigSection b, string c)
    {
        name = c;
        TextSpan defaultSpan = null;
        NamedKey defaultKey = new NamedKey(StringTable5.Lookup(-844715107));
        if (b.ContainsKey3(defaultKey))
        {
            defaultSpan = (TextSpan)b.GetEntry(defaultKey);
        }
        else if ((object)a[0] is NamedKey)
        {
            if (!b.ContainsKey3((NamedKey)(object)a[0]))
            {
                throw new MessageException(StringTable5.Lookup(-845040440));
            }

            defaultSpan = (TextSpan)b.GetEntry(a[0]);
        }

        // Once a[0] is a NamedKey, each of the first 256 items is cast to NamedKey, so a mixed
        // array throws an invalid cast.
        if ((object)a[0] is NamedKey)
        {
            for (int index = 0; index < 256; index++)
            {
                string glyphName = ((NamedKey)(object)a[index]).Name();
                TextSpan span = (TextSpan)b.GetEntryByName(glyphName);
                if (span == null)
                {
                    span = defaultSpan;
                }

                char? code = new char?(span.Separator());
                nameByChar[code] = glyphName;
                charByName[glyphName] = code;
                indexByName[glyphName] = new int?(index);
                names[index] = glyphName;
            }
            return;
        }

        // Plain items map slot n straight to code n, under the name given by the item's text.
        for (int index = 0; index < 256; index++)
        {
            string text = a[index].ToString();
            nameByChar[new char?((char)index)] = text;
            charByName[text] = new char?((char)index);
            indexByName[text] = new int?(index);
            names[index] = text;
        }
    }

    public CharacterMap(string[] a, Dictionary<string, CodeMapping> b, string c, bool d)
    {
        name = c;

        // With no mappings, a must hold at least 256 names, and a shorter array throws.
        if (b == null || b.Count == 0)
        {
            for (int index = 0; index < 256; index++)
            {
                string glyphName = a[index];
                nameByChar[new char?((char)index)] = glyphName;
                charByName[glyphName] = new char?((char)index);
                indexByName[glyphName] = new int?(index);
                names[index] = glyphName;
            }
            return;
        }

        CodeMapping defaultMapping = null;
        if (b.ContainsKey(StringTable5.Lookup(-844715107)))
        {
            defaultMapping = b[StringTable5.Lookup(-844715107)];
        }
        else
        {
            if (!b.ContainsKey(a[0]))
            {
                throw new MessageException(StringTable5.Lookup(-845040440));
            }

            defaultMapping = b[a[0]];
        }

        // Here a may be shorter than 256, and the slots past its end stay null in names.
        for (int i = 0; i < 256 && i < a.Length; i++)
        {
            string glyphName = a[i];
            CodeMapping mapping = null;
            b.TryGetValue(glyphName, out mapping);
            if (mapping == null)
            {
                mapping = defaultMapping;
            }

            char? code = new char?(mapping.__n10fbfc2b04e5c91447c1bb29());
            nameByChar[code] = glyphName;
            charByName[glyphName] = code;
            indexByName[glyphName] = new int?(i);
            names[i] = glyphName;
        }

        // Extra keys must be decimal numbers from 0 to 255: "65" maps code 65 and slot 65 to the
        // name "65". A non-numeric key throws from Convert.ToInt32, and a value outside that range
        // throws when it indexes names.
        if (d)
        {
            foreach (string key in b.Keys)
            {
                if (!key.Equals(StringTable5.Lookup(-844715107)))
                {
                    int value = Convert.ToInt32(key);
                    nameByChar[new char?((char)value)] = key;
                    charByName[key] = new char?((char)value);
                    indexByName[key] = new int?(value);
                    names[value] = key;
                }
            }
        }
    }

    public override string Lookup(char? a)
    {
        if (!a.HasValue)
        {
            return StringTable5.Lookup(-844715107);
        }

        if (nameByChar.ContainsKey(a))
        {
            return nameByChar[a];
        }

        return StringTable5.Lookup(-844715107);
    }

    public override string Lookup(int a)
    {
        // Slot 0 always answers null, and other slots must lie within 1 to 255 and may hold null.
        if (a != 0)
        {
            return names[a];
        }

        return null;
    }

    public override int IndexOf(string a)
    {
        if (!indexByName.ContainsKey(a))
        {
            return -1;
        }

        return indexByName[a].Value;
    }

    public override char CharOf(string a)
    {
        if (!charByName.ContainsKey(a))
        {
            // A space can also be a real mapped code, so this result alone does not show that the
            // name was found.
            return ' ';
        }

        return charByName[a].Value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return name;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetDefaultName()
    {
        return string.Empty;
    }
    /// <summary>
    /// Counts distinct names, which can differ from 256 when names repeat or numeric extras are
    /// added.
    /// </summary>
    public int CountMappings()
    {
        return indexByName.Count;
    }
}
