/*
 * Parses a chain of tokens into a CssValueList, following each token's successor until null. A
 * code-24 token opens a group headed by its value, one recognised code-41 function may add
 * arguments to that group, and a code-0 token closes the group into the result. A second
 * recognised code-41 function stands alone and goes straight into the result. Any other code, an
 * unknown function name, missing arguments or a misplaced separator throws.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class TokenListParser : ErrorFactory
{
    public override string GetSymbolName()
    {
        return StringTable2.GetString2(2122296319);
    }

    public override ValueKind GetCategory()
    {
        return (ValueKind)321;
    }

    public override bool IsSpecial()
    {
        return false;
    }

    /// <summary>
    /// An empty chain returns an empty list. A group still open when the chain ends is appended
    /// without needing a closing separator.
    /// </summary>
    public override CssValue __nda4824ecda22a16509f8b61c(PropertyInfo2 token, Context context)
    {
        CssValueList result = new CssValueList(true);
        CssValueList group = null;
        for (; token != null; token = token.__n16acdb993673ba819b2eb956())
        {
            short opCode = token.__n5b990dbc0201789b50e9b86c();
            // A separator needs an open group and a following token, so a leading, doubled or
            // trailing separator throws.
            if (opCode == 0)
            {
                if (group == null || token.__n16acdb993673ba819b2eb956() == null)
                {
                    throw tso.fgag(token.__n5b990dbc0201789b50e9b86c());
                }
                result.AppendValue(group);
                group = null;
                continue;
            }
            switch (opCode)
            {
                // A group can only start when none is open, so two code-24 tokens without a
                // separator between them throw.
                case 24:
                    if (group != null)
                    {
                        throw tso.fgag(token.__n5b990dbc0201789b50e9b86c());
                    }
                    group = new CssValueList();
                    group.AppendValue(new vd(token.__n0b1fc760cfb0866ccf0a17cd()));
                    break;
                case 41:
                    string text = token.__n755dd3fa3efe62fe6a506e4d();
                    if (text == StringTable2.GetString2(2122296845))
                    {
                        // The group must hold only its opening value, so this function can follow
                        // a code-24 token once, and never on its own or twice.
                        if (group == null || group.Length != 1)
                        {
                            throw tso.fgag(token.__n5b990dbc0201789b50e9b86c());
                        }
                        PropertyInfo2 argument = token.__nca0a14b3c646fc30f81e48e4();
                        if (argument == null)
                        {
                            throw ErrorFactory.gawe(token);
                        }
                        List<CssValue> arguments = new List<CssValue>();
                        // Each argument must be code 36, and arguments are separated by code-0
                        // tokens. A separator is skipped by stepping onto it before the loop's own
                        // step, and a separator after the last argument is accepted.
                        for (; argument != null; argument = argument.__n16acdb993673ba819b2eb956())
                        {
                            if (argument.__n5b990dbc0201789b50e9b86c() != 36)
                            {
                                throw tso.fgag(argument.__n5b990dbc0201789b50e9b86c());
                            }
                            if (argument.__n16acdb993673ba819b2eb956() == null)
                            {
                                arguments.Add(wti.fwzn(argument.__n0b1fc760cfb0866ccf0a17cd()));
                            }
                            else if (argument.__n16acdb993673ba819b2eb956().__n5b990dbc0201789b50e9b86c() == 0)
                            {
                                arguments.Add(wti.fwzn(argument.__n0b1fc760cfb0866ccf0a17cd()));
                                argument = argument.__n16acdb993673ba819b2eb956();
                            }
                            else
                            {
                                throw tso.fgag(argument.__n16acdb993673ba819b2eb956().__n5b990dbc0201789b50e9b86c());
                            }
                        }
                        group.AppendValue(new xqc(text, arguments.ToArray()));
                        break;
                    }
                    if (text == StringTable2.GetString2(2121980180))
                    {
                        // This function never goes inside a group, so no group may be open.
                        if (group != null)
                        {
                            throw tso.fgag(token.__n5b990dbc0201789b50e9b86c());
                        }
                        PropertyInfo2 part = token.__nca0a14b3c646fc30f81e48e4();
                        if (part == null)
                        {
                            throw ErrorFactory.gawe(token);
                        }
                        // Code-35 parts are joined with single spaces, and a code-36 part is
                        // allowed only as the first part. Parts 35 "a" and 35 "b" give "a b"; 36
                        // "x" then 35 "y" give "x y"; a 35 followed by a 36 throws.
                        StringBuilder builder = new StringBuilder();
                        for (; part != null; part = part.__n16acdb993673ba819b2eb956())
                        {
                            short partCode = part.__n5b990dbc0201789b50e9b86c();
                            if (partCode == 35)
                            {
                                if (builder.Length != 0)
                                {
                                    builder.Append(' ');
                                }
                                builder.Append(part.__n0b1fc760cfb0866ccf0a17cd());
                            }
                            else if (partCode == 36)
                            {
                                if (builder.Length != 0)
                                {
                                    throw tso.fgag(token.__n5b990dbc0201789b50e9b86c());
                                }
                                builder.Append(part.__n0b1fc760cfb0866ccf0a17cd());
                            }
                            else
                            {
                                throw tso.fgag(token.__n5b990dbc0201789b50e9b86c());
                            }
                        }
                        // Only a separator or the end of the chain may follow. A following
                        // separator is consumed here, because with no group open the code-0 branch
                        // would reject it.
                        if (token.__n16acdb993673ba819b2eb956() == null)
                        {
                            result.AppendValue(new xqc(text, new CssValue[] { wti.fwzn(builder.ToString()) }));
                        }
                        else if (token.__n16acdb993673ba819b2eb956().__n5b990dbc0201789b50e9b86c() == 0)
                        {
                            result.AppendValue(new xqc(text, new CssValue[] { wti.fwzn(builder.ToString()) }));
                            token = token.__n16acdb993673ba819b2eb956();
                        }
                        else
                        {
                            throw tso.fgag(token.__n16acdb993673ba819b2eb956().__n5b990dbc0201789b50e9b86c());
                        }
                        break;
                    }
                    // Any other function name under code 41 is rejected.
                    throw ErrorFactory.gawe(token);
                default:
                    throw tso.fgag(token.__n5b990dbc0201789b50e9b86c());
            }
        }
        if (group != null)
        {
            result.AppendValue(group);
        }
        return result;
    }

    /// <summary>
    /// Returns a new empty list on each call, the same shape as the result of parsing an empty
    /// chain.
    /// </summary>
    public override CssValue GetDefaultValue()
    {
        return new CssValueList(true);
    }
}
