/*
 * Handles configuration lines that begin with "[font" or "[fontConfig". Load registers this one
 * instance under both prefixes. ParseCore pulls parameter tables off the rest of the line,
 * registers a HandlerBase with Source for fontConfig lines, and sets the leftover text as the
 * current name.
 */
using System;
using System.Collections.Generic;

internal sealed class PrefixedHandler2 : ParserBase2
{
    private static readonly string[] FontTablePrefixes;
    
    static PrefixedHandler2()
    {
        // FindPrefix checks these in array order and returns the first one the value starts with.
        FontTablePrefixes = new string[] { "[font", "[fontConfig"};
    }

    public static string FindPrefix(string val)
    {
        foreach(string prefix in FontTablePrefixes)
        {
            if(val.StartsWith(prefix))
            {
                return prefix;
            }
        }
        return null;
    }

    public override bool CanParse(string tableName)
    {
        return FindPrefix(tableName) != null;
    }

    public override CommandResult ParseCore(string line)
    {
        string fontTablePrefix = FindPrefix(line);
        string propertiesStr = line.Substring(fontTablePrefix.Length);
        List<string> tableParams = null;
        var paramTables = new List<List<string>>();
        // GetTableParams consumes text from propertiesStr through the ref, and the loop ends when
        // it returns an empty list. That empty list is also added, so two tables give a count of
        // 3.
        do
        {
            tableParams = Source.GetTableParams(ref propertiesStr, null);
            paramTables.Add(tableParams);
        } while (tableParams.Count > 0);


        if(line.StartsWith("[fontConfig"))
        {
            // This needs at least two real tables. With exactly two, the third list passed to
            // HandlerBase is the empty terminator. The first item of the first table becomes the
            // key.
            if(paramTables.Count < 3)
            {
                throw new ArgumentException("Wrong fontConfig table format");
            }
            Source.TrySet(paramTables[0][0], new HandlerBase(Source, Resolver, paramTables[1], paramTables[2]));
        }
                    
        // Whatever text the table parsing left behind, with its leading whitespace removed,
        // becomes the current name. No command result is produced.
        SetCurrentName(propertiesStr.TrimStart());
        return null;
    }

    internal override void Load(Dictionary<string, ParserBase2> handlers)
    {
        foreach(string prefix in FontTablePrefixes)
        {
            // Dictionary.Add throws ArgumentException if either prefix is already registered, so
            // Load can succeed only once per dictionary.
            handlers.Add(prefix, this);
        }
    }
}
