/*
 * Handles one code point of a URL's authority part. An '@' moves the buffered text into the root
 * token's username, and into the password after the first ':'. A delimiter either fails or rewinds
 * to reparse the buffer as host.
 */
using System.Text;

internal sealed class UriStateHandler : CommandBase4
{
    public override void Apply(TemplateParser a, CharCursor3 b)
    {
        if (b.CurrentCodePoint() == '@')
        {
            a.Send(StringDecoder2.GetString(1580254441));
            // After an earlier '@', the encoded text is prepended before the buffer is split.
            if (a.IsAtStart())
            {
                a.PrependText(StringDecoder2.GetString(1580254365));
            }
            a.SetAtStart(true);
            // Starts from the existing username, so repeated '@' accumulate.
            StringBuilder c = new StringBuilder(a.GetRootToken().GetUserName());
            CharCursor3 d = new CharCursor3(a.GetBufferText());
            d.Advance();
            while (!d.AtEnd())
            {
                // Only the first colon switches to the password; later colons are escaped like
                // other characters.
                if (d.CurrentCodePoint() == ':' && !a.IsInEntity())
                {
                    a.SetInEntity(true);
                    a.GetRootToken().SetUserName(c.ToString());
                    c = new StringBuilder(a.GetRootToken().GetPassword());
                }
                else
                {
                    string e = UriEscaper.EscapeChar(d.CurrentCodePoint(), UriEscaper.UserInfoSet);
                    c.Append(e);
                }
                d.Advance();
            }
            if (a.IsInEntity())
            {
                a.GetRootToken().SetPassword(c.ToString());
            }
            else
            {
                a.GetRootToken().SetUserName(c.ToString());
            }
            a.ClearBuffer();
            return;
        }
        if (b.AtEnd() || b.CurrentCodePoint() == '/' || b.CurrentCodePoint() == '?' || b.CurrentCodePoint() == '#' || a.GetRootToken().IsSpecial() && b.CurrentCodePoint() == '\\')
        {
            // An '@' followed by an empty buffer stops parsing here.
            if (a.IsAtStart() && a.IsBufferEmpty())
            {
                a.Send(StringDecoder2.GetString(1580254441));
                a.InitializeTokens();
                return;
            }
            // Rewinds so host state rereads the buffer, e.g. buffer "host" rewinds 5.
            b.Rewind(a.GetBufferText().Length + 1);
            a.ClearBuffer();
            a.SetCurrentState(CommandBase4.HostState);
            return;
        }
        a.WriteToken(b);
    }
}
