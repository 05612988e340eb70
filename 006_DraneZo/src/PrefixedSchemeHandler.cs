/*
 * Handles labels that start with either choice prefix. After the prefix it reads two single
 * tokens: a lock id, with its first character dropped, and a lock value. It records them on the
 * source context as a choice or an except-choice, then sets the current name from what remains and
 * returns null. The two prefixes differ after "CHOICE_", so at most one matches a label.
 */
using System.Collections.Generic;

internal sealed class PrefixedSchemeHandler : ParserBase2
{
    private static readonly string[] prefixes = new string[2]
    {
        "CHOICE_BLOCK_",
        "CHOICE_EXCEPT_BLOCK_"
    };

    private static string FindPrefix(string label)
    {
        foreach (string str in PrefixedSchemeHandler.prefixes)
        {
            if (label.StartsWith(str))
                return str;
        }
        return (string) null;
    }

    public override bool CanParse(string label)
    {
        return PrefixedSchemeHandler.FindPrefix(label) != null;
    }

    public override CommandResult ParseCore(string label)
    {
        string prefix = PrefixedSchemeHandler.FindPrefix(label);
        // Assumes CanParse accepted the label; otherwise prefix is null and this line throws.
        string remainder = label.Substring(prefix.Length);
        // ReadTokens consumes from remainder by reference, so the second call reads the token
        // after the id and the rest goes to SetCurrentName.
        List<string> idTokens = this.Source.ReadTokens(ref remainder, null);
        if (idTokens.Count != 1)
            throw new ParseException4(prefix + "LOCK_ID value should be present.");
        // Drops the token's first character, e.g. "xA" gives "A"; an empty token would make
        // Substring(1) throw.
        string lockId = idTokens[0].Substring(1);
        List<string> valueTokens = this.Source.ReadTokens(ref remainder, null);
        if (valueTokens.Count != 1)
            throw new ParseException4(prefix + "LOCK_VALUE value should be present.");
        string lockValue = valueTokens[0];
        string kind;
        // prefix always matches one of the two table entries here, so exactly one branch runs.
        if ((kind = prefix) != null)
        {
            if (!(kind == "CHOICE_BLOCK_"))
            {
                if (kind == "CHOICE_EXCEPT_BLOCK_")
                    this.Source.GetContext().SetExceptChoice(lockId, lockValue);
            }
            else
                this.Source.GetContext().SetChoice(lockId, lockValue);
        }
        this.SetCurrentName(TextUtils.TrimBeforeSuffix(remainder));
        return (CommandResult) null;
    }

    internal override void Load(Dictionary<string, ParserBase2> keywordDispatchers)
    {
        // Dictionary.Add throws if either prefix is already registered by another handler.
        foreach (string key in PrefixedSchemeHandler.prefixes)
            keywordDispatchers.Add(key, (ParserBase2) this);
    }
}
