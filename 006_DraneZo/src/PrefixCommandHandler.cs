using System.Collections.Generic;

internal sealed class PrefixCommandHandler : LocalizedParser
{
    /// <summary>
    /// Only lines equal to one of these, after trimming, are accepted.
    /// </summary>
    private static readonly string[] commands = new string[]
    {
        StringDecoder2.GetString(1579450716),
        StringDecoder2.GetString(1579450734),
        StringDecoder2.GetString(1579450747),
        StringDecoder2.GetString(1579450631)
    };

    public override ParseResult Parse(string line)
    {
        string command = FindCommand(line);
        // Because matching needs the whole trimmed line, the argument is usually empty.
        SetArgument(line.Substring(command.Length).Trim());
        return null;
    }

    public override bool CanParse(string line)
    {
        return FindCommand(line) != null;
    }

    private static string FindCommand(string line)
    {
        foreach (string command in commands)
        {
            if (line.Trim().Equals(command))
            {
                return command;
            }
        }

        return null;
    }

    internal override void Register(Dictionary<string, LocalizedParser> handlers)
    {
        foreach (string command in commands)
        {
            // Throws if another handler has already registered the same command.
            handlers.Add(command, this);
        }
    }
}
