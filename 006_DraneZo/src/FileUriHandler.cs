/*
 * Handles one command form. After the prefix that CanParse checks, it allows at most one
 * square-bracket group and then requires exactly one plain group holding a comma-separated list,
 * whose items are trimmed and parsed one by one. Load registers the handler under that same
 * prefix.
 */
using System.Collections.Generic;

internal sealed class FileUriHandler : ParserBase2
{
    public override bool CanParse(string cmd)
    {
        return cmd.StartsWith(StringTable5.Lookup(-843774331));
    }
    public override CommandResult ParseCore(string command)
    {
        // Drops the first 11 characters. ReadGroups takes parameters by reference, and whatever
        // remains of it afterwards becomes the current name.
        string parameters = command.Substring(11);
        List<string> values = Source.ReadGroups(ref parameters, TextUtils.BracketPair.SquareBrackets);
        if (values.Count > 1)
        {
            throw new ParseException4(StringTable5.Lookup(-843774317));
        }

        values = Source.ReadGroups(ref parameters, null);
        if (values.Count != 1)
        {
            throw new ParseException4(StringTable5.Lookup(-843774140));
        }
        string colorList = values[0];

        string[] cols = colorList.Split(',');
        foreach (string col in cols)
        {
            List<string> tokens = new List<string>();
            TextScanner.Collect(command, TextUtils.BracketPair.SquareBrackets, tokens);
            Source.ParseItem(col.Trim(), tokens);
        }

        SetCurrentName(TextUtils.TrimBeforeSuffix(parameters));

        return null;
    }

    internal override void Load(Dictionary<string, ParserBase2> parsers)
    {
        parsers.Add(StringTable5.Lookup(-843774331), this);
    }
}
