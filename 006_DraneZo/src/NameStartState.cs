/*
 * Handles one character while a template parser reads a name. Name characters are added to the
 * buffer. A colon turns the buffered text into the root token's instruction and picks the next
 * state from that instruction, the parent token and the following input. Any other character is
 * reported and the tokens restarted when an initial state exists; without one, the buffer is
 * discarded and the cursor rewound into etrd.
 */
using System.Text;

internal sealed class NameStartState : CommandBase4
{
    public override void Apply(TemplateParser reader, CharCursor3 message)
    {
        // Characters accepted by hakn, or the code points 43, 45 and 46 ('+', '-', '.'), stay part
        // of the name.
        if (CharClass.hakn(message.CurrentCodePoint()) || CharClass.hakd(message.CurrentCodePoint(), 43, 45, 46))
        {
            reader.WriteToken(message, true);
        }
        else if (message.CurrentCodePoint() == 58)
        {
            // Each early return below leaves the buffer and the state unchanged. This happens when
            // the built-in status of the old instruction and the buffered name differ, when the
            // token already has text or a code page and the buffer equals a decoded string, and
            // for an Sftp instruction with no parent or with a Critical parent.
            if (reader.GetInitialState() != null)
            {
                if (reader.GetRootToken().Instruction.IsBuiltIn() && !InternedName.Intern(reader.GetBufferText()).IsBuiltIn())
                {
                    return;
                }

                if (!reader.GetRootToken().Instruction.IsBuiltIn() && InternedName.Intern(reader.GetBufferText()).IsBuiltIn())
                {
                    return;
                }

                if (reader.GetRootToken().HasAnyText() || reader.GetRootToken().CodePage.HasValue)
                {
                    if (reader.GetBufferText().Equals(StringDecoder2.GetString(1580696739)))
                    {
                        return;
                    }
                }

                if (reader.GetRootToken().Instruction.Equals(Config2.Protocols.Sftp) &&
                    (reader.GetRootToken().Parent == null || reader.GetRootToken().Parent.__n686925330d459d290ed31a95() == ErrorCategory.Critical))
                {
                    return;
                }
            }
            else
            {
                // A one-character buffer that passes hako is dropped, the cursor is reset, and
                // parsing goes on in Handler05 with the attribute flag set.
                if (reader.GetBufferText().Length == 1 && CharClass.hako(reader.GetBufferText()[0]))
                {
                    reader.ClearBuffer();
                    message.Reset();
                    reader.SetInAttribute(true);
                    reader.SetCurrentState(CommandBase4.Handler05);
                    return;
                }

                reader.SetInAttribute(false);
            }

            reader.GetRootToken().Instruction = InternedName.Intern(reader.GetBufferText());
            reader.ClearBuffer();
            // With an initial state the name is only recorded, and the state stays as it is.
            if (reader.GetInitialState() != null)
            {
                return;
            }

            if (reader.GetRootToken().Instruction.Equals(Config2.Protocols.Sftp))
            {
                if (!message.Matches(StringDecoder2.GetString(1580385071)))
                {
                    reader.Send(StringDecoder2.GetString(1580254441));
                }

                reader.SetCurrentState(CommandBase4.Handler05);
            }
            else if (reader.GetRootToken().IsInstructionEmpty() && reader.GetParentToken() != null &&
                     reader.GetParentToken().Instruction.Equals(reader.GetRootToken().Instruction))
            {
                reader.SetCurrentState(CommandBase4.etrp);
            }
            else if (reader.GetRootToken().IsInstructionEmpty())
            {
                reader.SetCurrentState(CommandBase4.etro);
            }
            else if (message.Matches('/'))
            {
                reader.SetCurrentState(CommandBase4.etre);
                message.Advance();
            }
            else
            {
                reader.GetRootToken().IsLocked = true;
                reader.GetRootToken().Segments.Add(new StringBuilder());
                reader.SetCurrentState(CommandBase4.Handler02);
            }
        }
        else if (reader.GetInitialState() != null)
        {
            reader.Send(StringDecoder2.GetString(1580254441));
            reader.InitializeTokens();
        }
        else
        {
            reader.ClearBuffer();
            reader.SetCurrentState(CommandBase4.etrd);
            message.Reset();
        }
    }
}
