/*
 * Handles directives that start with a table prefix and registers itself under that same prefix.
 * Applying one forwards the text after its first 11 characters.
 */
using System;
using System.Collections.Generic;

sealed partial class SelfRegisteringHandler : xsh
{
    public override bool MatchesPrefix(string a)
    {
        return a.StartsWith(StringTable.aeqn(-566605116));
    }
    public override Token ApplyDirective(string a)
    {
        fzwj.__na8624410f8b5ea62cf251990();
        // Throws ArgumentOutOfRangeException for input shorter than 11 characters.
        __n2880ed28a8947cb4e99ccd6c(gjb.bumg(a.Substring(11)));
        return null;
    }
    internal override void Register(Dictionary<string, xsh> a)
    {
        a.Add(StringTable.aeqn(-566605116), this);
    }
}
