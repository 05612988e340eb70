/*
 * Keeps three language names (ascii, far east and bidi), set through setters or from Word
 * character sprm entries, and lists them as named descriptors. ApplySprm reads a 16-bit language
 * id from the entry's operand, turns it into a culture name and records in a flag that a language
 * sprm was applied. HasPadding reports that flag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

internal sealed class LanguageProperties : TableCellBase, IResources
{
    private string asciiLanguage;
    private string farEastLanguage;
    private string bidiLanguage;
    private bool hasPadding;

    public string GetAsciiLanguage()
    {
        return asciiLanguage;
    }

    public void SetAsciiLanguage(string value)
    {
        asciiLanguage = value;
    }

    public string GetFarEastLanguage()
    {
        return farEastLanguage;
    }

    public void SetFarEastLanguage(string value)
    {
        farEastLanguage = value;
    }

    public string GetBidiLanguage()
    {
        return bidiLanguage;
    }

    public void SetBidiLanguage(string value)
    {
        bidiLanguage = value;
    }

    /// <summary>
    /// Starts from a fixed default name and keeps it when CultureInfo rejects the id, so an unknown
    /// id yields the default instead of throwing. For example, id 1033 gives en-US.
    /// </summary>
    private static string GetLanguageName(int languageId)
    {
        string name = StringDecoder2.GetString(1580696624);
        try
        {
            name = new CultureInfo(languageId).ToString();
        }
        catch (Exception) { }
        return name;
    }

    internal bool ApplySprm(SprmEntry entry)
    {
        bool applied = true;
        // The _80 and the newer opcode of each language sprm set the same field. The id is the
        // first two operand bytes read as Int16.
        SprmOperation operation = (SprmOperation)entry.GetSprm().GetOpcode();

        switch (operation)
        {
            case SprmOperation.sprmCRgLid0_80:
            case SprmOperation.sprmCRgLid0:
                asciiLanguage = GetLanguageName(BitConverter.ToInt16(entry.ToBytes(), 0));
                break;

            case SprmOperation.sprmCRgLid1_80:
            case SprmOperation.sprmCRgLid1:
                farEastLanguage = GetLanguageName(BitConverter.ToInt16(entry.ToBytes(), 0));
                break;

            case SprmOperation.sprmCLidBi:
                bidiLanguage = GetLanguageName(BitConverter.ToInt16(entry.ToBytes(), 0));
                break;

            default:
                applied = false;
                break;
        }

        // Once set, hasPadding never goes back to false. An unrecognized opcode leaves it
        // unchanged and makes the method return false.
        if (applied && !hasPadding)
        {
            hasPadding = true;
        }
        return applied;
    }

    public bool HasPadding()
    {
        return hasPadding;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        List<ItemDescriptor2> entries = new List<ItemDescriptor2>();

        entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719538), asciiLanguage));
        entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719241), farEastLanguage));
        entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718255), bidiLanguage));

        return entries.ToArray();
    }

    /// <summary>
    /// Always returns an empty array, since this object has no link entries.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }
}
