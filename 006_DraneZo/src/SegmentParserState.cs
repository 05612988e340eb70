/*
 * Handles one character of a URL's authority part, following the shape of the URL Standard's
 * authority state. Characters are buffered until '@' or until a delimiter ends the authority. An
 * '@' turns the buffer into percent-encoded username and password. A delimiter rewinds the reader
 * so the host state rereads the buffer.
 */
using System.Text;

internal sealed class SegmentParserState : CharacterReferenceState
{
    public override void ProcessInput(TemplateParser parser, CharReader2 reader)
    {
        if (reader.GetCurrent() == '@')
        {
            parser.ReportError(StringTable5.Lookup(-845064095));
            // A repeated '@' means the earlier one belonged to the credentials, so text is
            // prepended before the new buffer is processed.
            if (parser.GetKeepWhitespace())
            {
                parser.PrependText(StringTable5.Lookup(-845064171));
            }
            parser.SetKeepWhitespace(true);
            StringBuilder builder = new StringBuilder(parser.GetRootNode().GetUserName());
            CharReader2 bufferReader = new CharReader2(parser.GetBufferText());
            bufferReader.MoveNext();
            while (!bufferReader.IsAtEnd())
            {
                // Only the first ':' separates user from password, because GetEscaped is set at
                // that point. Any later colon is percent-encoded into the password.
                if (bufferReader.GetCurrent() == ':' && !parser.GetEscaped())
                {
                    parser.SetEscaped(true);
                    parser.GetRootNode().SetUserName(builder.ToString());
                    builder = new StringBuilder(parser.GetRootNode().GetPassword());
                }
                else
                {
                    string encoded = ByteBuffer2.PercentEncode(bufferReader.GetCurrent(), ByteBuffer2.UserInfoEncodeSet);
                    builder.Append(encoded);
                }

                bufferReader.MoveNext();
            }

            if (parser.GetEscaped())
            {
                parser.GetRootNode().SetPassword(builder.ToString());
            }
            else
            {
                parser.GetRootNode().SetUserName(builder.ToString());
            }

            parser.ClearBuffer();
            return;
        }

        if (reader.IsAtEnd() || reader.GetCurrent() == '/' || reader.GetCurrent() == '?' || reader.GetCurrent() == '#' || (parser.GetRootNode().IsSpecial() && reader.GetCurrent() == '\\'))
        {
            // After an '@', an empty buffer means there is no host; this is reported and parsing
            // ends through BeginResults.
            if (parser.GetKeepWhitespace() && parser.IsBufferEmpty())
            {
                parser.ReportError(StringTable5.Lookup(-845064095));
                parser.BeginResults();
                return;
            }

            reader.Rewind(parser.GetBufferText().Length + 1);
            parser.ClearBuffer();
            parser.SetState(CharacterReferenceState.HostState);
            return;
        }

        parser.WriteTo(reader);
    }
}
