/*
 * Handles part names that begin with the name of a TokenKind4. CanParse and ParseCore both look
 * for the first kind whose name is a prefix of the part name. ParseCore then stores the rest of
 * the name as the current name and returns null. Load registers this single handler under every
 * kind's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class PrefixImportHandler : ParserBase2
{
    public override bool CanParse(string partName)
    {
        return FindKind(partName) != null;
    }

    public override CommandResult ParseCore(string partName)
    {
        TokenKind4 partExtension = FindKind(partName);
        Binder.__ncf96ab58e3fca75fd22c48c5(partExtension);
        // Cuts the matched kind's name off the front, so "kindName" + "rest" leaves "rest", then
        // passes that through TextUtils.TrimBeforeSuffix.
        SetCurrentName(TextUtils.TrimBeforeSuffix(partName.Substring(partExtension.GetName().Length)));
        return null;
    }

    private static TokenKind4 FindKind(
        string partName)
    {
        // The first kind in GetAll order wins, so a shorter name listed before a longer one that
        // shares its start takes priority.
        return
            TokenKind4.GetAll().FirstOrDefault(extension => partName.StartsWith(extension.GetName()));
    }

    internal override void Load(
        Dictionary<string, ParserBase2> dictionaryRelationshipReader)
    {
        foreach (var extension in TokenKind4.GetAll())
        {
            // Dictionary.Add throws ArgumentException if a name is already a key, so kinds with
            // the same name, or a name already registered by another parser, make Load fail.
            dictionaryRelationshipReader.Add(
                extension.GetName(),
                this);
        }
    }
}
