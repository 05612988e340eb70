/*
 * Chooses how a reference starts from the parent token and the current character. It may restart
 * in Handler05, report and reset, copy a locked parent into the root token, or hand the character
 * back to Handler05 or etrk.
 */
using System;
using System.Text;

internal sealed class ReferenceStartState : CommandBase4
{
    public override void Apply(TemplateParser reader, CharCursor3 message)
    {
        if (reader.GetParentToken() == null || (reader.GetParentToken().IsLocked && message.CurrentCodePoint() != 35))
        {
            // Without a parent, a platform path separator resets the cursor into Handler05. That
            // is '/' on Linux or macOS, or '\\' on Windows when the cursor also matches a
            // backslash. Everything else is reported and the tokens reinitialised.
            if (reader.GetParentToken() == null &&
                ((CultureHelper.GetPlatform() == ParseFlag.Linux || CultureHelper.GetPlatform() == ParseFlag.MacOS) && message.CurrentCodePoint() == 47 ||
                 CultureHelper.GetPlatform() == ParseFlag.Windows && message.CurrentCodePoint() == 92 && message.Matches('\\')))
            {
                message.Reset();
                reader.SetCurrentState(CommandBase4.Handler05);
            }
            else
            {
                reader.Send(StringDecoder2.GetString(1580254441));
                reader.InitializeTokens();
            }

            return;
        }

        if (reader.GetParentToken().IsLocked && message.CurrentCodePoint() == 35)
        {
            reader.GetRootToken().Instruction = reader.GetParentToken().Instruction;
            // Segments are copied into new builders, so later writes to the root token leave the
            // parent's segments unchanged.
            reader.GetRootToken().Segments = reader.GetParentToken()
                .Segments.ConvertAll(delegate(StringBuilder input) { return new StringBuilder(input.ToString()); });
            reader.GetRootToken().Code = reader.GetParentToken().Code;
            reader.GetRootToken().Argument = string.Empty;
            reader.GetRootToken().IsLocked = true;
            reader.SetCurrentState(CommandBase4.etra);
            return;
        }

        if (reader.GetParentToken().Instruction.Equals(Config2.Protocols.Sftp))
        {
            reader.SetCurrentState(CommandBase4.Handler05);
            // Retreat steps the cursor back so the next state reads this character again.
            message.Retreat();
            return;
        }

        reader.SetCurrentState(CommandBase4.etrk);
        message.Retreat();
    }
}
