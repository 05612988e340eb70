/// <summary>
/// Decodes UTF-8 from the base reader. It skips continuation values until it meets a value below
/// 0x80 (negatives included), a lead byte or 0x10000, and returns the first two kinds at once. A
/// lead of 0xF0 or more takes three more values, 0xE0 to 0xEF takes two and 0xC0 to 0xDF takes one,
/// each adding its low six bits. For example, 0xC3 0xA9 gives (3&lt;&lt;6)|0x29 = 0xE9.
/// </summary>
sealed class Utf8Reader : dby
{
    public override int __n6a08d18f9bb9adfd140b95ff()
    {
        int ch;
        int c2;
        do
        {
            ch = base.__n6a08d18f9bb9adfd140b95ff();
            if (ch < 0x80)
            {
                break;
            }
        } while ((ch & 0xc0) != 0xc0 && ch != 0x10000);
        if (ch < 0x80 || ch == 0x10000)
        {
            return ch;
        }
        if ((ch & 0xf0) == 0xf0)
        {
            int mask;
            int c3;
            int c4;
            mask = ch & 7;
            ch = base.__n6a08d18f9bb9adfd140b95ff();
            c2 = ch & 0x3f;
            ch = base.__n6a08d18f9bb9adfd140b95ff();
            c3 = ch & 0x3f;
            ch = base.__n6a08d18f9bb9adfd140b95ff();
            c4 = ch & 0x3f;
            ch = ((((mask << 6) | c2) << 6 | c3) << 6) | c4;
        }
        else if ((ch & 0xe0) == 0xe0)
        {
            int mask;
            int c3;
            mask = ch & 0xf;
            ch = base.__n6a08d18f9bb9adfd140b95ff();
            c2 = ch & 0x3f;
            ch = base.__n6a08d18f9bb9adfd140b95ff();
            c3 = ch & 0x3f;
            ch = (((mask << 6) | c2) << 6) | c3;
        }
        else if ((ch & 0xc0) == 0xc0)
        {
            int mask;
            mask = ch & 0x1f;
            ch = base.__n6a08d18f9bb9adfd140b95ff();
            c2 = ch & 0x3f;
            ch = (mask << 6) | c2;
        }
        return ch;
    }
}
