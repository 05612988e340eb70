/*
 * Handles one kind of plugin reference. Process reads a kind literal and pops a message, then
 * takes a name from a string literal or a text segment on the context stack. The default kind
 * wraps the message payload in an object reference record on the value stack. One kind first fills
 * in a missing table entry from an integer mode, and may replace the message with a copy of a
 * matching node. All other paths look up the symbol, register the message under the name in the
 * resolved or a new table, and append the message to the context.
 */
using System;
using System.Diagnostics;
using System.Text;

[Serializable]
internal sealed class ReferenceHandler : PluginRegistry
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580235697);
    }

    public override bool Process(ExecutionContext context)
    {
        StringLiteral literal;
        ProtocolMessage message;
        string blipName = null;
        // The kind literal is read with a peek before the message is taken with PopTyped. The name
        // then comes from whatever is on top of the stack.
        literal = context.PeekIxt();
        this.IsKnownName(literal.GetText());
        message = context.PopTyped();
        if (!context.IsTopType(typeof(StringLiteral)))
        {
            if (context.IsTopType(typeof(TextSegment2)))
            {
                blipName = context.PeekAbei().ToText();
            }
            else
            {
                // Any top item other than a string literal or text segment sends an error and ends
                // processing with true.
                ProtocolMessage.SendError(context, new NameOnlyHandler());
                return true;
            }
        }
        else
        {
            blipName = context.PeekIxt().GetText();
        }

        // This is the only path that returns false. It needs a message with a payload, or an error
        // is sent instead.
        if (literal.GetText().Equals(PluginRegistry.DefaultName))
        {
            if (message == null || !message.HasPayload())
            {
                ProtocolMessage.SendError(context, new NameOnlyHandler());
                return true;
            }

            // The top of the value stack is discarded and replaced by a record that pairs the
            // payload with the name.
            context.GetValueStackView().Discard();
            ((ObjectArrayList)context.GetValueStackView()).Append(new ObjectReferenceRecord(message.GetPayload(), new StringLiteral(blipName)));
            return false;
        }

        if (literal.GetText().Equals(StringDecoder2.GetString(1580236174)))
        {
            // This path assumes the popped message is a ConfigTable; the cast throws otherwise.
            ConfigTable table = (ConfigTable)message;
            ProtocolMessage existing = table.GetItem(StringDecoder2.GetString(1580472787));
            // An entry that is already present is left alone. Only a missing entry is derived from
            // the mode entry, and a missing mode entry throws.
            if (existing == null)
            {
                ProtocolMessage dropdownMode = table.GetItem(StringDecoder2.GetString(1580572459));
                if (dropdownMode != null)
                {
                    int mode = table.GetInt(StringDecoder2.GetString(1580572459));
                    // Modes 0, 1 and 2 map directly to 9, 10 and 11. Mode 4 resolves through an
                    // anchor, and any other mode, such as 3, throws with the mode in the message.
                    switch (mode)
                    {
                        case 0:
                            table.SetEntry(StringDecoder2.GetString(1580472787), 9);
                            break;

                        case 1:
                            table.SetEntry(StringDecoder2.GetString(1580472787), 10);
                            break;

                        case 2:
                            table.SetEntry(StringDecoder2.GetString(1580472787), 11);
                            break;

                        case 4:
                            {
                                ProtocolMessage anchor = table.GetItem(StringDecoder2.GetString(1580571882));
                                ProtocolMessage anchorFrame = table.GetItem(StringDecoder2.GetString(1580211350));
                                // With no anchor entry, the name becomes the anchor and is also
                                // stored back into the table.
                                if (anchor == null)
                                {
                                    anchor = new StringLiteral(blipName);
                                    table.SetEntry(StringDecoder2.GetString(1580571882), blipName);
                                }

                                ConfigTable match = FontSubsetter3.FindMatchingNode(anchor, table, context.GetGlobalMap());
                                if (match != null)
                                {
                                    // A match in the global map replaces the message with a copy,
                                    // so the copy is what gets registered and appended below.
                                    message = (ConfigTable)match.CreateCopy(false, false);
                                }
                                else
                                {
                                    // With no global match, the entry is set to 32 and a nested
                                    // table is created if it is absent.
                                    table.SetEntry(StringDecoder2.GetString(1580472787), 32);
                                    if (table.GetItem(StringDecoder2.GetString(1580572541)) == null)
                                    {
                                        table.SetEntry(StringDecoder2.GetString(1580572541), (ProtocolMessage)new ConfigTable(context.GetOwner()));
                                    }

                                    if (context.IsHostFlagY())
                                    {
                                        match = FontSubsetter3.FindMatchingNode(anchor, table, context.GetLocalMap());
                                        // The table is added to the local map under the anchor
                                        // only when the table has no anchor-frame entry.
                                        if (anchorFrame == null)
                                        {
                                            context.GetLocalMap()[anchor] = table;
                                            if (table.GetItem(StringDecoder2.GetString(1580212034)) == null)
                                            {
                                                table.SetEntry(StringDecoder2.GetString(1580212034), (ProtocolMessage)new ConfigTable(context.GetOwner()));
                                            }
                                        }
                                    }
                                }

                                break;
                            }

                        default:
                            throw new ArgumentException(StringDecoder2.GetString(1580235356) + mode.ToString());
                    }
                }
                else
                {
                    throw new ArgumentException(StringDecoder2.GetString(1580235362) + blipName);
                }
            }
        }

        // The symbol lookup uses the kind text. A missing symbol sends an error and stops before
        // anything is registered or appended.
        ConfigTable symbol = this.FindSymbol(context, literal.GetText());
        if (symbol == null)
        {
            ProtocolMessage.SendError(context, new TypeTokenTwo());
            return true;
        }

        ConfigTable target = this.ResolveSymbol(context, literal.GetText(), context.GetOwner());
        if (target == null)
        {
            // When ResolveSymbol gives nothing, a fresh table owned by the context's owner is used
            // as the target.
            target = new ConfigTable(context.GetOwner());
        }

        this.Register(context, target, new StringLiteral(blipName), (ConformanceLevelBase)message);
        // For one specific kind, the message is also registered in the root of the binding table,
        // in addition to the resolved target.
        if (literal.GetText().Equals(StringDecoder2.GetString(1580235308)))
        {
            this.Register(context, context.GetBindingTable().GetRoot(), new StringLiteral(blipName), (ConformanceLevelBase)message);
        }

        context.Append(message);
        return true;
    }
}
