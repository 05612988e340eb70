/// <summary>
/// Handles one character of a URL authority as a UriState step. An '@' (64) turns the buffered text
/// into user info: each buffered character is escaped through CharEscaper and collected, and a ':'
/// (58) splits the text between bjtn and bjtp. The end of input, '/' (47), '?' (63), '#' (35), or
/// '\' (92) while bjtj holds, ends the authority. Any other character is passed to fftw.
/// </summary>
internal sealed class AuthorityState: UriState
{
        public override void Consume(UriWriter writer, CharCursor cursor)
        {
            if (cursor.awuq() == 64)
            {
                writer.dzmh(StringTable.alfo(-1309952257));
                if (writer.fftj())
                {
                    writer.fftv(StringTable.alfo(-1309952365));
                }
                writer.fftk(true);
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(writer.fftf().bjtm());
                CharCursor userInfo = new CharCursor(writer.fftz());
                userInfo.awuw();
                while (!userInfo.awur())
                {
                    // The fftn check lets a ':' split the user info only while fftn is false; a
                    // colon seen after that is escaped and appended like any other character.
                    if (userInfo.awuq() == 58 && !writer.fftn())
                    {
                        writer.ffto(true);
                        writer.fftf().bjtn(stringBuilder.ToString());
                        stringBuilder = new System.Text.StringBuilder(writer.fftf().bjto());
                    }
                    else
                    {
                        string value = new CharEscaper().bcgc(userInfo.awuq(), new CharEscaper.EscapeHandler(CharEscaper.bcgg));
                        stringBuilder.Append(value);
                    }
                    userInfo.awuw();
                }
                if (writer.fftn())
                {
                    writer.fftf().bjtp(stringBuilder.ToString());
                }
                else
                {
                    writer.fftf().bjtn(stringBuilder.ToString());
                }
                writer.ffty();
            }
            else if (cursor.awur() || cursor.awuq() == 47 || cursor.awuq() == 63 || cursor.awuq() == 35 || (writer.fftf().bjtj() && cursor.awuq() == 92))
            {
                if (writer.fftj() && writer.fftu())
                {
                    writer.dzmh(StringTable.alfo(-1309952257));
                    writer.ffub();
                }
                else
                {
                    // The offset is the buffered text's length plus one, so a 4-character buffer
                    // gives 5, before ffty runs and the state switches to UriState.ffja.
                    cursor.awuy(writer.fftz().Length + 1);
                    writer.ffty();
                    writer.fftt(UriState.ffja);
                }
            }
            else
            {
                writer.fftw(cursor);
            }
        }
}
